namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: other taxation: reduced base, tax substitution and deferral may all
    /// apply. The tax-rate records built for it hold the values this taxation needs.
    /// </summary>
    public interface ITributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento
    {
    }
}
