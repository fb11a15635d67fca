using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
	/// <summary>
	/// Classe de projção de entidade Lote
	/// </summary>
	public static class LoteProjection
	{		
		/// <summary>
		/// Método de estensão de projeção de Entidade para DTO
		/// </summary>
		/// <param name="lote">Entidade a ser projetada</param>
		/// <param name="podeAdicionarEstoqueInicial">indica se este estoque pode receber adição de estoque inicial</param>
		public static LoteDto ProjectedAsDto(this IItemEstoqueLote lote, bool podeAdicionarEstoqueInicial)
		{
			// A null lot yields a LoteDtoNull placeholder instead of null, so callers can always
			// read the result.
			if (HelperObject.IsNull(lote))
				return new LoteDtoNull();

			var loteDto = new LoteDto
			{
				Numero = lote.Numero.ToStringEmptyWhenNull(),
				DataFabricacao = lote.DataFabricacao,
				DataValidade = lote.DataValidade,
				Bloqueado = lote.Bloqueado,
				MotivosBloqueioDesbloqueio = lote.MotivosBloqueioDesbloqueio.ProjectedAsCollectionDto()
			};

			lote.ToDo<ItemEstoqueLote>(x =>
			{
				loteDto.Estoque = new EstoqueDto
				{
					Id = x.Id.ToStringEmptyWhenDefault(),
					Quantidade = x.Quantidade,
					QuantidadeReservada = x.QuantidadeReservada,
					QuantidadeSaldo = x.QuantidadeSaldo,
					PodeAdicionarEstoqueInicial = podeAdicionarEstoqueInicial
				};
			});

			// The graded branch ignores the podeAdicionarEstoqueInicial argument for the lot
			// itself: opening stock is allowed only while the lot has no quantities yet, though
			// each grade still receives the argument.
			lote.ToDo<ItemEstoqueLoteGrade>(x =>
			{
				loteDto.Estoque = new EstoqueGradeDto
				{
					Id = x.Id.ToStringEmptyWhenDefault(),					
					Quantidade = x.Quantidade,
					QuantidadeReservada = x.QuantidadeReservada,
					QuantidadeSaldo = x.QuantidadeSaldo,
					Grades = x.Lista.OfType<IItemEstoqueGrade>().ProjectedAsCollectionDto(podeAdicionarEstoqueInicial),
					PodeAdicionarEstoqueInicial = !x.Quantidades.Any()
				};
			});

			// Serial lots carry both the serial numbers and the serial stock items, so both lists
			// are projected here.
			lote.ToDo<ItemEstoqueLoteSerial>(x =>
			{
				loteDto.Estoque = new EstoqueSerialDto
				{
					Id = x.Id.ToStringEmptyWhenDefault(),					
					Quantidade = x.Quantidade,
					QuantidadeReservada = x.QuantidadeReservada,
					QuantidadeSaldo = x.QuantidadeSaldo,
					Seriais = x.Seriais.ProjectedAsCollectionDto(),
					PodeAdicionarEstoqueInicial = podeAdicionarEstoqueInicial,
					Itens = x.Lista.OfType<ItemEstoqueSerial>().ProjectedAsCollectionDto()
				};
			});

			return loteDto;
		}

		/// <summary>
		/// Método de estensão de projeção uma coleção de Entidades para uma coleção de DTOs
		/// </summary>
		/// <param name="lotes">Coleção a ser projetada</param>
		/// <param name="podeAdicionarEstoqueInicial">indica se este estoque pode receber adição de estoque inicial</param>
		public static IEnumerable<LoteDto> ProjectedAsCollectionDto(this IEnumerable<IItemEstoqueLote> lotes, bool podeAdicionarEstoqueInicial)
		{
			// The list is materialised once so a null input becomes empty and the source is
			// enumerated only once.
			var lista = lotes.ToListEmptyWhenNull();
			if (lista.Any())
			{
				var collectionDto = lista.Select(x => x.ProjectedAsDto(podeAdicionarEstoqueInicial)).ToList();
				return collectionDto;
			}
			return Enumerable.Empty<LoteDto>();
		}

		/// <summary>
		/// Método de estensão de projeção de Entidade para DTO
		/// </summary>
		/// <param name="historicoLote">Entidade a ser projetada</param>
		public static HistoricoLoteDto ProjectedAsDto(this HistoricoLote historicoLote)
		{
			if (HelperObject.IsNull(historicoLote))
				return new HistoricoLoteDtoNull();

			return new HistoricoLoteDto
			{
				Data = historicoLote.Data,
				Motivo = historicoLote.Motivo.ToStringEmptyWhenNull(),
				Bloqueado = historicoLote.Bloqueado,
			};
		}

		/// <summary>
		/// Método de estensão de projeção uma coleção de Entidades para uma coleção de DTOs
		/// </summary>
		/// <param name="motivosBloqueioDesbloqueio">Coleção a ser projetada</param>
		public static IEnumerable<HistoricoLoteDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoLote> motivosBloqueioDesbloqueio)
		{
			// Null or empty history gives an empty sequence; the projected list is built eagerly.
			if (motivosBloqueioDesbloqueio.ToListEmptyWhenNull().Any())
			{
				var collectionDto = motivosBloqueioDesbloqueio.Select(x => x.ProjectedAsDto()).ToList();
				return collectionDto;
			}
			return Enumerable.Empty<HistoricoLoteDto>();
		}

		/// <summary>
		/// Método responsável por transformar de Dto para Entidade
		/// </summary>
		/// <param name="loteDto"></param>
		public static IItemEstoqueLote Morfar(this LoteDto loteDto)
		{
			// A LoteDtoNull placeholder maps back to null rather than to an empty lot, reversing
			// the placeholder produced in ProjectedAsDto.
			if (!HelperObject.Is<LoteDtoNull>(loteDto))
			{				
				// The stock subtype decides the factory inputs: To<> yields null for a different
				// subtype, so serials and grades are passed as null unless the DTO is of that
				// kind, and UsaSerial is true only for EstoqueSerialDto.
				var lote = FluentFactory<ItemEstoqueLoteFactory>
								.Init()
								.SetarId(loteDto.Estoque.Id)
								.SetarSeriais(loteDto.Estoque.To<EstoqueSerialDto>()?.Seriais.MorfarCollection())
								.SetarQuantidade(loteDto.Estoque.Quantidade)
								.SetarUsaSerial(loteDto.Estoque.Is<EstoqueSerialDto>())
								.SetarNumero(loteDto.Numero)
								.SetarDataFabricacao(loteDto.DataFabricacao)
								.SetarDataValidade(loteDto.DataValidade)
							.AdicionarGrade(loteDto.Estoque.To<EstoqueGradeDto>()?.Grades.MorfarCollection().ToArray())
							.AdicionarMotivosBloqueioDesbloqueio(loteDto.MotivosBloqueioDesbloqueio.MorfarCollection())
							.Criar();

				return lote;
			}
			return null;
		}	
		/// <summary>
		/// Método responsável por transformar de Dto para Entidade a coleção
		/// </summary>
		/// <param name="lotesDto"></param>
		public static IEnumerable<IItemEstoqueLote> MorfarCollection(this IEnumerable<LoteDto> lotesDto)
		{
			// The projection is lazy here, so each enumeration of the result builds new entities
			// from the DTOs.
			if (lotesDto.ToListEmptyWhenNull().Any())
				return lotesDto.Select(Morfar);
			return Enumerable.Empty<IItemEstoqueLote>();
		}
		
		/// <summary>
		/// Método responsável por transformar de Dto para Entidade
		/// </summary>
		/// <param name="historicoLoteDto"></param>
		public static HistoricoLote Morfar(this HistoricoLoteDto historicoLoteDto)
		{
			// A HistoricoLoteDtoNull placeholder maps back to null, mirroring the projection to
			// DTO.
			if (!HelperObject.Is<HistoricoLoteDtoNull>(historicoLoteDto))
			{
				var historicoLote = FluentFactory<HistoricoLoteFactory>
								.Init()
								.SetarData(historicoLoteDto.Data)
								.SetarMotivo(historicoLoteDto.Motivo)
								.SetarBloqueado(historicoLoteDto.Bloqueado)
								.Criar();

				return historicoLote;
			}
			return null;
		}

		/// <summary>
		/// Método responsável por transformar de Dto para Entidade a coleção
		/// </summary>
		/// <param name="motivosBloqueioDesbloqueio"></param>
		public static IEnumerable<HistoricoLote> MorfarCollection(this IEnumerable<HistoricoLoteDto> motivosBloqueioDesbloqueio)
		{
			// As with lots, the result is lazy and null history entries come back as null
			// entities.
			if (motivosBloqueioDesbloqueio.ToListEmptyWhenNull().Any())
				return motivosBloqueioDesbloqueio.Select(Morfar);
			return Enumerable.Empty<HistoricoLote>();
		}
	}


}
