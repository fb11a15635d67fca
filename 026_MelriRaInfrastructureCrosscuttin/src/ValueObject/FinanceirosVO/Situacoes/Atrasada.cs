namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// A pending instalment past its due date.
    /// </summary>
    public class Atrasada : Situacao
    {
        public Atrasada() : base(2, "Atrasada")
        {
        }
    }
}
