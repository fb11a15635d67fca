namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: not taxed on the operation: exempt, not levied, suspended or taxed by
    /// Simples Nacional without a credit to pass on. The tax-rate records built for it hold the
    /// values this taxation needs.
    /// </summary>
    public interface INaoTributado
    {
    }
}
