namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: single-phase taxation of fuels by the taxpayer itself. The tax-rate
    /// records built for it hold the values this taxation needs.
    /// </summary>
    public interface ITributadoMonofasicaPropriaSobreCombustiveis
    {
    }
}
