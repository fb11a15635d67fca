/*
 * Turns the installments of a fiscal document into Tdf title records for the Fortes fiscal export.
 * Callers get the single shared builder, set the document, payments and receipts through the
 * fluent setters, then call Build. Build makes one Tdf per installment and attaches a baixa block
 * built only from the payments and receipts whose Id equals that installment's Id.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotasFiscaisMercadorias
{
    public class TitulosNotaFiscalMercadoriaBuilder
    {
        #region Atributos

        /// <summary>
        /// This one instance is shared by every caller of GetInstance, so values set by one build
        /// stay in place for the next unless they are set again.
        /// </summary>
        private static TitulosNotaFiscalMercadoriaBuilder _instance;

        #endregion

        #region Construtores

        private TitulosNotaFiscalMercadoriaBuilder() { }

        #endregion

        #region Propriedades

        public virtual DocumentoFiscal DocumentoFiscal { get; protected set; }

        public virtual IEnumerable<ParcelaPagamento> Pagamentos { get; protected set; }

        public virtual IEnumerable<ParcelaRecebimento> Recebimentos { get; protected set; }

        #endregion

        #region Métodos Estáticos

        public static TitulosNotaFiscalMercadoriaBuilder GetInstance()
        {
            // The instance is created on the first call and reused after that.
            return _instance ?? (_instance = new TitulosNotaFiscalMercadoriaBuilder());
        }

        #endregion

        #region Métodos

        public virtual TitulosNotaFiscalMercadoriaBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;
            return this;
        }

        public virtual TitulosNotaFiscalMercadoriaBuilder ComPagamentos(IEnumerable<ParcelaPagamento> pagamentos)
        {
            Pagamentos = pagamentos;
            return this;
        }

        public virtual TitulosNotaFiscalMercadoriaBuilder ComRecebimentos(IEnumerable<ParcelaRecebimento> recebimentos)
        {
            Recebimentos = recebimentos;
            return this;
        }

        /// <summary>
        /// DocumentoFiscal, Pagamentos and Recebimentos must all be set before this is called. A
        /// null DocumentoFiscal throws when the installments are read, and a null Pagamentos or
        /// Recebimentos throws in Where.
        /// </summary>
        public virtual IEnumerable<Tdf> Build()
        {
            // Retained Cofins, Pis and Csl are always zero here. For example, a document with two
            // installments yields two Tdf, each linked only to the payments and receipts that
            // share its installment Id.
            return DocumentoFiscal.PagamentoRecebimento.Parcelas.Select(parcela => Tdf.Criar().ComTitulo(parcela.ObterTituloFortes())
                .ComDataVencimento(parcela.Vencimento).ComValorTitulo(parcela.Valor).ComValorCofinsRetido(decimal.Zero).ComValorPisRetido(decimal.Zero)
                .ComValorCslRetido(decimal.Zero).ComBtd(BaixaTitulosNotaFiscalMercadoriaBuilder.GetInstance().
                    ComPagamentos(Pagamentos.Where(x => x.Id.Equals(parcela.Id))).
                    ComRecebimentos(Recebimentos.Where(x => x.Id.Equals(parcela.Id))).Build())
                .ComDdf(DarfRetencaoNotaFiscalMercadoriaBuilder.GetInstance().Build())).ToListEmptyWhenNull();
        }
        #endregion
    }
}
