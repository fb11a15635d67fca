namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: exempt or not taxed on the operation, with ICMS charged by tax
    /// substitution. The tax-rate records built for it hold the values this taxation needs.
    /// </summary>
    public interface ISubstituicaoTributaria
    {
    }
}
