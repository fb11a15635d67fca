namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// An instalment not yet settled.
    /// </summary>
    public class Pendente : Situacao
    {
        public Pendente() : base(1, "Pendente")
        {
        }
    }
}
