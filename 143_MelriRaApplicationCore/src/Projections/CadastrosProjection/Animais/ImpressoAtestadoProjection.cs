/*
 * Converts Impresso records to ImpressoAtestadoDto and back, one at a time or as sequences.
 * ProjectedAsDto copies dates and AtestadoTransito unchanged and passes the text fields through
 * string helpers. A null source yields an ImpressoAtestadoDtoNull rather than null. Morfar goes
 * the other way through ImpressoAtestadoFactory's fluent setters and returns null for an
 * ImpressoAtestadoDtoNull, so a null entity projected to a DTO and morphed back comes out as null
 * again. The two collection methods apply these per element and return an empty sequence for null
 * or empty input.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class ImpressoAtestadoProjection
    {
        /// <summary>
        /// The result is never null, because the null-object subtype stands in for a missing entity
        /// and callers can read its properties without a null check. VeterinarioReferencia goes
        /// through ToStringOrEmpty, while every other text field uses ToStringEmptyWhenNull.
        /// </summary>
        public static ImpressoAtestadoDto ProjectedAsDto(this Impresso impresso)
        {
            if (impresso.IsNull()) return new ImpressoAtestadoDtoNull();

            if (!impresso.IsNull())
                return new ImpressoAtestadoDto
                {
                    DataInclusao = impresso.DataInclusao,
                    AtestadoTransito = impresso.AtestadoTransito,
                    VeterinarioReferencia = impresso.VeterinarioReferencia.ToStringOrEmpty(),
                    LaboratorioAntirabica = impresso.LaboratorioAntirabica.ToStringEmptyWhenNull(),
                    NomeComercialAntirabica = impresso.NomeComercialAntirabica.ToStringEmptyWhenNull(),
                    LoteAntirabica = impresso.LoteAntirabica.ToStringEmptyWhenNull(),
                    DataAplicacaoAntirabica = impresso.DataAplicacaoAntirabica,
                    DataValidadeAntirabica = impresso.DataValidadeAntirabica,
                    LaboratorioInternoAntiparasitario = impresso.LaboratorioInternoAntiparasitario.ToStringEmptyWhenNull(),
                    NomeComercialInternoAntiparasitario = impresso.NomeComercialInternoAntiparasitario.ToStringEmptyWhenNull(),
                    PrincipioAtivoInternoAntiparasitario = impresso.PrincipioAtivoInternoAntiparasitario.ToStringEmptyWhenNull(),
                    DataAplicacaoInternoAntiparasitario = impresso.DataAplicacaoInternoAntiparasitario,
                    LaboratorioExternoAntiparasitario = impresso.LaboratorioExternoAntiparasitario.ToStringEmptyWhenNull(),
                    NomeComercialExternoAntiparasitario = impresso.NomeComercialExternoAntiparasitario.ToStringEmptyWhenNull(),
                    PrincipioAtivoExternoAntiparasitario = impresso.PrincipioAtivoExternoAntiparasitario.ToStringEmptyWhenNull(),
                    DataAplicacaoExternoAntiparasitario = impresso.DataAplicacaoExternoAntiparasitario,
                    InformacoesAdicionais = impresso.InformacoesAdicionais.ToStringEmptyWhenNull(),
                    AtestoAnimalVacinado = impresso.AtestoAnimalVacinado.ToStringEmptyWhenNull(),
                    Revacinar = impresso.Revacinar.ToStringEmptyWhenNull(),
                    TituloImpressoGenerico = impresso.TituloImpressoGenerico.ToStringEmptyWhenNull(),
                    ConteudoImpressoGenerico = impresso.ConteudoImpressoGenerico.ToStringEmptyWhenNull()
                };

            return new ImpressoAtestadoDtoNull();
        }

        /// <summary>
        /// Each DTO field goes to its matching factory setter and Criar builds the entity. The
        /// DTO's runtime type, not its contents, decides the null case, so a plain
        /// ImpressoAtestadoDto whose fields are all empty is still passed through the factory.
        /// </summary>
        public static Impresso Morfar(this ImpressoAtestadoDto dto)
        {
            if (!dto.Is<ImpressoAtestadoDtoNull>())
            {
                return FluentFactory<ImpressoAtestadoFactory>.Init()
                    .SetarDataInclusao(dto.DataInclusao)
                    .SetarAtestadoTransito(dto.AtestadoTransito)
                    .SetarVeterinarioReferencia(dto.VeterinarioReferencia)
                    .SetarLaboratorioAntirabica(dto.LaboratorioAntirabica)
                    .SetarNomeComercialAntirabica(dto.NomeComercialAntirabica)
                    .SetarLoteAntirabica(dto.LoteAntirabica)
                    .SetarDataAplicacaoAntirabica(dto.DataAplicacaoAntirabica)
                    .SetarDataValidadeAntirabica(dto.DataValidadeAntirabica)
                    .SetarLaboratorioInternoAntiparasitario(dto.LaboratorioInternoAntiparasitario)
                    .SetarNomeComercialInternoAntiparasitario(dto.NomeComercialInternoAntiparasitario)
                    .SetarPrincipioAtivoInternoAntiparasitario(dto.PrincipioAtivoInternoAntiparasitario)
                    .SetarDataAplicacaoInternoAntiparasitario(dto.DataAplicacaoInternoAntiparasitario)
                    .SetarLaboratorioExternoAntiparasitario(dto.LaboratorioExternoAntiparasitario)
                    .SetarNomeComercialExternoAntiparasitario(dto.NomeComercialExternoAntiparasitario)
                    .SetarPrincipioAtivoExternoAntiparasitario(dto.PrincipioAtivoExternoAntiparasitario)
                    .SetarDataAplicacaoExternoAntiparasitario(dto.DataAplicacaoExternoAntiparasitario)
                    .SetarInformacoesAdicionais(dto.InformacoesAdicionais)
                    .SetarAtestoAnimalVacinado(dto.AtestoAnimalVacinado)
                    .SetarRevacinar(dto.Revacinar)
                    .SetarTituloImpressoGenerico(dto.TituloImpressoGenerico)
                    .SetarConteudoImpressoGenerico(dto.ConteudoImpressoGenerico)
                    .Criar();
            }
            // Reached only for an ImpressoAtestadoDtoNull, which maps the null object back to a
            // null reference.
            return null;
        }
        public static IEnumerable<Impresso> MorfarCollection(this IEnumerable<ImpressoAtestadoDto> impressosAtestadosDto)
        {
            // The emptiness check enumerates the input once, and the returned Select is lazy. The
            // source is therefore read again, and Morfar rerun, every time the result is
            // enumerated. A DtoNull element becomes a null entry in the output.
            if (impressosAtestadosDto.ToListEmptyWhenNull().Any())
            {
                return impressosAtestadosDto.Select(Morfar);
            }
            return Enumerable.Empty<Impresso>();
        }
        public static IEnumerable<ImpressoAtestadoDto> ProjectedAsCollectionDto(this IEnumerable<Impresso> impressos)
        {
            // Unlike MorfarCollection, this method copies the input to a list first and
            // materializes the projected DTOs with ToList. The result is computed once, so later
            // changes to the source don't show through. Null entities in the source become
            // ImpressoAtestadoDtoNull entries, not nulls.
            var impressosEmLista = impressos.ToListEmptyWhenNull();
            if (impressosEmLista.Any())
            {
                IEnumerable<ImpressoAtestadoDto> impressosDto = impressosEmLista.Select(p => p.ProjectedAsDto()).ToList();
                return impressosDto;
            }
            // Null or empty input gives an empty sequence, never null.
            return Enumerable.Empty<ImpressoAtestadoDto>();
        }
    }
}
