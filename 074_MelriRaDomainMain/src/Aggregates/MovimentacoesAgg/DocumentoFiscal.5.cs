/*
 * Derives read-only totals for a fiscal document from its item list: the payment total from its
 * parcels, PIS and COFINS amounts split into product and service items, amounts withheld at
 * source, and the CSLL base. Every getter enumerates Itens again on each read, so nothing is
 * cached and each value follows the current items. The combined totals add their product and
 * service getters through virtual calls, so a subclass that overrides one part changes the sum as
 * well.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Interfaces;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    #region *** DocumentoFiscal ***

    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoPagamentoRecebimento
    {
        #region ***   Propriedades   ***
        #region IMovimentacaoPagamentoRecebimento

        /// <summary>
        /// Sums Valor over the parcels seen through the IPagamentoRecebimento view of this
        /// document. The explicit cast throws InvalidCastException if the runtime type does not
        /// implement that interface, and a document with no parcels gives 0.
        /// </summary>
        public virtual decimal TotalPagamentoRecebimento
        {
            // NoInlining, used on every getter here, keeps each getter as its own call frame
            // instead of folding it into the caller.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ((IPagamentoRecebimento)this).Parcelas.Sum(x => x.Valor); }
        }

        #endregion IMovimentacaoPagamentoRecebimento
        #region PIS/COFINS
        #region Reten??o de PIS e COFINS
                                
        /// <summary>
        /// Adds the two virtual parts, so it follows an override of either one; with no items both
        /// parts are 0.
        /// </summary>
        public virtual decimal TotalPisRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TotalPisProdutosRetido + TotalPisServicosRetido; }
        }

        /// <summary>
        /// Keeps the product items, takes their PISCOFINS, and sums Valor only for the objects that
        /// implement IValor. Items whose PISCOFINS is null, or whose type lacks IValor, add
        /// nothing. Example: products with IValor amounts 3.00 and 1.50, plus one with null, give
        /// 4.50.
        /// </summary>
        public virtual decimal TotalPisProdutosRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        /// <summary>
        /// Follows the same path as the product total but over service items; an item that
        /// implements both item interfaces counts in both totals.
        /// </summary>
        public virtual decimal TotalPisServicosRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalServico>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        public virtual decimal TotalCofinsRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TotalCofinsProdutosRetido + TotalCofinsServicosRetido; }
        }

        public virtual decimal TotalCofinsProdutosRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        public virtual decimal TotalCofinsServicosRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalServico>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        #endregion Reten??o de PIS e COFINS
        #region N?o Reten??o de PIS e COFINS

        /// <summary>
        /// Built the same way as the withheld totals: a product part plus a service part, each
        /// summing IValor.Valor over non-null PISCOFINS values.
        /// </summary>
        public virtual decimal TotalPisNaoRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TotalPisProdutosNaoRetido + TotalPisServicosNaoRetido; }
        }

        public virtual decimal TotalPisProdutosNaoRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        public virtual decimal TotalPisServicosNaoRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalServico>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        public virtual decimal TotalCofinsNaoRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TotalCofinsProdutosNaoRetido + TotalCofinsServicosNaoRetido; }
        }

        public virtual decimal TotalCofinsProdutosNaoRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        public virtual decimal TotalCofinsServicosNaoRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalServico>().Select(x => x.PISCOFINS).Where(x => x != null).OfType<IValor>().Sum(x => x.Valor); }
        }

        #endregion N?o Reten??o de PIS e COFINS
        #region PIS/COFINS -Servicos

        /// <summary>
        /// Counts only service items whose PISCOFINS implements IPISCOFINSSubstituicaoTributaria.
        /// OfType drops nulls and other PISCOFINS types, so no separate null check is needed; if no
        /// items match, the result is 0.
        /// </summary>
        public virtual decimal PisServicosRetidoNaFonte
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalServico>().Select(x => x.PISCOFINS).OfType<IPISCOFINSSubstituicaoTributaria>().Sum(x => x.PisRetidoNaFonte); }
        }

        /// <summary>
        /// Uses the same filter as the PIS figure above but sums CofinsRetidoNaFonte instead.
        /// </summary>
        public virtual decimal CofinsServicosRetidoNaFonte
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalServico>().Select(x => x.PISCOFINS).OfType<IPISCOFINSSubstituicaoTributaria>().Sum(x => x.CofinsRetidoNaFonte); }
        }

        #endregion PIS/COFINS -Servicos
        #endregion
        #region CSLL
                
        /// <summary>
        /// Sums the whole TotalItem of each flagged service item rather than a computed tax amount.
        /// Example: service items of 100 with CSLLRetido true and 50 with it false give 100.
        /// </summary>
        public virtual decimal TotalCslRetido
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Itens.OfType<IItemDocumentoFiscalServico>().Where(x => x.CSLLRetido).Sum(x => x.TotalItem); }
        }

        #endregion CSLL

        #endregion ***   Propriedades   ***
    }
    #endregion
}
