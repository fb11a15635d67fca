/*
 * Maps a whole PIS/COFINS taxation record between TributacaoPISCOFINS and TributacaoPisCofinsDto.
 * The record holds four nested PIS/COFINS settings: PISEntrada, COFINSEntrada, PISSaida and
 * COFINSSaida. Each nested setting is projected through the IPISCOFINS extension in
 * PISCOFINSProjection, so a missing one appears in the DTO as a PISCOFINSDtoNull. Morfar rebuilds
 * the record through TributacaoPISCOFINSFactory from the identity fields, the description and the
 * four nested DTOs, passing fewer fields for the two Entrada settings than for the two Saida
 * settings. A null record becomes a TributacaoPisCofinsDtoNull on the way out, and that
 * null-object type becomes null on the way back.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS
{
    public static class TributacaoPISCOFINSProjection
    {
        /// <summary>
        /// Only the description, the observation and the four nested DTOs are set in the
        /// initializer. The DTO is then passed, together with the entity, to another ProjectedAsDto
        /// extension, and that call's result is cast back to TributacaoPisCofinsDto.
        /// </summary>
        public static TributacaoPisCofinsDto ProjectedAsDto(this TributacaoPISCOFINS tributacaoPISCOFINS)
        {
            if (tributacaoPISCOFINS.IsNull())
                return new TributacaoPisCofinsDtoNull();

            return (TributacaoPisCofinsDto)new TributacaoPisCofinsDto
            {
                // A null description or observation becomes an empty string.
                Descricao = tributacaoPISCOFINS.Descricao.ToStringEmptyWhenNull(),
                ObservacaoInteresseFisco = tributacaoPISCOFINS.ObservacaoInteresseFisco.ToStringEmptyWhenNull(),

                PISEntrada = tributacaoPISCOFINS.PISEntrada.ProjectedAsDto(),
                COFINSEntrada = tributacaoPISCOFINS.COFINSEntrada.ProjectedAsDto(),

                PISSaida = tributacaoPISCOFINS.PISSaida.ProjectedAsDto(),
                COFINSSaida = tributacaoPISCOFINS.COFINSSaida.ProjectedAsDto(),
            }.ProjectedAsDto(tributacaoPISCOFINS);
        }

        public static IEnumerable<TributacaoPisCofinsDto> ProjectedAsCollectionDto(this IEnumerable<TributacaoPISCOFINS> tributacoesPisCofins)
        {
            // A null input sequence is treated as empty, so callers get an empty result instead of
            // an exception from Any.
            var tributacoes = tributacoesPisCofins.ToListEmptyWhenNull();
            // Select is deferred: ProjectedAsDto runs for each element only when the caller
            // enumerates the result, and again on every later enumeration.
            if (tributacoes.Any())
                return tributacoes.Select(ProjectedAsDto);

            // Empty or null input returns an empty list with no null-object elements in it. A
            // List<TributacaoPisCofinsDtoNull> fits the return type because IEnumerable<T> is
            // covariant.
            return new List<TributacaoPisCofinsDtoNull>();
        }

        /// <summary>
        /// Every DTO other than the null object needs PISEntrada, COFINSEntrada, PISSaida and
        /// COFINSSaida to be non-null, along with each one's CstPISCOFINS. Both Saida DTOs also
        /// need NaturezaReceita, because all of these members are read directly. A nested
        /// PISCOFINSDtoNull is read here like any other nested DTO.
        /// </summary>
        public static TributacaoPISCOFINS Morfar(this TributacaoPisCofinsDto tributacaoPisCofinsDto)
        {
            // Only the null-object type skips the factory and falls through to return null.
            if (!tributacaoPisCofinsDto.Is<TributacaoPisCofinsDtoNull>())
            {
                // Identity fields come first, then the description and observation, then each
                // nested setting in turn. Every nested setting passes its CST code, percentage,
                // base-calculation percentage, unit value, and ICMS and freight abatement flags.
                // Only PISSaida and COFINSSaida also pass the NaturezaReceita code, the
                // abate-from-total-liquid flag and the retention type. No nested Valor or
                // ValorBaseCalculo is passed to the factory.
                return FluentFactory<TributacaoPISCOFINSFactory>.Init()
                                                                  .SetarId(tributacaoPisCofinsDto.Id)
                                                                  .SetarAtivo(tributacaoPisCofinsDto.Ativo).SetarVersao(tributacaoPisCofinsDto.Versao)
                                                                  .SetarDescricao(tributacaoPisCofinsDto.Descricao)
                                                                  .SetarObservacaoInteresseFisco(tributacaoPisCofinsDto.ObservacaoInteresseFisco)

                                                                  .SetarCodigoCSTPISEntrada(tributacaoPisCofinsDto.PISEntrada.CstPISCOFINS.Codigo)
                                                                  .SetarPercentualPISEntrada(tributacaoPisCofinsDto.PISEntrada.Percentual)
                                                                  .SetarPercentualBaseCalculoPISEntrada(tributacaoPisCofinsDto.PISEntrada.PercentualBaseCalculo)
                                                                  .SetarValorUnidadePISEntrada(tributacaoPisCofinsDto.PISEntrada.ValorUnidade)
                                                                  .SetarAbaterIcmsBaseCalculoPisCofinsPISEntrada(tributacaoPisCofinsDto.PISEntrada.AbaterIcmsBaseCalculoPisCofins)
                                                                  .SetarAbaterFreteBaseCalculoPisCofinsPISEntrada(tributacaoPisCofinsDto.PISEntrada.AbaterFreteBaseCalculoPisCofins)

                                                                  .SetarCodigoCSTCOFINSEntrada(tributacaoPisCofinsDto.COFINSEntrada.CstPISCOFINS.Codigo)
                                                                  .SetarPercentualCOFINSEntrada(tributacaoPisCofinsDto.COFINSEntrada.Percentual)
                                                                  .SetarPercentualBaseCalculoCOFINSEntrada(tributacaoPisCofinsDto.COFINSEntrada.PercentualBaseCalculo)
                                                                  .SetarValorUnidadeCOFINSEntrada(tributacaoPisCofinsDto.COFINSEntrada.ValorUnidade)
                                                                  .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSEntrada(tributacaoPisCofinsDto.COFINSEntrada.AbaterIcmsBaseCalculoPisCofins)
                                                                  .SetarAbaterFreteBaseCalculoPisCofinsCOFINSEntrada(tributacaoPisCofinsDto.COFINSEntrada.AbaterFreteBaseCalculoPisCofins)

                                                                  .SetarCodigoCSTPISSaida(tributacaoPisCofinsDto.PISSaida.CstPISCOFINS.Codigo)
                                                                  .SetarPercentualPISSaida(tributacaoPisCofinsDto.PISSaida.Percentual)
                                                                  .SetarPercentualBaseCalculoPISSaida(tributacaoPisCofinsDto.PISSaida.PercentualBaseCalculo)
                                                                  .SetarValorUnidadePISSaida(tributacaoPisCofinsDto.PISSaida.ValorUnidade)
                                                                  .SetarCodigoNaturezaReceitaPISSaida(tributacaoPisCofinsDto.PISSaida.NaturezaReceita.Codigo)
                                                                  .SetarAbaterValorDoTotalLiquidoPISSaida(tributacaoPisCofinsDto.PISSaida.AbaterValorPisCofinsDoTotalLiquido)
                                                                  .SetarAbaterIcmsBaseCalculoPisCofinsPISSaida(tributacaoPisCofinsDto.PISSaida.AbaterIcmsBaseCalculoPisCofins)
                                                                  .SetarAbaterFreteBaseCalculoPisCofinsPISSaida(tributacaoPisCofinsDto.PISSaida.AbaterFreteBaseCalculoPisCofins)
                                                                  .SetarTipoRetencaoPisCofinsPISSaida(tributacaoPisCofinsDto.PISSaida.TipoRetencaoPisCofins)

                                                                  .SetarCodigoCSTCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.CstPISCOFINS.Codigo)
                                                                  .SetarPercentualCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.Percentual)
                                                                  .SetarPercentualBaseCalculoCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.PercentualBaseCalculo)
                                                                  .SetarValorUnidadeCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.ValorUnidade)
                                                                  .SetarCodigoNaturezaReceitaCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.NaturezaReceita.Codigo)
                                                                  .SetarAbaterValorDoTotalLiquidoCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.AbaterValorPisCofinsDoTotalLiquido)
                                                                  .SetarAbaterIcmsBaseCalculoPisCofinsCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.AbaterIcmsBaseCalculoPisCofins)
                                                                  .SetarAbaterFreteBaseCalculoPisCofinsCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.AbaterFreteBaseCalculoPisCofins)
                                                                  .SetarTipoRetencaoPisCofinsCOFINSSaida(tributacaoPisCofinsDto.COFINSSaida.TipoRetencaoPisCofins)

                                                                  .Criar();
            }

            // Reached only for a TributacaoPisCofinsDtoNull, which is the value ProjectedAsDto
            // returns for a null entity.
            return null;
        }
    }
}
