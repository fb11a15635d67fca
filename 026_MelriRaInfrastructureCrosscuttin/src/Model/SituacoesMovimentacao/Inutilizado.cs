namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao
{
    /// <summary>
    /// A document whose number was voided (inutilizado) with the tax authority.
    /// </summary>
    public class Inutilizado : SituacaoMovimentacao
    {
        public Inutilizado() : base(12, "Inutilizado", "#696969", "Inutilizar")
        {
        }
    }
}
