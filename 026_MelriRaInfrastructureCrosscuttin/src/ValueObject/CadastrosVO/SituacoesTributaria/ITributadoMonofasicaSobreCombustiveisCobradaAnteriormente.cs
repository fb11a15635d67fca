namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: single-phase taxation of fuels charged earlier. The tax-rate records
    /// built for it hold the values this taxation needs.
    /// </summary>
    public interface ITributadoMonofasicaSobreCombustiveisCobradaAnteriormente
    {
    }
}
