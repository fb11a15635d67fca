/*
 * Builds Registro66 lot records for a medicine item of a fiscal document. The caller sets the item
 * and a product lookup through the fluent methods, then calls CriarRegistros66. That method turns
 * each lot with positive quantity in the item's stock movement into one record. Each record also
 * carries ST base and medicine data taken from the item and the looked-up product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using ProdutoServico = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServico;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro66Builder
    {
        public virtual IItemDocumentoFiscalProduto Item { get; protected set; }
        /// <summary>
        /// Lookup from a product reference id to the product. It must be set before
        /// CriarRegistros66 whenever the item has qualifying lots, because it is invoked once per
        /// such lot.
        /// </summary>
        public virtual Func<ObjectId, ProdutoServico> ActionObterProdutoServicoPorId { get; protected set; }

        private Registro66Builder()
        {
        }

        private Registro66Builder(IItemDocumentoFiscalProduto item,
            Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid)
        {
            Item = item;
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
        }

        /// <summary>
        /// Copies both properties into a new instance. The fluent setters assign on the current
        /// instance before calling this, so the old and the returned builder both hold the new
        /// value.
        /// </summary>
        protected virtual Registro66Builder Build() =>
            new Registro66Builder(Item, ActionObterProdutoServicoPorId);

        public static Registro66Builder Criar() => new Registro66Builder();

        public virtual Registro66Builder ComItem(IItemDocumentoFiscalProduto item)
        {
            Item = item;

            return Build();
        }

        public virtual Registro66Builder ComActionObterProdutoServicoPorId(
            Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid)
        {
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;

            return Build();
        }

        public virtual IEnumerable<Registro66> CriarRegistros66()
        {
            // Items that are null, or whose product is not a MedicamentoHistorico, yield no
            // records.
            if (Item.IsNull() || Item.Produto.IsNot<MedicamentoHistorico>()) return Enumerable.Empty<Registro66>();

            // Lots with zero or negative quantity are skipped. The ST base type falls back to -1
            // when the item's percentual is not an ST percentual, and the maximum price falls back
            // to zero when the product is not a Medicamento. ToList runs the lookups immediately
            // rather than on enumeration.
            return Item.EstoqueMovimentacao.To<EstoqueBaseMovimentacao>().Itens.OfType<IItemEstoqueLote>()
                .Where(a => a.Quantidade > 0)
                .Select(a => new {lote = a, produtoServico = ActionObterProdutoServicoPorId(Item.ProdutoServico.ProdutoServicoReferencia)})
                .Select(a =>
                    Registro66.Criar()
                        .ComLoteFabricacao(a.lote.Numero)
                        .ComQuantidadeLote(a.lote.Quantidade)
                        .ComDataFabricacao(a.lote.DataFabricacao)
                        .ComDataValidade(a.lote.DataValidade)
                        .ComTipoBaseIcmsSt(
                            Item.Percentual.To<IPercentualSubstituicaoTributaria>()
                                ?.ModalidadeBaseCalculoSt.Codigo ?? -1)
                        .ComTipoProduto(a.produtoServico.To<Medicamento>()?.TipoMedicamento)
                        .ComPrecoTabeladoMaximo(a.produtoServico.To<Medicamento>()?.PrecoMaximoConsumidor ??
                                                decimal.Zero))
                .ToList();
        }
    }
}
