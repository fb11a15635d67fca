/*
 * Converts a mobile sale payload, MovimentacaoMobileDto, into a PedidoMobile domain order. Morfar
 * sets the header fields, projects each item into one of three item kinds, sends payments through
 * PedidoPagamentoProjection and maps referenced movements through the private collection helpers.
 * Restaurant items are resolved against the itensMesaConta the caller passes in, and payments use
 * the contas and configuracao passed alongside.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.PedidosMobile
{
	public static class RegistroVendaMobileProjection
	{
		public static PedidoMobile Morfar(this MovimentacaoMobileDto dto, IEnumerable<ItemMesaConta> itensMesaConta,
										  IEnumerable<Conta> contas, Configuracao configuracao)
		{
			// The order timestamp comes from DateTime.Now at projection time, not from any time
			// carried in the DTO.
			var pedidoMobile = PedidoMobile.Criar()
			                               .ComDataHora(DateTime.Now)
			                               .ComIdPedido(dto.Id)
			                               .ComClienteNome(dto.PessoaNome)
			                               .ComClienteDocumento(dto.PessoaDocumento)
			                               .ComClienteReferencia(dto.PessoaReferencia)
			                               .ComObservacao(dto.Observacao)
			                               .ComDesconto(dto.Itens.Sum(i => i.DescontoCalculado))
			                               .ComAcrescimo(dto.OutrasDespesas)
			                               .ComItens(dto.Itens.MorfarCollection(dto.VendedorReferencia.TryParseReferencia(), itensMesaConta))
			                               .ComPagamentos(PedidoPagamentoProjection.MorfarCollection(dto.Pagamentos, contas, configuracao));

			// The null-conditional passes null to ComMovimentacoesReferenciadas when the DTO has
			// no referenced movements, whereas an empty list yields an empty sequence.
			return pedidoMobile
						.ComMovimentacoesReferenciadas(dto.MovimentacoesReferenciadas?.MorfarCollection())
						.ComDadosVeiculo(dto.DadosVeiculo.Morfar());
		}

		/// <summary>
		/// ToList materializes the projected items, so they are built once rather than on each
		/// enumeration.
		/// </summary>
		private static IEnumerable<IPedidoItemMobile> MorfarCollection(this IEnumerable<MovimentacaoItemMobileDto> itens,
																	   ObjectId vendedorReferencia,
																	   IEnumerable<ItemMesaConta> itensMesaConta)
		{
			var itensValidos = itens.ToListEmptyWhenNull();

			return itensValidos.Any()
					   ? itensValidos.Select(x => x.Morfar(vendedorReferencia, itensMesaConta)).ToList()
					   : Enumerable.Empty<IPedidoItemMobile>();
		}

		/// <summary>
		/// The item kind is picked by the first id present. IdAbastecimento gives a
		/// PedidoItemPostoMobile, otherwise IdItemMesaConta gives a PedidoItemRestauranteMobile,
		/// otherwise a PedidoItemComercioMobile is built. An item carrying both ids therefore
		/// becomes a posto item.
		/// </summary>
		private static IPedidoItemMobile Morfar(this MovimentacaoItemMobileDto item,
											   ObjectId vendedorReferencia,
											   IEnumerable<ItemMesaConta> itensMesaConta)
		{
			var estoque = item.Estoque.Morfar();

			if (!string.IsNullOrEmpty(item.IdAbastecimento))
			{
				return PedidoItemPostoMobile.Criar()
					.ComAbastecimentoReferencia(item.IdAbastecimento)
					.ComTabelaPrecoReferencia(item.TabelaPrecoReferencia.TryParseReferencia())
					.ComTotal(item.Total);
			}

			if (!string.IsNullOrEmpty(item.IdItemMesaConta))
			{
				// The string id is parsed with TryParseReferencia and compared with each
				// ItemMesaConta Id, and the first match is used.
				var itemMesaConta = itensMesaConta.FirstOrDefault(x => x.Id.Equals(item.IdItemMesaConta.TryParseReferencia()));

				// Besides the matched item, the full itensMesaConta list is attached, and each of
				// the item's Adicionais becomes an adicional entry linked to that item.
				return PedidoItemRestauranteMobile.Criar()
					.ComItem(itemMesaConta)
					.ComTabelaPrecoReferencia(item.TabelaPrecoReferencia.TryParseReferencia())
					.ComItensMesaConta(itensMesaConta)
					.ComAdicionais(itemMesaConta.Adicionais
							.Select(adicional => PedidoItemRestauranteAdicionalMobile.Criar()
							.ComItem(itemMesaConta)
							.ComAdicional(adicional)).ToListEmptyWhenNull());
			}

			// Commerce items carry pricing, stock and reference data from the DTO, with each
			// reference parsed from its string by TryParseReferencia.
			return PedidoItemComercioMobile.Criar()
				.ComEstoque(estoque)
				.ComPrecoUnitario(item.PrecoVenda)
				.ComDescontoDigitado(item.DescontoDigitado)
				.ComDescontoCalculado(item.DescontoCalculado)
				.ComAcrescimo(item.TotalAcrescimo)
				.ComTotal(item.Total)
				.ComVendedorReferencia(vendedorReferencia)
				.ComProdutoServicoEmpresaReferencia(item.ProdutoServicoEmpresaReferencia.TryParseReferencia())
				.ComTabelaPrecoReferencia(item.TabelaPrecoReferencia.TryParseReferencia())
				.ComDepartamentoReferencia(item.DepartamentoReferencia.TryParseReferencia())
				.ComObservacao(item.Observacao.ToStringEmptyWhenNull())
				.ComAcrescimo(0);
		}

		private static IEnumerable<MovimentacaoReferenciada> MorfarCollection(this IEnumerable<MovimentacaoReferenciadaMobileDto> movimentacoesReferenciadas)
		{
			var movimentacoesReferenciadasValida = movimentacoesReferenciadas.ToListEmptyWhenNull();

			return movimentacoesReferenciadasValida.Any()
					   ? movimentacoesReferenciadasValida.Select(x => x.Morfar()).ToList()
					   : Enumerable.Empty<MovimentacaoReferenciada>();
		}

		/// <summary>
		/// Tipo arrives as description text and is mapped back to the TipoMovimentacao enum value
		/// that has that description.
		/// </summary>
		private static MovimentacaoReferenciada Morfar(this MovimentacaoReferenciadaMobileDto movimentacaoReferenciada)
		{
			return FluentFactory<MovimentacaoReferenciadaFactory>.Init()
																 .SetarMovimentacaoReferencia(movimentacaoReferenciada.MovimentacaoReferencia)
																 .SetarTipo(movimentacaoReferenciada.Tipo.RetornarValorPelaDescricao<Infrastructure.Crosscutting.Enum.TipoMovimentacao>())
																 .SetarNumero(movimentacaoReferenciada.Numero)
																 .Criar();
		}
	}
}
