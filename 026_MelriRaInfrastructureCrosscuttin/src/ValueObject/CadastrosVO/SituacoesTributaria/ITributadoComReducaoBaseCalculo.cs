namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: taxed on a reduced base. The tax-rate records built for it hold the
    /// values this taxation needs.
    /// </summary>
    public interface ITributadoComReducaoBaseCalculo
    {
    }
}
