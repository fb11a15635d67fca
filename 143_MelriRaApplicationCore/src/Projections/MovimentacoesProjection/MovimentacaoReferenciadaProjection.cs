/*
 * Projects referenced movements to DTOs, to report DTOs and back to entities. The movement type is
 * not stored on the entity; ObterTipoMovimentacao derives it from the runtime subtype, and both
 * DTO projections depend on it. The reverse direction hands Tipo and NumeroEcf to
 * MovimentacaoReferenciadaFactory, which builds the entity. A null entity maps to a null-object or
 * default DTO, and a null-object DTO maps back to null.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
	public static class MovimentacaoReferenciadaProjection
	{
		public static MovimentacaoReferenciadaDto ProjectedAsDto(this MovimentacaoReferenciada movimentacaoReferenciada)
		{
			if (movimentacaoReferenciada.IsNull())
			{
				return new MovimentacaoReferenciadaDtoNull();
			}

			return new MovimentacaoReferenciadaDto
			{
				Numero = movimentacaoReferenciada.Numero,
				DataHoraEmissao = movimentacaoReferenciada.DataHoraEmissao,
				MovimentacaoReferencia = movimentacaoReferenciada.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
				NomePessoa = movimentacaoReferenciada.NomePessoa.ToStringEmptyWhenNull(),
				MunicipioPessoa = movimentacaoReferenciada.MunicipioPessoa.ToStringEmptyWhenNull(),
				BairroPessoa = movimentacaoReferenciada.BairroPessoa.ToStringEmptyWhenNull(),
				Tipo = movimentacaoReferenciada.ObterTipoMovimentacao(),
				NumeroEcf = (movimentacaoReferenciada).To<CupomFiscalReferenciado>()?.NumeroEcf ?? 0,
				Total = movimentacaoReferenciada.Total,
			};
		}

		/// <summary>
		/// Tests each known subtype in turn and returns at the first match. Moving a check
		/// therefore changes the result for any object that passes more than one test. An unlisted
		/// subtype falls through to the throw.
		/// </summary>
		public static TipoMovimentacao ObterTipoMovimentacao(this MovimentacaoReferenciada movimentacao)
		{
			if (movimentacao.Is<DocumentoAuxiliarVendaDeliveryReferenciado>())
			{
				return TipoMovimentacao.DocumentoAuxiliarVendaDelivery;
			}

			if (movimentacao.Is<DocumentoAuxiliarVendaReferenciado>())
			{
				return TipoMovimentacao.DocumentoAuxiliarVenda;
			}

			if (movimentacao.Is<DocumentoAuxiliarVendaOrdemServicoReferenciado>())
			{
				return TipoMovimentacao.DocumentoAuxiliarVendaOrdemServico;
			}

			if (movimentacao.Is<PreVendaReferenciada>())
			{
				return TipoMovimentacao.PreVenda;
			}

			if (movimentacao.Is<PedidoCompraReferenciado>())
			{
				return TipoMovimentacao.PedidoCompra;
			}

			if (movimentacao.Is<OrcamentoReferenciado>())
			{
				return TipoMovimentacao.Orcamento;
			}

			if (movimentacao.Is<NotaFiscalEletronicaSaidaReferenciada>())
			{
				return TipoMovimentacao.NotaFiscalEletronicaSaida;
			}

			if (movimentacao.Is<NotaFiscalEletronicaEntradaReferenciada>())
			{
				return TipoMovimentacao.NotaFiscalEletronicaEntrada;
			}

			if (movimentacao.Is<CupomFiscalReferenciado>())
			{
				return TipoMovimentacao.CupomFiscal;
			}

			if (movimentacao.Is<NotaFiscalCompraReferenciada>())
			{
				return TipoMovimentacao.NotaFiscalCompra;
			}

			if (movimentacao.Is<NotaFiscalConsumidorEletronica>())
			{
				return TipoMovimentacao.NotaFiscalConsumidorEletronica;
			}

			if (movimentacao.Is<CupomFiscalEletronicoReferenciado>())
			{
				return TipoMovimentacao.CupomFiscalEletronico;
			}

			if (movimentacao.Is<RegistroVendaReferenciado>())
			{
				return TipoMovimentacao.RegistroVenda;
			}

			if (movimentacao.Is<NotaFiscalManualReferenciado>())
			{
				return TipoMovimentacao.NotaFiscalManual;
			}

			// Any subtype not tested above ends here. The DTO and report projections pass this
			// exception on to their callers.
			throw new NotImplementedException();
		}

		public static IEnumerable<MovimentacaoReferenciadaDto> ProjectedAsCollectionDto(this IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas)
		{
			var movimentacoesReferenciadaColletion = movimentacoesReferenciadas.ToListEmptyWhenNull();

			if (movimentacoesReferenciadaColletion.Any())
			{
				// Because Select is lazy, an unrecognised subtype throws when the result is
				// enumerated, not during this call.
				return movimentacoesReferenciadaColletion.Select(ProjectedAsDto);
			}

			// An empty list typed as the DTO sequence; its MovimentacaoReferenciadaDtoNull element
			// type adds no items.
			IEnumerable<MovimentacaoReferenciadaDto> movimentacaoReferenciadaDtosNullCollection = new List<MovimentacaoReferenciadaDtoNull>();
			return movimentacaoReferenciadaDtosNullCollection;
		}

		/// <summary>
		/// The reverse of ProjectedAsDto. Tipo comes from the DTO rather than from a runtime type,
		/// and NumeroEcf is passed for every type, not only for fiscal coupons.
		/// </summary>
		public static MovimentacaoReferenciada Morfar(this MovimentacaoReferenciadaDto movimentacaoReferenciadaDto)
		{
			if (movimentacaoReferenciadaDto.Is<MovimentacaoReferenciadaDtoNull>())
			{
				return null;
			}

			return FluentFactory<MovimentacaoReferenciadaFactory>.Init()
				.SetarNumero(movimentacaoReferenciadaDto.Numero)
				.SetarDataHoraEmissao(movimentacaoReferenciadaDto.DataHoraEmissao)
				.SetarNomePessoa(movimentacaoReferenciadaDto.NomePessoa)
				.SetarMunicipioPessoa(movimentacaoReferenciadaDto.MunicipioPessoa)
				.SetarBairroPessoa(movimentacaoReferenciadaDto.BairroPessoa)
				.SetarMovimentacaoReferencia(movimentacaoReferenciadaDto.MovimentacaoReferencia)
				.SetarTipo(movimentacaoReferenciadaDto.Tipo)
				.SetarNumeroEcf(movimentacaoReferenciadaDto.NumeroEcf)
				.SetarTotal(movimentacaoReferenciadaDto.Total)
				.Criar();
		}

		public static IEnumerable<MovimentacaoReferenciada> MorfarCollection(this IEnumerable<MovimentacaoReferenciadaDto> movimentacoesReferenciadasDto)
		{
			var movimentacoesReferenciadasDtoCollection = movimentacoesReferenciadasDto.ToListEmptyWhenNull();

			if (!movimentacoesReferenciadasDtoCollection.Any())
			{
				// Empty input gives an empty sequence here, whereas the animal projection's
				// MorfarCollection returns null.
				return Enumerable.Empty<MovimentacaoReferenciada>();
			}

			// A null-object DTO in the input comes out as a null entry in the result.
			return movimentacoesReferenciadasDtoCollection.Select(Morfar);
		}

		public static IEnumerable<MovimentacaoReferenciadaRelatorioDto> ProjectedAsMovimentacaoReferenciadaRelatorioCollectionDto(this IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas)
		{
			var movimentacoesReferenciadaColletion = movimentacoesReferenciadas.ToListEmptyWhenNull();

			if (movimentacoesReferenciadaColletion.Any())
			{
				// Projected lazily, so an unclassifiable subtype throws during enumeration.
				return movimentacoesReferenciadaColletion.Select(ProjectedAsMovimentacaoReferenciadaRelatorioDto);
			}

			IEnumerable<MovimentacaoReferenciadaRelatorioDto> movimentacaoReferenciadaDtosNullCollection = new List<MovimentacaoReferenciadaRelatorioDto>();
			return movimentacaoReferenciadaDtosNullCollection;
		}

		public static MovimentacaoReferenciadaRelatorioDto ProjectedAsMovimentacaoReferenciadaRelatorioDto(this MovimentacaoReferenciada movimentacaoReferenciada)
		{
			if (movimentacaoReferenciada.IsNull())
			{
				// Unlike ProjectedAsDto, a null entity yields a plain default report DTO rather
				// than a null-object subtype.
				return new MovimentacaoReferenciadaRelatorioDto();
			}

			// Leaves out MunicipioPessoa, BairroPessoa and NumeroEcf, which ProjectedAsDto fills.
			return new MovimentacaoReferenciadaRelatorioDto
			{
				Numero = movimentacaoReferenciada.Numero,
				DataHoraEmissao = movimentacaoReferenciada.DataHoraEmissao,
				MovimentacaoReferencia = movimentacaoReferenciada.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
				NomePessoa = movimentacaoReferenciada.NomePessoa.ToStringEmptyWhenNull(),
				Tipo = movimentacaoReferenciada.ObterTipoMovimentacao(),
				Total = movimentacaoReferenciada.Total,
			};
		}
	}
}
