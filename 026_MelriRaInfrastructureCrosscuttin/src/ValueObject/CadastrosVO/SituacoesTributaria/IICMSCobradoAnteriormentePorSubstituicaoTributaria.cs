namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: iCMS charged earlier by tax substitution. The tax-rate records built
    /// for it hold the values this taxation needs.
    /// </summary>
    public interface IICMSCobradoAnteriormentePorSubstituicaoTributaria
    {
    }
}
