/*
 * Holds hand-entered IBS and CBS ad rem rates for single-phase taxation and derives tax amounts
 * from the attached item's taxed quantity. The item arrives through SetarItem, and until then the
 * quantity base is 0. The plain, subject-to-retention and previously-retained amounts each pass
 * that same base to CalculoService with their own rate. The deferred amounts are then taken from
 * the plain single-phase amounts using a deferral percentage.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;

public class PercentualTributadoMonofasicoDigitado : PercentualReformaTributaria,
    IGrupoIbsCbs620, IPercentualReformaTributariaDigitado, IPercentualReformaTributaria,
    IPercentualEstornoCredito, IPercentualMonofasico, IPercentualAdRem
{
    /// <summary>
    /// Only SetarItem sets this field; while it is null, ValorBaseCalculo yields 0 and every
    /// derived amount starts from a zero base.
    /// </summary>
    protected IItemDocumentoAuxiliar Item;
    public virtual decimal AliquotaAdRemIbs { get; protected set; }
    public virtual decimal AliquotaAdRemCbs { get; protected set; }
    public virtual decimal AliquotaAdRemIbsSujeitoRetencao { get; protected set; }
    public virtual decimal AliquotaAdRemCbsSujeitoRetencao { get; protected set; }
    public virtual decimal AliquotaAdRemIbsRetidoAnteriormente{ get; protected set; }
    public virtual decimal AliquotaAdRemCbsRetidoAnteriormente { get; protected set; }
    public virtual decimal PercentualDiferimentoImpostoMonofasicoIbs { get; protected set; }
    public virtual decimal PercentualDiferimentoImpostoMonofasicoCbs { get; protected set; }
    
    /// <summary>
    /// The base is a quantity, not a money value, while PercentualBaseCalculo is fixed at 100.
    /// </summary>
    public virtual decimal ValorBaseCalculo => Item?.QuantidadeTributada ?? 0;
    public virtual decimal PercentualBaseCalculo => 100;
    public virtual decimal ValorIbsMonofasico => CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemIbs);
    public virtual decimal ValorCbsMonofasico => CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemCbs);
    public virtual decimal ValorIbsMonofasicoSujeitoRetencao => CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemIbsSujeitoRetencao);
    public virtual decimal ValorCbsMonofasicoSujeitoRetencao => CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemCbsSujeitoRetencao);
    public virtual decimal ValorIbsMonofasicoRetido => CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemIbsRetidoAnteriormente);
    public virtual decimal ValorCbsMonofasicoRetido => CalculoService.CalcularValorImpostoUnidade(ValorBaseCalculo, AliquotaAdRemCbsRetidoAnteriormente);
    /// <summary>
    /// The deferred amount is built on ValorIbsMonofasico, so it also changes when the item
    /// quantity or AliquotaAdRemIbs changes, not only the deferral percentage.
    /// </summary>
    public virtual decimal ValorIbsMonofasicoDiferido => CalculoService.CalcularValorImposto(ValorIbsMonofasico, PercentualDiferimentoImpostoMonofasicoIbs);
    public virtual decimal ValorCbsMonofasicoDiferido => CalculoService.CalcularValorImposto(ValorCbsMonofasico, PercentualDiferimentoImpostoMonofasicoCbs);
    
    public override void SetarItem(IItemDocumentoAuxiliar item)
    {
        // The base class receives the item first, and then this class keeps its own reference for
        // the quantity base.
        base.SetarItem(item);
        Item = item;
    }
}
