/*
 * Turns a Movimentacao into a CupomFiscalConversao. The shared Projetar extensions fill the
 * movement, auxiliary-document and fiscal-document parts, and SetarCupomFiscal then adds the ECF
 * data. Each payment species is added afterwards as a payment entry under a fixed key. Card and
 * voucher payments also carry dynamic ExpandoObject detail lines, built by the two helper methods
 * at the end.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes;
using TalriBex.FrameworkG5.Projections.Movimentacoes.Base;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace TalriBex.FrameworkG5.Projections.Movimentacoes.TiposMovimentacoes
{
    public static class CupomFiscalProjection
    {
        public static CupomFiscalConversao CriarCupomFiscal(this Movimentacao movimentacao)
        {
            // MovimentacaoDocumentoFiscal, its Ecf and its MovimentacaoDocumentoFiscalEcf must all
            // be set, since each is dereferenced below without a check.
            var movimentacaoDocumentoFiscal = movimentacao.MovimentacaoDocumentoFiscal;
            var ecf = movimentacaoDocumentoFiscal.Ecf;
            var movimentacaoDocumentoFiscalECF = movimentacaoDocumentoFiscal.MovimentacaoDocumentoFiscalEcf;

            var cupomFiscal = new CupomFiscalConversao();
            cupomFiscal.ProjetarMovimentacao(movimentacao);
            cupomFiscal.ProjetarDocumentoAuxiliar(movimentacao);
            cupomFiscal.ProjetarDocumentoFiscal(movimentacao);
            // The cupom date is DataHoraEfetivacao when present, otherwise DataHoraEmissao, so a
            // movement with no DataHoraEfetivacao is dated by its emission time.
            cupomFiscal.SetarCupomFiscal(
                movimentacao.DataHoraEfetivacao ?? movimentacao.DataHoraEmissao,
                ecf.NumeroFabricacao,
                ecf.MfAdicional,
                ecf.Modelo,
                ecf.NumeroSequencial,
                movimentacaoDocumentoFiscalECF.Coo,
                movimentacaoDocumentoFiscalECF.GnfDocumentoVinculado);

            // Payments are added after the cupom fields, in the order
            // MovimentacoesEspeciesPagamento enumerates them; the CupomFiscalConversao is accepted
            // here as a DocumentoFiscalConsumidorConversao.
            SetarPagamentoCupomFiscal(cupomFiscal, movimentacao.MovimentacoesEspeciesPagamento);

            return cupomFiscal;
        }

        private static void SetarPagamentoCupomFiscal(DocumentoFiscalConsumidorConversao documentoFiscalConsumidorConversao,
            IEnumerable<MovimentacaoEspeciePagamento> pagamentos)
        {
            foreach (var pagamento in pagamentos)
            {
                // Matching is on the exact description text, including accents and case. The four
                // known descriptions become unaccented keys, such as Cartão to Cartao. Any other
                // text falls to the default, so a lower-case "cartão" keeps its accent and gets no
                // detail lines.
                switch (pagamento.EspeciePagamento.Descricao)
                {
                    case "Cartão":
                        documentoFiscalConsumidorConversao.AdicionarPagamento(
                            "Cartao", 
                            pagamento.Valor, 
                            CriarInformacoesTransacoesTef(pagamento));
                        break;
                    case "Vale":
                        documentoFiscalConsumidorConversao.AdicionarPagamento(
                            "Vale",
                            pagamento.Valor,
                            CriarInformacoesTransacoesVale(pagamento.ContraVales, pagamento.TipoFormaPagamento));
                        break;
                    case "Cartão POS":
                        documentoFiscalConsumidorConversao.AdicionarPagamento(
                            "CartaoPOS", 
                            pagamento.Valor, 
                            Enumerable.Empty<object>());
                        break;
                    case "Convênio":
                        documentoFiscalConsumidorConversao.AdicionarPagamento(
                            "Convenio", 
                            pagamento.Valor, 
                            Enumerable.Empty<object>());
                        break;
                    default:
                        documentoFiscalConsumidorConversao.AdicionarPagamento(
                            pagamento.EspeciePagamento.Descricao, 
                            pagamento.Valor, 
                            Enumerable.Empty<object>());
                        break;
                }
            }
        }

        /// <summary>
        /// Always yields exactly one line for a card payment: authorisation code 0, an empty Rede,
        /// Debito true only when the form is CartãoLigacaoDebito, and the full payment value.
        /// </summary>
        private static IEnumerable<dynamic> CriarInformacoesTransacoesTef(MovimentacaoEspeciePagamento pagamento)
        {
            var result = new List<dynamic>();
            dynamic linha = new ExpandoObject();
            linha.CodigoAutorizacaoTransacao = 0;
            linha.Rede = string.Empty;
            linha.Debito = pagamento.TipoFormaPagamento == TipoFormaPagamento.CartãoLigacaoDebito;
            linha.Valor = pagamento.Valor;
            result.Add(linha);
            return result;
        }

        /// <summary>
        /// Yields one line per contra-vale, so an empty collection gives no lines, and every line
        /// shares the payment's form code and enum description. For vouchers of 30 and 20, the
        /// lines carry Valor and ValorPago of 30 and 30, then 20 and 20, whatever pagamento.Valor
        /// is.
        /// </summary>
        private static IEnumerable<dynamic> CriarInformacoesTransacoesVale(IEnumerable<TalriBex.ServiceG5.Objects.ContraVales.ContraVale> vales, TipoFormaPagamento tipoFormaPagamento)
        {
            var result = new List<dynamic>();
            foreach (var vale in vales)
            {
                dynamic linha = new ExpandoObject();
                linha.Codigo = (int)tipoFormaPagamento;
                linha.Descricao = HelperExtensions.GetDescriptionEnum(tipoFormaPagamento);
                linha.Valor = vale.Valor;
                linha.ValorPago = vale.Valor;
                result.Add(linha);
            }
            return result;
        }
    }
}
