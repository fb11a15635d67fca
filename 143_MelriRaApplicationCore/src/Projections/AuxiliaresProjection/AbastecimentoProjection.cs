/*
 * Maps abastecimento records between domain objects and DTOs in both directions, as extension
 * methods. Each collection method turns its input into a list and checks it with Any. When the
 * list has no items it returns a typed empty sequence. Otherwise it returns a deferred Select over
 * the single-item method, so item mapping runs only when the caller enumerates, and again on every
 * enumeration. IAbastecimento maps to AbastecimentoDto and back through Morfar, while
 * RegistroAbastecimento maps one way to the report DTO aliased as AbastecimentoRelatorioDto.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using AbastecimentoRelatorioDto = MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.AbastecimentoDto;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class AbastecimentoProjection
    {
        /// <summary>
        /// The overload is chosen by element type: IAbastecimento items become AbastecimentoDto,
        /// while the overload further down takes RegistroAbastecimento items and yields report
        /// DTOs.
        /// </summary>
        public static IEnumerable<AbastecimentoDto> ProjectedAsCollectionDto(this IEnumerable<IAbastecimento> abastecimentos)
        {
            List<IAbastecimento> abastecimentosEmpty = abastecimentos.ToListEmptyWhenNull();
            if (abastecimentosEmpty.Any())
                return abastecimentosEmpty.Select(pessoa => pessoa.ProjectedAsDto());
            return Enumerable.Empty<AbastecimentoDto>();
        }

        public static AbastecimentoDto ProjectedAsDto(this IAbastecimento abastecimento)
        {
            // When IsNull reports true, the result is an AbastecimentoDtoNull returned through the
            // AbastecimentoDto type, so callers receive an object rather than null.
            if (abastecimento.IsNull())
                return new AbastecimentoDtoNull();

            // Id, IdBico, IdProduto and DescricaoProduto pass through ToStringEmptyWhenNull; the
            // numeric, date and flag values are copied as they are, with PrecoUnitario landing in
            // Preco and ValorTotal in Total.
            return new AbastecimentoDto
                   {
                       Id = abastecimento.Id.ToStringEmptyWhenNull(),
                       IdBico = abastecimento.IdBico.ToStringEmptyWhenNull(),
                       IdProduto = abastecimento.IdProduto.ToStringEmptyWhenNull(),
                       EncerranteInicial = abastecimento.EncerranteInicial,
                       EncerranteFinal = abastecimento.EncerranteFinal,
                       Litros = abastecimento.Litros,
                       NumeroDoBicoNoSoftware = abastecimento.NumeroDoBicoNoSoftware,
                       Preco = abastecimento.PrecoUnitario,
                       Total = abastecimento.ValorTotal,
                       DescricaoProduto = abastecimento.DescricaoProduto.ToStringEmptyWhenNull(),
                       DataHora = abastecimento.DataHora,
                       NumeroDaBomba = abastecimento.NumeroDaBomba,
                       NumeroDoTanque = abastecimento.NumeroDoTanque,
                       ImpressoComprovantePista = abastecimento.ImpressoComprovantePista
                   };
        }

        public static IEnumerable<AbastecimentoRelatorioDto> ProjectedAsCollectionDto(this IEnumerable<RegistroAbastecimento> abastecimentos)
        {
            List<RegistroAbastecimento> abastecimentosEmpty = abastecimentos.ToListEmptyWhenNull();
            if (abastecimentosEmpty.Any())
                return abastecimentosEmpty.Select(abastecimento => abastecimento.ProjectedAsDto());
            return Enumerable.Empty<AbastecimentoRelatorioDto>();
        }

        public static AbastecimentoRelatorioDto ProjectedAsDto(this RegistroAbastecimento abastecimento)
        {
            // Unlike the IAbastecimento mapping, the null case here yields a plain report DTO with
            // default property values, not a dedicated null subtype.
            if (abastecimento.IsNull())
                return new AbastecimentoRelatorioDto();

            // Pump values come from the nested Abastecimento and the status text from RegistroC2
            // through RetornarDescricao, so both are read whenever IsNull is false. Usuario is
            // lower-cased and then passed to PrimeiraLetraMaiuscula; the ?. skips that whole chain
            // when NomeUsuario is null, and ?? turns the resulting null into string.Empty.
            return new AbastecimentoRelatorioDto()
            {
                EncerranteInicial = abastecimento.Abastecimento.EncerranteInicial,
                EncerranteFinal = abastecimento.Abastecimento.EncerranteFinal,
                Litros = abastecimento.Abastecimento.Litros,
                NumeroDoBicoNoSoftware = abastecimento.Abastecimento.NumeroDoBicoNoSoftware,
                Preco = abastecimento.Abastecimento.PrecoUnitario,
                Total = abastecimento.Abastecimento.ValorTotal,
                Combustivel = abastecimento.Abastecimento.DescricaoProduto.ToStringEmptyWhenNull(),
                DataHora = abastecimento.Abastecimento.DataHora,
                SituacaoAbastecimento = abastecimento.RegistroC2.StatusDoAbastecimento.RetornarDescricao().ToStringEmptyWhenNull(),
                Usuario = abastecimento.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty
            };
        }

        /// <summary>
        /// Rebuilds the domain entity through an eleven-argument constructor. DescricaoProduto,
        /// DataHora and ImpressoComprovantePista from the DTO are not among the arguments, so a
        /// round trip through ProjectedAsDto and Morfar passes only these eleven values.
        /// </summary>
        public static IAbastecimento Morfar(this AbastecimentoDto abastecimento)
        {
            return new Abastecimento(abastecimento.Id,
                                     abastecimento.IdBico,
                                     abastecimento.IdProduto,
                                     abastecimento.NumeroDoBicoNoSoftware,
                                     abastecimento.Litros,
                                     abastecimento.EncerranteInicial,
                                     abastecimento.EncerranteFinal,
                                     abastecimento.Preco,
                                     abastecimento.Total,
                                     abastecimento.NumeroDaBomba,
                                     abastecimento.NumeroDoTanque);
        }

        public static IEnumerable<IAbastecimento> MorfarCollection(this IEnumerable<AbastecimentoDto> abastecimentos)
        {
            List<AbastecimentoDto> abastecimentosEmpty = abastecimentos.ToListEmptyWhenNull();
            // Morfar is passed as a method group, so each DTO becomes a new Abastecimento only
            // when the returned sequence is enumerated.
            if (abastecimentosEmpty.Any())
                return abastecimentosEmpty.Select(Morfar);
            return Enumerable.Empty<IAbastecimento>();
        }
    }
}
