/*
 * Builds an electronic fiscal coupon conversion object from a movement record, as an extension
 * method on Movimentacao. It first runs the three shared projections (movement, auxiliary
 * document, fiscal document). It then sets the manufacture number and the access key. Last, it
 * turns each payment into a labelled payment entry with a list of dynamic transaction-detail
 * objects, which the private helpers build per payment kind.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.ContraVales;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class CupomFiscalEletronicoProjection
    {
        /// <summary>
        /// Reads MovimentacaoDocumentoFiscal without a null check, so the movement must carry a
        /// fiscal document.
        /// </summary>
        public static CupomFiscalEletronicoConversao CriarCupomFiscalEletronico(this Movimentacao movimentacao)
        {
            var documentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            var sat = documentoFiscal.Sat;
            var mfe = documentoFiscal.Mfe;

            var cupomFiscalEletronicoConversao = new CupomFiscalEletronicoConversao();

            cupomFiscalEletronicoConversao.ProjetarMovimentacao(movimentacao);
            cupomFiscalEletronicoConversao.ProjetarDocumentoAuxiliar(movimentacao);
            cupomFiscalEletronicoConversao.ProjetarDocumentoFiscal(movimentacao);

            // The cast to object lets the object-level IsNotNull helper test Sat; when Sat is null
            // the number is taken from Mfe instead.
            cupomFiscalEletronicoConversao.SetarNumeroFabricacao(((object)sat).IsNotNull() ? sat.NumeroFabricacao : mfe.NumeroFabricacao);
            cupomFiscalEletronicoConversao.SetarChaveAcesso(documentoFiscal.ChaveAcesso);

            // Payments are added one per entry, in the order the collection enumerates them.
            SetarPagamentoCupomFiscalEletronico(cupomFiscalEletronicoConversao, movimentacao.MovimentacoesEspeciesPagamento);

            return cupomFiscalEletronicoConversao;
        }

        private static void SetarPagamentoCupomFiscalEletronico(CupomFiscalEletronicoConversao cupomFiscalEletronicoConversao, IEnumerable<MovimentacaoEspeciePagamento> pagamentos)
        {
            foreach (var movimentacao in pagamentos)
            {
                // Cases match the stored description exactly, accents included, and map it to an
                // accent-free label such as "Cartao" or "Convenio"; any other description is
                // passed through unchanged as its own label.
                switch (movimentacao.EspeciePagamento.Descricao)
                {
                    case "Cartão":
                        cupomFiscalEletronicoConversao.AdicionarPagamento("Cartao", movimentacao.Valor, CriarInformacoesTransacoesTef(movimentacao));
                        break;
                    case "Vale":
                        // Vale payments get one detail object per ContraVale attached to the
                        // payment, all tagged with that payment's form of payment.
                        cupomFiscalEletronicoConversao.AdicionarPagamento("Vale", movimentacao.Valor, CriarInformacoesTransacoesVale(movimentacao.ContraVales, movimentacao.TipoFormaPagamento));
                        break;
                    case "Cartão POS":
                        // POS card and Convênio payments carry an empty detail list.
                        cupomFiscalEletronicoConversao.AdicionarPagamento("CartaoPOS", movimentacao.Valor, Enumerable.Empty<Object>());
                        break;
                    case "Convênio":
                        cupomFiscalEletronicoConversao.AdicionarPagamento("Convenio", movimentacao.Valor, Enumerable.Empty<Object>());
                        break;
                    default:
                        cupomFiscalEletronicoConversao.AdicionarPagamento(movimentacao.EspeciePagamento.Descricao, movimentacao.Valor, Enumerable.Empty<Object>());
                        break;
                }
            }
        }

        /// <summary>
        /// Always returns exactly one detail, with a zero authorization code and empty network;
        /// Debito is true only when the form of payment is TipoFormaPagamento.Debito.
        /// </summary>
        private static IEnumerable<object> CriarInformacoesTransacoesTef(MovimentacaoEspeciePagamento pagamento)
        {
            var informacoesTransacoes = new List<object>();
            dynamic dados = new System.Dynamic.ExpandoObject();

            dados.CodigoAutorizacaoTransacao = 0;
            dados.Rede = String.Empty;
            dados.Debito = pagamento.TipoFormaPagamento == TipoFormaPagamento.Debito;
            dados.Valor = pagamento.Valor;

            informacoesTransacoes.Add(dados);

            return informacoesTransacoes;
        }

        /// <summary>
        /// With no vales the result is empty; otherwise each vale yields Codigo as the enum's
        /// integer value, Descricao from the enum's description, and both Valor and ValorPago set
        /// to that vale's value.
        /// </summary>
        private static IEnumerable<object> CriarInformacoesTransacoesVale(IEnumerable<ContraVale> vales, TipoFormaPagamento tipoFormaPagamento)
        {
            var informacoesTransacoes = new List<object>();
            foreach (var vale in vales)
            {
                dynamic dados = new System.Dynamic.ExpandoObject();

                dados.Codigo = (int)tipoFormaPagamento;
                dados.Descricao = ((Enum)tipoFormaPagamento).GetDescriptionEnum();
                dados.Valor = vale.Valor;
                dados.ValorPago = vale.Valor;

                informacoesTransacoes.Add(dados);
            }
            return informacoesTransacoes;
        }
    }
}
