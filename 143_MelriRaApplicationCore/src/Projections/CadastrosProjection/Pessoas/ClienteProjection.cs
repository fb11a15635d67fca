/*
 * Maps a Cliente aggregate to a ClienteDto and back. Toward the DTO, it resolves the related price
 * table, payment form, seller and carrier through the client's Obter methods and flattens
 * references to strings. The reverse direction reads only identifiers and stored values, so the
 * names and totals shown in the DTO are not written back. A missing Cliente becomes a
 * ClienteDtoNull, and a ClienteDtoNull becomes null.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class ClienteProjection
    {
        public static ClienteDto ProjectedAsDto(this Cliente cliente)
        {
            if (!cliente.IsNull())
            {
                return new ClienteDto
                {
                    DataUltimaVenda = cliente.DataUltimaVenda,
                    LimiteCredito = cliente.LimiteCredito,
                    GerarCreditoCashback = cliente.GerarCreditoCashback,
                    TabelaPreco = cliente.ObterTabelaPreco().ProjectedAsDto(),
                    VendedorReferencia = cliente.VendedorReferencia.ToStringEmptyWhenDefault(),
                    VendedorNome = cliente.ObterVendedor()?.Nome ?? String.Empty,
                    FormaPagamento = cliente.ObterFormaPagamento().ProjectedAsDto(),
                    TotalCreditoDevolucoes = cliente.TotalCredito,
                    TotalCashback = cliente.TotalCashback,
                    TransportadoraReferencia = cliente.TransportadoraReferencia.ToStringEmptyWhenDefault(),
                    TransportadoraNome = cliente.ObterTransportadora()?.Nome ?? String.Empty,
                    DiasPrimeiroContatoPosVendaCliente = cliente.DiasPrimeiroContatoPosVendaCliente,
                    PercentualRetencaoIr = cliente.PercentualRetencaoIr,
                    ContaReferencia = cliente.ContaReferencia.ToStringEmptyWhenDefault(),
                    CodigoEspeciePagamento = cliente.CodigoEspeciePagamento
                };
            }

            return new ClienteDtoNull();
        }

        public static Cliente Morfar(this ClienteDto clienteDto)
        {
            if (!clienteDto.Is<ClienteDtoNull>())
            {
                return ClienteFactory.Init()

                    .SetarLimiteCredito(clienteDto.LimiteCredito)
                    .SetarGerarCreditoCashback(clienteDto.GerarCreditoCashback)

                    .SetarTabelaPrecoReferencia(clienteDto.TabelaPreco.Id)
                    .SetarDataUltimaVenda(clienteDto.DataUltimaVenda)
                    .SetarFormaPagamentoReferencia(clienteDto.FormaPagamento.Id)
                    .SetarVendedorReferencia(clienteDto.VendedorReferencia)
                    .SetarTransportadoraReferencia(clienteDto.TransportadoraReferencia)

                    .SetarDiasPrimeiroContatoPosVendaCliente(clienteDto.DiasPrimeiroContatoPosVendaCliente)
                    .SetarPercentualRetencaoIr(clienteDto.PercentualRetencaoIr)
                    .SetarContaReferencia(clienteDto.ContaReferencia)
                    .SetarCodigoEspeciePagamento(clienteDto.CodigoEspeciePagamento)

                    .Criar();
            }

            return null;
        }
    }
}
