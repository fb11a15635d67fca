namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: taxed in full on the operation's own base. The tax-rate records built
    /// for it hold the values this taxation needs.
    /// </summary>
    public interface ITributado
    {
    }
}
