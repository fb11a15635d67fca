/*
 * Resolves a client's default account and default payment species, and each falls back to a
 * default supplied by the caller. The account is read from a repository using the client's
 * reference string, and the species is looked up by its numeric code. Either one is projected to a
 * DTO only when it is found, and the account only when it is also active.
 */
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class ClientePadraoPagamentoDtoHelper
    {
        public static ContaDto ObterContaPadraoCliente(this ClienteDto cliente, IContaRepositoryRead contaRepositoryRead, ContaDto contaPadrao)
        {
            // ClienteProjection writes an empty string when the client's account reference is the
            // default value. Such clients therefore get contaPadrao without any repository call.
            if (cliente.IsNull() || cliente.Is<ClienteDtoNull>() || string.IsNullOrEmpty(cliente.ContaReferencia))
            {
                return contaPadrao;
            }

            var conta = contaRepositoryRead.GetById(cliente.ContaReferencia.TryParseReferencia());
            // An account that is found but inactive is treated like a missing one, so contaPadrao
            // is returned.
            if (conta.IsNotNull() && conta.Ativo)
            {
                return conta.ProjectedAsDto();
            }
            else
            {
                return contaPadrao;
            }
        }


        public static Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDto ObterEspeciePagamentoPadraoCliente(this ClienteDto cliente, Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDto especiePadrao)
        {
            // A code of zero or below means the client has no species set, so the lookup is
            // skipped and especiePadrao is returned.
            if (cliente.IsNull() || cliente.Is<ClienteDtoNull>() || cliente.CodigoEspeciePagamento <= 0)
            {
                return especiePadrao;
            }

            var especiePagamentoValueObjectService = Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos.EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(cliente.CodigoEspeciePagamento);
            if (especiePagamentoValueObjectService.IsNotNull())
            {
                return FinanceirosProjection.EspeciePagamentoProjection.ProjectedAsDto(especiePagamentoValueObjectService);
            }
            else
            {
                return especiePadrao;
            }
        }
    }
}
