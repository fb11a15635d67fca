namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// Every situation: a filter value for searches.
    /// </summary>
    public class Tudo : Situacao
    {
        public Tudo() : base(7, "Todas")
        {
        }
    }
}
