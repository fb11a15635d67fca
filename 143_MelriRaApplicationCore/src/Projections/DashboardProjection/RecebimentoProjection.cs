/*
 * Projects a ParcelaRecebimento into a RecebimentoDigiWeb payload in one fluent expression. The
 * movimentacaoId is passed in by the caller, and the company comes from the parcel's own Empresa.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
using System;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class RecebimentoProjection
    {
        public static RecebimentoDigiWeb Morfar(this ParcelaRecebimento recebimento, string movimentacaoId) => RecebimentoDigiWeb.Criar()
            .ComJuros(recebimento.Juro?.Percentual ?? 0)
            .ComMulta(recebimento.Multa?.Percentual ?? 0)
            .ComExternalCode(recebimento.Id.ToStringEmptyWhenDefault())
            .ComAtivo(recebimento.Ativo)
            .ComEmpresaId(recebimento.Empresa.DigiWebExternalCode)
            .ComDocumento(recebimento.Documento.CopiarTexto(50))            
            .ComDescricao(recebimento.Descricao.CopiarTexto(150))
            .ComOrdem(recebimento.Ordem)
            .ComValor(recebimento.Valor.TruncarValor(2))
            .ComValorQuitacao(recebimento.ValorQuitacao.TruncarValor(2))
            .ComDataEmissao(recebimento.DataEmissao.Date != DateTime.MinValue.Date ? recebimento.DataEmissao.ToString("yyyy-MM-dd") : recebimento.DataInclusao.ToString("yyyy-MM-dd"))
            .ComDataVencimento(recebimento.Vencimento.ToString("yyyy-MM-dd"))
            .ComDataQuitacao(recebimento.DataQuitacao != DateTime.MinValue ? recebimento.DataQuitacao.ToString("yyyy-MM-dd") : null)
            .ComDataEstorno(recebimento.DataEstorno != DateTime.MinValue ? recebimento.DataEstorno.ToString("yyyy-MM-dd") : null)            
            .ComDesconto(recebimento.Desconto)
            .ComAcrescimo(recebimento.Acrescimo)
            .ComSituacao(recebimento.Situacao.Descricao)
            .ComContaId(recebimento.ContaReferencia.ToStringEmptyWhenDefault())
            .ComPlanoContaId(recebimento.PlanoConta.Id.ToStringEmptyWhenDefault())
            .ComCentroCustoId(recebimento.CentroCusto.Id.ToStringEmptyWhenDefault())
            .ComPessoaId(recebimento.PessoaReferencia.ToStringEmptyWhenDefault())
            .ComEspecieId(recebimento.EspeciePagamento.Codigo.ToString())
            .ComJuroSimples(recebimento.Juro is JuroSimples)
            .ComDiasCarencia(recebimento.Juro?.DiasCarencia ?? 0)
            .ComTaxaCartao(recebimento.To<IParcelaRecebimentoTaxa>()?.ValorTaxa ?? 0)
            .ComMovimentacaoId(movimentacaoId);
    }
}
