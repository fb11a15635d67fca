/*
 * Models a fiscal document on top of the auxiliary document, adding its model, series, payment or
 * receipt, cashback use, referenced movements and marketplace order ids, and derives PIS, COFINS
 * and CFOP totals and observation texts from its items. The constructor hands the shared fields to
 * the base, checks model and payment, assigns this class's properties, then runs the fiscal and
 * final initialization hooks in that order. The totals and most observations are properties
 * computed on every read by filtering Itens by interface type, so they follow the current item
 * list and are not stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao
    {
        #region Construtores

        /// <summary>
        /// Only the base-class arguments reach DocumentoAuxiliar; cashback, model, series, payment,
        /// referenced movements and marketplace ids are kept here. Versao and id default to empty
        /// values when the caller does not supply them.
        /// </summary>
        protected DocumentoFiscal(
            long numero,
            DateTime dataHoraEmissao,
            PessoaHistorico pessoa,
            PessoaHistorico empresa,
            IEnumerable<IItemDocumentoFiscal> itens,
            decimal totalDescontoAplicado,
            decimal totalOutrasDespesas,
            string nomeUsuario,
            ModalidadeFrete modalidadeFrete,
            decimal totalSeguro,
            string observacao,
            bool utilizouCashback,
            decimal valorCashbackUtilizado,
            ModeloDocumentoFiscal modelo,
            string serie,
            IPagamentoRecebimento pagamentoRecebimento,
            string observacaoDocumentoImportado,
            IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas,
            IEnumerable<AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes,
            bool importouXml,
            bool ativo,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId(),
            string idPedidoMercadoLivre = default(string),
            string idPedidoShopee = default(string))
            : base(
                  numero,
                  dataHoraEmissao,
                  pessoa,
                  empresa,
                  itens,
                  totalDescontoAplicado,
                  totalOutrasDespesas,
                  nomeUsuario,
                  modalidadeFrete,
                  totalSeguro,
                  observacao,
                  autorizacoes,
                  observacaoDocumentoImportado,
                  importouXml,
                  ativo,
                  versao,
                  id)
        {
            // Both checks run before any property of this class is assigned, so a rejected model
            // or payment stops construction with nothing half-set here.
            AssertionConcern.AssertArgumentNotNull(modelo, string.Format(Messages.exception_Invalido, "Modelo", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pagamentoRecebimento, string.Format(Messages.exception_NaoPodeSerNulo, "PagamentoRecebimento", GetType().Name));

            IdPedidoMercadoLivre = idPedidoMercadoLivre;
            IdPedidoShopee = idPedidoShopee;
            Modelo = modelo;
            Serie = serie;
            UtilizouCashback = utilizouCashback;
            ValorCashbackUtilizado = valorCashbackUtilizado;
            PagamentoRecebimento = pagamentoRecebimento;
            MovimentacoesReferenciadas = movimentacoesReferenciadas.ToListEmptyWhenNull();

            // InicializarDocumentoFiscal runs after every property above is assigned, so it can
            // read them; AfterAllConstructorInitialized comes last so it sees a fully built
            // document.
            InicializarDocumentoFiscal();
            AfterAllConstructorInitialized();
        }
        #endregion

        #region Propriedades

        public virtual ModeloDocumentoFiscal Modelo { get; protected set; }
        public virtual string Serie { get; protected set; }
        public virtual IPagamentoRecebimento PagamentoRecebimento { get; protected set; }
        public virtual IEnumerable<MovimentacaoReferenciada> MovimentacoesReferenciadas { get; protected set; }
        public virtual bool UtilizouCashback { get; protected set; }
        public virtual decimal ValorCashbackUtilizado { get; protected set; }
        /// <summary>
        /// The marketplace order ids default to null when not supplied and carry an Index
        /// attribute.
        /// </summary>
        [Index("IdPedidoMercadoLivre")]
        public virtual string IdPedidoMercadoLivre { get; protected set; }
        [Index("IdPedidoShopee")]
        public virtual string IdPedidoShopee { get; protected set; }
        /// <summary>
        /// Takes the distinct CFOP codes of all fiscal items, and for each sums ValorBruto of items
        /// with that code whose type name differs from Messages.Servico, joining entries with "; ".
        /// Example: codes 102 (items 100 and 50) and 405 (item 30) give "TOTAL CFOP 1.102 (R$):
        /// 150; TOTAL CFOP 1.405 (R$): 30". A code found only on excluded items still gets an
        /// entry, with a total of 0.
        /// </summary>
        public virtual string ObservacaoTotalCfop => Itens.Where(x => x is IItemDocumentoFiscal).OfType<IItemDocumentoFiscal>().Select(i => i.Cfop.Codigo).Distinct().Aggregate(
                    string.Empty,
                    (acumulado, atual) => $"{acumulado}{(string.IsNullOrEmpty(acumulado) ? "" : "; ")}TOTAL CFOP 1.{atual} (R$): {Itens.Where(x => x.GetType().Name != Resources.Messages.Servico).OfType<IItemDocumentoFiscal>().Where(x => x.Cfop.Codigo == atual).Sum(x => x.ValorBruto)}"
                    );
        /// <summary>
        /// Unlike the computed observations around it, these two are stored strings set through the
        /// protected setter.
        /// </summary>
        public virtual string ObservacaoIcmsStRetido { get; protected set; }
        public virtual string ObservacaoValorImpostoAproximado { get; protected set; }

        #region Totais PIS COFINS IPI

        #region PIS

        /// <summary>
        /// Only items whose PIS is IPISCOFINSTributado add their BaseCalculo; other PIS kinds add
        /// nothing, and a document with no such items totals 0.
        /// </summary>
        public virtual decimal TotalBaseCalculoPis => Itens.Where(x => x is IItemDocumentoFiscal).OfType<IItemDocumentoFiscal>().Select(x => x.Pis).OfType<IPISCOFINSTributado>().Sum(x => x.BaseCalculo);

        public virtual decimal TotalPisSt => Itens.Where(x => x is IItemDocumentoFiscal).OfType<IItemDocumentoFiscal>().Select(x => x.Pis).OfType<IPISCOFINSSubstituicaoTributaria>().Sum(x => x.ValorRetido);

        /// <summary>
        /// Counts only product items, skips PIS of the IPISOutrasOperacoesSaida kind, then sums
        /// ValorTotal over whatever remains that implements IValor.
        /// </summary>
        public virtual decimal TotalPisProdutos => Itens.Where(x => x is IItemDocumentoFiscalProduto).OfType<IItemDocumentoFiscalProduto>().Select(x => x.Pis).Where(x => !(x is IPISOutrasOperacoesSaida)).OfType<IValor>().Sum(x => x.ValorTotal);

        #endregion

        #region COFINS

        /// <summary>
        /// The COFINS totals mirror the PIS ones line for line, swapping in the COFINS tax and
        /// ICOFINSOutrasOperacoesSaida for the exclusion.
        /// </summary>
        public virtual decimal TotalBaseCalculoCofins => Itens.Where(x => x is IItemDocumentoFiscal).OfType<IItemDocumentoFiscal>().Select(x => x.Cofins).OfType<IPISCOFINSTributado>().Sum(x => x.BaseCalculo);

        public virtual decimal TotalCofinsSt => Itens.Where(x => x is IItemDocumentoFiscal).OfType<IItemDocumentoFiscal>().Select(x => x.Cofins).OfType<IPISCOFINSSubstituicaoTributaria>().Sum(x => x.ValorRetido);

        public virtual decimal TotalCofinsProdutos => Itens.Where(x => x is IItemDocumentoFiscalProduto).OfType<IItemDocumentoFiscalProduto>().Select(x => x.Cofins).Where(x => !(x is ICOFINSOutrasOperacoesSaida)).OfType<IValor>().Sum(x => x.ValorTotal);

        #endregion

        #region Observação Crédito Presumido

        /// <summary>
        /// Each list is distinct per tax but may still hold a null when an item has no observation;
        /// the combined text below filters those out.
        /// </summary>
        public virtual IEnumerable<string> ObservacoesInteresseFiscoPis => Itens.Where(x => x is IItemDocumentoFiscalProduto).OfType<IItemDocumentoFiscalProduto>().Select(x => x.Pis.ObservacaoRelevanteFisco).Distinct();
        public virtual IEnumerable<string> ObservacoesInteresseFiscoCofins => Itens.Where(x => x is IItemDocumentoFiscalProduto).OfType<IItemDocumentoFiscalProduto>().Select(x => x.Cofins.ObservacaoRelevanteFisco).Distinct();

        /// <summary>
        /// Merges both lists, removes repeats across PIS and COFINS, drops nulls and joins with
        /// spaces. Example: PIS ["A", null] and COFINS ["A", "B"] give "A B"; with no observations
        /// the result is an empty string.
        /// </summary>
        public virtual string ObservacaoInteresseFiscoPisCofins => $"{string.Join(" ", ObservacoesInteresseFiscoPis.Concat(ObservacoesInteresseFiscoCofins).Distinct().Where(x => x != null))}";
        #endregion

        #endregion

        #endregion
    }
}
