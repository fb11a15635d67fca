/*
 * Builds one Registro61 per fiscal document item, with its nested Registro62, Registro64,
 * Registro65 and Registro66 records. Callers start from Criar, set the items, the product lookup
 * delegate and the operation nature through the fluent Com methods, and then call
 * CriarRegistros61. Each record mixes data from the item's own ProdutoServico with data from the
 * product returned by the delegate. The result is built eagerly into a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro61Builder
    {
        #region Propriedades

        /// <summary>
        /// Resolves a product from the item's ProdutoServicoReferencia. It is called once per item
        /// in CriarRegistros61 and is also handed on to Registro66Builder.
        /// </summary>
        public virtual Func<ObjectId, ProdutoServico> ActionObterProdutoServicoPorId { get; protected set; }
        public virtual IEnumerable<IItemDocumentoFiscal> Itens { get; protected set; }
        /// <summary>
        /// Passed unchanged to every Registro62 that CriarRegistros61 builds.
        /// </summary>
        public virtual string NaturezaOperacao { get; protected set; }

        #endregion

        #region Constructor

        private Registro61Builder()
        {
        }

        private Registro61Builder(Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid, IEnumerable<IItemDocumentoFiscal> itens, string naturezaoperacao)
        {
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
            Itens = itens;
            NaturezaOperacao = naturezaoperacao;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the three properties into a new builder. Each Com method assigns the property on
        /// this instance before calling Build, so both the original builder and the returned one
        /// carry the new value.
        /// </summary>
        protected virtual Registro61Builder Build()
        {
            return new Registro61Builder(ActionObterProdutoServicoPorId, Itens,NaturezaOperacao);
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Starts with all three properties null. ComItens and ComActionObterProdutoServicoPorId
        /// must be called before CriarRegistros61, or it throws a NullReferenceException.
        /// </summary>
        public static Registro61Builder Criar()
        {
            return new Registro61Builder();
        }

        #endregion

        #region FactoryMethods

        public virtual Registro61Builder ComActionObterProdutoServicoPorId(Func<ObjectId, ProdutoServico> actionobterprodutoservicoporid)
        {
            ActionObterProdutoServicoPorId = actionobterprodutoservicoporid;
            return Build();
        }

        public virtual Registro61Builder ComItens(IEnumerable<IItemDocumentoFiscal> itens)
        {
            Itens = itens;
            return Build();
        }

        public virtual Registro61Builder ComNaturezaOperacao(string naturezaoperacao)
        {
            NaturezaOperacao = naturezaoperacao;
            return Build();
        }

        #endregion

        public virtual IEnumerable<Registro61> CriarRegistros61()
        {
            // Each item is first paired with its looked-up product. The main unit of measure, item
            // type, genre and LC 116 code come from that product. The stock unit, codes and
            // description come from the item's own ProdutoServico. Where To yields null, the ?.
            // and ?? operators give null, or 0 for the conversion factor and ICMS rate. Genre 7 is
            // formatted "07" and revenue nature 5 becomes "005". ToList runs the delegate and the
            // nested builders right away, once per item. An empty Itens gives an empty list.
            return Itens.Select(a => new { item = a, produtoServico = ActionObterProdutoServicoPorId(a.ProdutoServico.ProdutoServicoReferencia) })
                .Select(a => Registro61.Criar()
                .ComCodigoProprio(a.item.ProdutoServico.CodigoInterno)
                .ComCodigoAnterior(null)
                .ComNcmEx(a.item.NCMNBS.Codigo)
                .ComDescricao(a.item.ProdutoServico.Descricao)
                .ComDescricaoComplementar(a.item.ProdutoServico.Descricao)
                .ComSiglaUnidadeMedida(a.produtoServico.UnidadeMedida.Sigla)
                .ComDescricaoUnidadeMedida(a.produtoServico.UnidadeMedida.Descricao)
                .ComSiglaUnidadeMedidaEstoque(a.item.ProdutoServico.UnidadeMedida.Sigla)
                .ComDescricaoUnidadeMedidaEstoque(a.item.ProdutoServico.UnidadeMedida.Descricao)
                .ComFatorConversao(a.item.To<IItemEntradaProduto>()?.ConversaoQuantidadePreco?.FatorConversao?.Fator ?? 0)
                .ComTipoProdutoServico(a.item.ProdutoServico.Tipo)
                .ComCodigoAnp(a.item.ProdutoServico.To<DerivadoPetroleoHistorico>()?.CodigoAnp.ToString())
                .ComCodigoBarras(a.item.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras)
                .ComTipoItem(a.produtoServico.TipoItem.Codigo)
                .ComCodigoGeneroItem(a.produtoServico.GeneroItem?.Codigo.ToString("00"))
                .ComCodigoServicoLc116(a.produtoServico.To<Servico>()?.CodigoAtividade.ToString())
                .ComAliquotaInterna(a.item.To<IItemDocumentoFiscalProduto>()?.Percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0)
                .ComCstPisCofins(a.item.PIS.CstPISCOFINS.Codigo.ToString())
                .ComTabelaPisCofins(a.item.PIS.CstPISCOFINS.CodigoTabelaPisCofins)
                .ComItemTabelaPisCofins(a.item.PIS.To<IPisCofinsNaturezaReceita>()?.NaturezaReceita.Codigo.ToString("000"))
                .ComCodigoEspecificadorSubstituicaoTributaria(a.item.To<IItemDocumentoFiscalProduto>()?.CodigoEspecificadorSubstituicaoTributaria)
                .ComRegistro62(Registro62Builder.Criar()
                .ComItem(a.item)
                .ComNaturezaOperacao(NaturezaOperacao)
                .CriarRegistro62())
                .ComRegistro64(Registro64Builder.Criar()
                .ComItem(a.item)
                .CriarRegistro64())
                .ComRegistros65(Registro65Builder.Criar()
                .ComItemEntradaCombustivel(a.item.To<IItemDocumentoFiscalEntradaCombustivel>())
                .CriaRegistros65())
                .ComRegistros66(Registro66Builder.Criar()
                .ComItem(a.item.To<IItemDocumentoFiscalProduto>())
                .ComActionObterProdutoServicoPorId(ActionObterProdutoServicoPorId)
                .CriarRegistros66())).ToList();
        }
    }
}
