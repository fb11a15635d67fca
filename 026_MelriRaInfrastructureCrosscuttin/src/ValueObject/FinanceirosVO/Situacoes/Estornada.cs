namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// An instalment whose settlement was reversed.
    /// </summary>
    public class Estornada : Situacao
    {
        public Estornada() : base(4, "Estornada")
        {
        }
    }
}
