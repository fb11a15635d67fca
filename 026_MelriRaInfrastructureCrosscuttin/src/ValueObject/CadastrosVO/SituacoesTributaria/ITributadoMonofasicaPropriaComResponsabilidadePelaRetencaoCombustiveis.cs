namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria
{
    /// <summary>
    /// An ICMS tax situation: single-phase taxation of fuels by the taxpayer itself, who also
    /// retains the tax of the next phases. The tax-rate records built for it hold the values this
    /// taxation needs.
    /// </summary>
    public interface ITributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveis
    {
    }
}
