namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A production order whose product was disassembled.
    /// </summary>
    public class Desmontado : SituacaoMovimentacao
    {
        public Desmontado() : base(22, "Desmontado", "#800080", "Desmontar")
        {
        }
    }
}
