namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// A settled instalment.
    /// </summary>
    public class Quitada : Situacao
    {
        public Quitada() : base(3, "Quitada")
        {
        }
    }
}
