/*
 * Copies the state of a Parcela into two DTO shapes: a full PagamentoRecebimentoDto with nested
 * DTOs, and a flatter PagamentoRecebimentoGestaoEmpresarialDto that turns related entities into
 * text. Both methods cast the parcela to ParcelaPersistencia to read several fields, so the
 * instance must be that type at runtime or the cast throws InvalidCastException. Nested objects go
 * through other ProjectedAsDto extensions, and the situation is computed by ObterSituacao rather
 * than read from a field.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos
{
    public static class ParcelaProjection
    {
        /// <summary>
        /// Fills the caller's dto in place and overwrites each field it sets. Related entities are
        /// projected by their own ProjectedAsDto overloads.
        /// </summary>
        public static void ProjectedAsDto(this Parcela parcela, PagamentoRecebimentoDto dto)
        {
            dto.Documento = ((ParcelaPersistencia)parcela).Documento.ToStringEmptyWhenNull();
            dto.Descricao = ((ParcelaPersistencia)parcela).Descricao.ToStringEmptyWhenNull();
            dto.Valor = parcela.Valor;
            dto.DataVencimento = ((ParcelaPersistencia)parcela).Vencimento;
            dto.Ordem = ((ParcelaPersistencia)parcela).Ordem;
            dto.EspecieHistoricoPendente = parcela.EspecieHistoricoPendente.ProjectedAsDto();
            dto.EspeciePagamento = parcela.EspeciePagamento.ProjectedAsDto();
            dto.Pessoa = parcela.Pessoa.ProjectedAsDto();
            dto.Empresa = parcela.Empresa.ProjectedAsDto();
            dto.CentroCusto = parcela.CentroCusto.ProjectedAsDto();
            dto.PlanoConta = parcela.PlanoConta.ProjectedAsDto();
            dto.Conta = parcela.Conta.ProjectedAsDto();
            dto.ValorTotal = parcela.ValorTotal;
            // The user name is lowercased before PrimeiraLetraMaiuscula is applied. A null name
            // ends as an empty string through the final ??.
            dto.NomeUsuario = (((ParcelaPersistencia)parcela).NomeUsuario?.ToLower()?.PrimeiraLetraMaiuscula())?.ToStringEmptyWhenNull() ?? string.Empty;
            dto.Situacao = parcela.ObterSituacao().ProjectedAsDto();
            dto.Historicos = parcela.Historicos;
            dto.DataEfetivacao = parcela.DataEfetivacao;
            // Last() throws InvalidOperationException on an empty Historico, so this projection
            // needs at least one history entry. The last entry must also be a
            // HistoricoPersistencia for the cast to succeed.
            dto.DataUltimoHistorico = ((HistoricoPersistencia)((ParcelaPersistencia)parcela).Historico.Last()).Data;
            dto.ValorQuitacao = parcela.ValorQuitacao;
            dto.DataQuitacao = parcela.DataQuitacao;
            dto.Desconto = parcela.Desconto;
            dto.Acrescimo = parcela.Acrescimo;
            dto.DataEstorno = parcela.DataEstorno;
            dto.AVista = parcela.AVista;
            dto.Atrasada = parcela.Atrasada;
            dto.Observacao = ((ParcelaPersistencia)parcela).Observacao.ToStringEmptyWhenNull();
        }

        /// <summary>
        /// Unlike the full overload, this one resolves related entities to display strings, which
        /// suits a flat grid or report row.
        /// </summary>
        public static void ProjectedAsDto(this Parcela parcela, PagamentoRecebimentoGestaoEmpresarialDto dto) 
        {
            dto.Documento = ((ParcelaPersistencia)parcela).Documento.ToStringEmptyWhenNull();
            dto.Ordem = ((ParcelaPersistencia)parcela).Ordem;
            dto.DataEmissao = ((ParcelaPersistencia)parcela).DataEmissao;
            // LastOrDefault is used here, so an empty Historicos does not throw, unlike the Last()
            // call in the other overload.
            dto.UltimoHistoricoToText = parcela.Historicos.LastOrDefault().ToStringEmptyWhenNull();
            dto.Descricao = ((ParcelaPersistencia)parcela).Descricao.ToStringEmptyWhenNull();
            dto.Valor = parcela.Valor;
            dto.ValorTotal = parcela.ValorTotal;
            dto.DataVencimento = ((ParcelaPersistencia)parcela).Vencimento;
            // EspeciePagamento is dereferenced without ?., so it must be set. Pessoa and Conta
            // below are guarded and fall back to an empty string.
            dto.EspeciePagamentoDescricao = parcela.EspeciePagamento.Descricao.ToStringEmptyWhenNull();
            dto.PessoaNome = parcela.Pessoa?.Nome.ToStringEmptyWhenNull() ?? string.Empty;
            // NomeFantasia is taken from the person through To<Juridica>(). When that call yields
            // null, the ?. chain and ?? give an empty string.
            dto.PessoaNomeFantasia = parcela.Pessoa?.To<Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Juridica>()?.NomeFantasia.ToStringEmptyWhenNull() ?? string.Empty;
            dto.PessoaCpfCnpjFormatado = parcela.Pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull() ?? string.Empty;
            dto.ContaDescricao = parcela.Conta?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;
            // Formats as "code - description". For example, code 10 with description "Vendas"
            // gives "10 - Vendas". CentroCusto and PlanoConta are not null-guarded, so both must
            // be present.
            dto.CentroCustoToText = string.Format("{0} - {1}", parcela.CentroCusto.CodigoUnico, parcela.CentroCusto.Descricao);
            dto.PlanoContaToText = string.Format("{0} - {1}", parcela.PlanoConta.CodigoUnico, parcela.PlanoConta.Descricao);
            dto.Situacao = parcela.ObterSituacao().ProjectedAsDto();
            dto.DataQuitacao = parcela.DataQuitacao;
            dto.ValorQuitacao = parcela.ValorQuitacao;
            dto.NomeUsuario = (((ParcelaPersistencia)parcela).NomeUsuario?.ToLower()?.PrimeiraLetraMaiuscula())?.ToStringEmptyWhenNull() ?? string.Empty;
            dto.Observacao = ((ParcelaPersistencia)parcela).Observacao.ToStringEmptyWhenNull();
        }
    }
}
