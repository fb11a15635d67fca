using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    /// <summary>
    /// IPI charged as a rate on a base derived from the item's total; base and value are recomputed
    /// on every read.
    /// </summary>
    public class IPITributado : IPI, IIPITributado, IValor, IGrupoIpiTributado
    {
        /// <summary>
        /// Holds the item total captured by the last SetarItem call; stays zero until then, so base
        /// and value read as zero before an item is set.
        /// </summary>
        private decimal _ValorTotalSaida;

        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal PercentualIpi { get; protected set; }                      // AliquotaIPI
        public virtual decimal ValorBaseCalculo { get { return CalculoService.CalcularBaseCalculoImposto(_ValorTotalSaida, PercentualBaseCalculo); } }
        //Propriedade que retorna o valor calculado baseado no percentual base de calculo e percentual do imposto.
        public virtual decimal Valor { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualIpi); } }

        #region OVERRIDES

        //Método Sobrecarregado que adiciona o IPI tributado aos totais do item passado como parâmetro.
        public override void SetarItem(Aggregates.MovimentacoesAgg.Itens.IItemProduto item)
        {
            // Must be set before reading Valor, since Valor derives from this total through the
            // base.
            _ValorTotalSaida = item.Total;
            item.AdicionarImposto(this.Valor);
        }

        public override void SetarItemSemAdicionarImposto(IItemProduto item)
        {
            _ValorTotalSaida = item.Total;
        }

        #endregion

        #region Construtores
        public IPITributado() : base() { }

        #endregion
    }
}
