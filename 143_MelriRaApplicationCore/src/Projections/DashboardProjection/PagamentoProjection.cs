/*
 * Projects one payment installment into the outgoing record. The parent movement's id comes from
 * the caller as a string. All dates use the yyyy-MM-dd format, and settlement and reversal dates
 * left at DateTime.MinValue are sent as null. Plan, cost center, payment kind and company are read
 * from the installment's own properties, not from lookup lists.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class PagamentoProjection
    {
        public static PagamentoDigiWeb Morfar(this ParcelaPagamento pagamento, string movimentacaoId)
        {
            // Value and settled value are truncated to two decimals, while Desconto and Acrescimo
            // are passed unchanged. An emission date on DateTime.MinValue's day falls back to the
            // inclusion date. Only the day is compared for emission, but the full value is
            // compared for settlement and reversal. So a value on that minimum day with a time of
            // day counts as unset for emission but as set for settlement and reversal. The due
            // date is always formatted. Situacao is sent as its description text, and the payment
            // kind as its numeric Codigo in string form.
            return PagamentoDigiWeb.Criar()
                                    .ComDocumento(pagamento.Documento.CopiarTexto(50))
                                    .ComDescricao(pagamento.Descricao.CopiarTexto(150))
                                    .ComOrdem(pagamento.Ordem)
                                    .ComValor(pagamento.Valor.TruncarValor(2))
                                    .ComValorQuitacao(pagamento.ValorQuitacao.TruncarValor(2))
                                    .ComDataEmissao(pagamento.DataEmissao.Date != DateTime.MinValue.Date ? pagamento.DataEmissao.ToString("yyyy-MM-dd") : pagamento.DataInclusao.ToString("yyyy-MM-dd"))
                                    .ComDataVencimento(pagamento.Vencimento.ToString("yyyy-MM-dd"))
                                    .ComDataQuitacao(pagamento.DataQuitacao != DateTime.MinValue ? pagamento.DataQuitacao.ToString("yyyy-MM-dd") : null)
                                    .ComDataEstorno(pagamento.DataEstorno != DateTime.MinValue ? pagamento.DataEstorno.ToString("yyyy-MM-dd") : null)
                                    .ComDesconto(pagamento.Desconto)
                                    .ComAcrescimo(pagamento.Acrescimo)
                                    .ComSituacao(pagamento.Situacao.Descricao)
                                    .ComContaId(pagamento.ContaReferencia.ToStringEmptyWhenDefault())
                                    .ComPlanoContaId(pagamento.PlanoConta.Id.ToStringEmptyWhenDefault())
                                    .ComCentroCustoId(pagamento.CentroCusto.Id.ToStringEmptyWhenDefault())
                                    .ComPessoaId(pagamento.PessoaReferencia.ToStringEmptyWhenDefault())
                                    .ComEspecieId(pagamento.EspeciePagamento.Codigo.ToString())
                                    .ComMovimentacaoId(movimentacaoId)
                                    .ComAtivo(pagamento.Ativo)
                                    .ComExternalCode(pagamento.Id.ToStringEmptyWhenDefault())
                                    .ComEmpresaId(pagamento.Empresa.DigiWebExternalCode);
        }
    }
}
