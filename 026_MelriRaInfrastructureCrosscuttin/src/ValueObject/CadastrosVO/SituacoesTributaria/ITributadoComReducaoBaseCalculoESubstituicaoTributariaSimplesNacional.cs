namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: other Simples Nacional taxation: reduced base and tax substitution
    /// may apply. The tax-rate records built for it hold the values this taxation needs.
    /// </summary>
    public interface ITributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional
    {
    }
}
