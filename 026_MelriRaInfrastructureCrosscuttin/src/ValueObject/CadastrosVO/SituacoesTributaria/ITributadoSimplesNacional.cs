namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: taxed by Simples Nacional with a credit the buyer may take. The tax-
    /// rate records built for it hold the values this taxation needs.
    /// </summary>
    public interface ITributadoSimplesNacional
    {
    }
}
