using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.FrameworkAdmG4.Projections.Movimentacoes.Base;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.FrameworkAdmG4.Projections.Movimentacoes.TiposMovimentacoes
{
    /// <summary>
    ///     Disponibiliza métodos de extensão responsaveis por converter o objeto do G4 para o modelo de conversão de cupom fiscal.
    /// </summary>
    public static class CupomFiscalProjection
    {
        #region Métodos Públicos

        /// <summary>
        ///     Projeta o documento fiscal do G4 em um cupom fiscal para conversão.
        /// </summary>
        /// <param name="movimentacao">Movimentação.</param>
        /// <returns>Retorna o cupom fiscal convertido.</returns>
        public static CupomFiscalConversao CriarCupomFiscal(this Movimentacao movimentacao)
        {
            var cupomFiscal = new CupomFiscalConversao();
            // A missing ECF makes the receipt fields below throw, which the caller logs as a
            // failed movement.
            var ecfMovimentacao = movimentacao.Ecf;

            // Movement, auxiliary and fiscal document data are projected before the
            // receipt-specific fields.
            cupomFiscal.ProjetarMovimentacao(movimentacao);
            cupomFiscal.ProjetarDocumentoAuxiliar(movimentacao);
            cupomFiscal.ProjetarDocumentoFiscal(movimentacao);

            // The receipt number is the movement number parsed to int, and the last value is
            // always 0.
            cupomFiscal.SetarCupomFiscal(movimentacao.DataHoraEmissao, ecfMovimentacao.NumeroFabricacao, string.Empty,
                ecfMovimentacao.Modelo, ecfMovimentacao.NumeroSequencial, movimentacao.Numero.ToInt(), 0);

            SetarPagamentoCupomFiscal(cupomFiscal, movimentacao.EspeciesPagamento);

            return cupomFiscal;
        }

        #endregion

        #region Métodos Prívados

        /// <summary>
        ///     Seta a espécie de pagamento dentro do cupom fiscal.
        /// </summary>
        /// <param name="documentoFiscalConsumidorConversao">Consumidor.</param>
        /// <param name="pagamentos">Pagamentos.</param>
        private static void SetarPagamentoCupomFiscal(
            DocumentoFiscalConsumidorConversao documentoFiscalConsumidorConversao, IEnumerable<EspeciePagamento> pagamentos)
        {
            foreach (var pagamento in pagamentos)
                switch (pagamento.TipoEspeciePagamento)
                {
                    // Only TEF payments carry transaction details; every other kind gets an empty
                    // detail list.
                    case TipoEspeciePagamento.TEF:
                        // The payment name comes from the enum member TEF itself, matching the
                        // switch case.
                        documentoFiscalConsumidorConversao.AdicionarPagamento(TipoEspeciePagamento.TEF.GetNameEnum(), pagamento.Valor,
                            CriarInformacoesTransacoesTef(pagamento));
                        break;
                    default:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(pagamento.TipoEspeciePagamento.GetNameEnum(), pagamento.Valor,
                            Enumerable.Empty<object>());
                        break;
                }
        }

        /// <summary>
        ///     Cria informacoes das transacoes.
        /// </summary>
        /// <param name="pagamento">Pagamento.</param>
        /// <returns>Retorna informacoes das transacoes.</returns>
        private static IEnumerable<object> CriarInformacoesTransacoesTef(EspeciePagamento pagamento)
        {
            var informacoesTransacoesTef = new List<object>();
            dynamic informacoesTransacaoTef = new System.Dynamic.ExpandoObject();

            // The authorisation code is always 0, as none is taken from the payment.
            informacoesTransacaoTef.CodigoAutorizacaoTransacao = 0;
            informacoesTransacaoTef.Rede = pagamento.Rede;
            // Debit is true only for debit card; any other form counts as credit.
            informacoesTransacaoTef.Debito = pagamento.TipoFormaPagamento == TipoFormaPagamento.CartaoDebito;
            informacoesTransacaoTef.Valor = pagamento.Valor;

            // Each TEF payment yields exactly one transaction entry with the full payment value.
            informacoesTransacoesTef.Add(informacoesTransacaoTef);
            return informacoesTransacoesTef;
        }

        #endregion

    }
}
