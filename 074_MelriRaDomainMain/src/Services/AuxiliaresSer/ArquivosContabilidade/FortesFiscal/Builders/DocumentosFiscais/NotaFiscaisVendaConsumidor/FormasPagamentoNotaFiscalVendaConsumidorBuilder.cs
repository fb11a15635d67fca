/*
 * Turns a fiscal document's payments into a list of Nfp payment records for the Fortes Fiscal
 * accounting file. Callers take the shared instance from GetInstance, set the document with
 * ComDocumentoFiscal, then call Build. The document stays stored on that shared instance, so each
 * Build works on whichever document was set last. Consumer electronic notes are expanded item by
 * item, and card transactions also register their participant in the shared ParticipanteBuilder.
 * Any other document yields one record per installment of its payment.
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.Participantes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais.NotaFiscaisVendaConsumidor
{
    public class FormasPagamentoNotaFiscalVendaConsumidorBuilder
    {
        #region Fields

        /// <summary>
        /// Created on the first GetInstance call and returned to every later caller.
        /// </summary>
        private static FormasPagamentoNotaFiscalVendaConsumidorBuilder _instance;
        /// <summary>
        /// Holds the document between ComDocumentoFiscal and Build.
        /// </summary>
        private DocumentoFiscal _documentoFiscal;

        #endregion Fields

        #region Properties

        public virtual DocumentoFiscal DocumentoFiscal
        {
            get { return _documentoFiscal; }
            protected set { _documentoFiscal = value; }
        }

        #endregion Properties

        #region Constructors

        private FormasPagamentoNotaFiscalVendaConsumidorBuilder()
        {
        }

        #endregion Constructors

        #region Factory Methods

        public static FormasPagamentoNotaFiscalVendaConsumidorBuilder GetInstance()
        {
            return _instance ?? (_instance = new FormasPagamentoNotaFiscalVendaConsumidorBuilder());
        }

        #endregion Factory Methods

        #region Public Methods

        public virtual FormasPagamentoNotaFiscalVendaConsumidorBuilder ComDocumentoFiscal(DocumentoFiscal documentoFiscal)
        {
            DocumentoFiscal = documentoFiscal;

            return this;
        }

        public virtual IEnumerable<Nfp> Build()
        {
            // Only NotaFiscalConsumidorEletronica documents take the item-based path; every other
            // DocumentoFiscal, null included, goes to the installment path.
            if (DocumentoFiscal is NotaFiscalConsumidorEletronica)
            {
                return CriarFormasPagamentoNfce(DocumentoFiscal as NotaFiscalConsumidorEletronica);
            }
            else
            {
                return CriarFormasPagamentoPadrao(DocumentoFiscal);
            }
        }

        #endregion Public Methods

        private IEnumerable<Nfp> CriarFormasPagamentoPadrao(DocumentoFiscal DocumentoFiscal)
        {
            // One record per installment, carrying its payment type code and value, so a payment
            // split into three installments gives three records.
            return HelperIEnumerable.ToListEmptyWhenNull(DocumentoFiscal.PagamentoRecebimento.Parcelas.Select(c => 
                Nfp.Criar()
                .ComCodigoEspeciePagamento(c.EspeciePagamento.Codigo)
                .ComValor(c.Valor)));
        }

        private IEnumerable<Nfp> CriarFormasPagamentoNfce(NotaFiscalConsumidorEletronica notaFiscalConsumidorEletronica)
        {
            List<Nfp> nfps = new List<Nfp>();
            foreach (ItemPagamento itemPagamento in notaFiscalConsumidorEletronica.ItensPagamentos)
            {
                #region IItemPagamentoCartao

                // Card items give one record per reported transaction rather than one per item, so
                // an item paid with two card transactions yields two records.
                if (itemPagamento is IItemPagamentoCartao)
                {
                    IItemPagamentoCartao itemPagamentoCartao = itemPagamento as IItemPagamentoCartao;

                    foreach (var informacaoTransacao in itemPagamentoCartao.InformacoesTransacaoRelatorio)
                    {
                        // A participant is registered only when the transaction has a person;
                        // without one, the card administrator below falls back to 0 through the
                        // null-conditional and ??.
                        if (HelperObject.IsNotNull(informacaoTransacao.Pessoa))
                        {
                            ParticipanteBuilder.GetInstance().AdicionarParticipanteReferencia(informacaoTransacao.Pessoa.PessoaReferencia.ToString());
                        }

                        Nfp nfp = Nfp.Criar()
                            .ComCodigoEspeciePagamento(itemPagamentoCartao.EspeciePagamento.Codigo)
                            .ComValor(informacaoTransacao.Valor)
                            .ComAdminitradoraCartao(informacaoTransacao.Pessoa?.PessoaReferencia.Increment ?? 0)
                            .ComCodigoAutorizacao(informacaoTransacao.CodigoAutorizacaoTransacao)
                            .ComDebito(informacaoTransacao.Debito);

                        // The brand code comes from the POS or TEF transaction subtype and is
                        // formatted to two digits, so 3 becomes "03". Assigning nfp inside the
                        // lambda keeps the builder returned by ComBandeira.
                        HelperObject.ToDo<InformacaoTransacaoPos>(informacaoTransacao, pos =>
                        {
                            nfp = nfp.ComBandeira(pos.ObterCodigoTipoBandeiraNfce().ToString("00"));
                        });

                        HelperObject.ToDo<InformacaoTransacaoTef>(informacaoTransacao, tef =>
                        {
                            nfp = nfp.ComBandeira(tef.ObterCodigoTipoBandeiraNfce().ToString("00"));
                        });


                        nfps.Add(nfp);
                    }

                    // Skips the generic single record at the end of the loop, which would
                    // otherwise count the card item a second time.
                    continue;
                }


                #endregion IItemPagamentoCartao               

                #region ItemPagamentoVale

                // Vouchers give one record per voucher entry, each with the entry's value and type
                // code but the parent item's payment type.
                if (itemPagamento is ItemPagamentoVale)
                {
                    var vale = itemPagamento as ItemPagamentoVale;

                    nfps.AddRange(vale.InformacoesVales.Select(informacaoVale => Nfp.Criar()
                        .ComCodigoEspeciePagamento(vale.EspeciePagamento.Codigo)
                        .ComValor(informacaoVale.Valor)
                        .ComcodigoTipoVale(informacaoVale.Codigo)));

                    continue;
                }
                #endregion ItemPagamentoVale

                // Any other item type yields a single record holding the item's own value.
                Nfp nfp1 = Nfp.Criar()
                      .ComCodigoEspeciePagamento(itemPagamento.EspeciePagamento.Codigo)
                      .ComValor(itemPagamento.Valor);
                nfps.Add(nfp1);
            }
            // Records follow the order of ItensPagamentos, with each item's expanded entries kept
            // together.
            return nfps;
        }
    }
}
