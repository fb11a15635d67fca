namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// A cancelled instalment.
    /// </summary>
    public class Cancelada : Situacao
    {
        public Cancelada() : base(8, "Cancelada")
        {
        }
    }
}
