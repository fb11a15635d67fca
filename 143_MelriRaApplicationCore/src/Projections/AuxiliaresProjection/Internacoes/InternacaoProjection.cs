/*
 * Maps an Internacao aggregate to the full InternacaoDto or to a lighter InternacaoMobileDto, and
 * maps InternacaoDto back to the domain. The DTO side reads animal data through internacao.Animal
 * and hands nested parts to the projections of Pessoa, Box, Pesagens, Ocorrencias, RelatosMedicos,
 * PrescricaoMedicas, Alta, Obito and Veterinario. The reverse side feeds the InternacaoFactory
 * builder with the matching Morfar and MorfarCollection results. Both DTO builders end by calling
 * ProjectedAsDto(internacao) on the new object and casting that result back to the specific DTO
 * type.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Animais;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes
{
    public static class InternacaoProjection
    {
        /// <summary>
        /// Animal is read directly for Nome, AnimalToText, Id and Pessoa, so the Internacao passed
        /// in needs an Animal set.
        /// </summary>
        public static InternacaoDto ProjectedAsDto(this Internacao internacao)
        {
            if (internacao.IsNull()) return new InternacaoDtoNull();
            // The object initializer fills the specific fields first, then
            // ProjectedAsDto(internacao) is applied to that object, and its return value is cast
            // to InternacaoDto; that cast throws InvalidCastException if the call returns some
            // other type.
            return (InternacaoDto)(internacao.IsNull()
                ? new InternacaoDtoNull()
                : new InternacaoDto
                {
                    NomeAnimal = internacao.Animal.Nome.ToStringEmptyWhenNull(),
                    AnimalToText = internacao.Animal.AnimalToText.ToStringEmptyWhenNull(),
                    AnimalReferencia = internacao.Animal.Id.ToStringEmptyWhenDefault(),
                    Proprietario = internacao.Animal.Pessoa.ProjectedAsDto(),
                    SituacaoInternacao = internacao.SituacaoInternacao,
                    RiscoInternacao = internacao.RiscoInternacao,
                    VeterinarioReferencia = internacao.VeterinarioReferencia.ToStringEmptyWhenDefault(),
                    Box = internacao.Box.ProjectedAsDto(),
                    DavOsGerado = internacao.DavOsGerado,
                    PrevisaoAlta = internacao.PrevisaoAlta,
                    Queixa = internacao.Queixa.ToStringEmptyWhenNull(),
                    Diagnostico = internacao.Diagnostico.ToStringEmptyWhenNull(),
                    Prognostico = internacao.Prognostico.ToStringEmptyWhenNull(),
                    AlergiasMarcacoes = internacao.AlergiasMarcacoes.ToStringEmptyWhenNull(),
                    Pesagens = internacao.Pesagens.ProjectedAsCollectionDto(),
                    Ocorrencias = internacao.Ocorrencias.ProjectedAsCollectionDto(),
                    RelatosMedicos = internacao.RelatosMedicos.ProjectedAsCollectionDto(),
                    PrescricoesMedicas = internacao.PrescricaoMedicas.ProjectedAsCollectionDto(),
                    Alta = internacao.Alta.ProjectedAsDto(),
                    Obito = internacao.Obito.ProjectedAsDto(),
                    Veterinario = internacao.Veterinario.ProjectedAsDto(),
                    Usuario = internacao.Usuario.ToStringEmptyWhenNull(),
                    Edicao = internacao.Edicao,
                    DataUltimaEdicao = internacao.DataUltimaEdicao
                }.ProjectedAsDto(internacao));
        }

        /// <summary>
        /// Rebuilds the aggregate in one builder chain, starting with the company reference parsed
        /// by TryParseReferencia and moving through the scalar fields. It then sets the owner via
        /// Proprietario.Morfar(false), the Box, the four collections through MorfarCollection, and
        /// Alta and Obito, where an AltaDtoNull becomes a null Alta. The audit fields Usuario,
        /// Edicao, Ativo, Versao and Id come last. AnimalToText, Veterinario and DataUltimaEdicao,
        /// which ProjectedAsDto fills, are not passed to the builder, so they do not survive a
        /// round trip through this pair.
        /// </summary>
        public static Internacao Morfar(this InternacaoDto internacaoDto, string empresaReferencia)
        {
            if (!internacaoDto.Is<InternacaoDtoNull>())
            {
                return FluentFactory<InternacaoFactory>.Init()
                                                       .SetarEmpresaReferencia(empresaReferencia.TryParseReferencia())
                                                       .SetarNomeAnimal(internacaoDto.NomeAnimal)
                                                       .SetarAnimalReferencia(internacaoDto.AnimalReferencia)
                                                       .SetarPessoa(internacaoDto.Proprietario.Morfar(false))
                                                       .SetarSituacaoInternacao(internacaoDto.SituacaoInternacao)
                                                       .SetarRiscoInternacao(internacaoDto.RiscoInternacao)
                                                       .SetarVeterinarioReferencia(internacaoDto.VeterinarioReferencia)
                                                       .SetarBox(internacaoDto.Box.Morfar())
                                                       .SetarDavOsGerado(internacaoDto.DavOsGerado)
                                                       .SetarPrevisaoAlta(internacaoDto.PrevisaoAlta)
                                                       .SetarQueixa(internacaoDto.Queixa)
                                                       .SetarDiagnostico(internacaoDto.Diagnostico)
                                                       .SetarPrognostico(internacaoDto.Prognostico)
                                                       .SetarAlergiasMarcacoes(internacaoDto.AlergiasMarcacoes)
                                                       .AdicionarPesagens(internacaoDto.Pesagens.MorfarCollection())
                                                       .AdicionarOcorrencias(internacaoDto.Ocorrencias.MorfarCollection())
                                                       .AdicionarRelatosMedicos(internacaoDto.RelatosMedicos.MorfarCollection())
                                                       .AdicionarPrescricaoMedicas(internacaoDto.PrescricoesMedicas.MorfarCollection())
                                                       .SetarAlta(internacaoDto.Alta.Morfar())
                                                       .SetarObito(internacaoDto.Obito.Morfar())
                                                       .SetarUsuario(internacaoDto.Usuario)
                                                       .SetarEdicao(internacaoDto.Edicao)
                                                       .SetarAtivo(internacaoDto.Ativo)
                                                       .SetarVersao(internacaoDto.Versao)
                                                       .SetarId(internacaoDto.Id)
                                                       .Criar();
            }
            return null;
        }

        public static IEnumerable<InternacaoDto> ProjectedAsCollectionDto(this IEnumerable<Internacao> internacoes)
        {
            var ints = internacoes.ToListEmptyWhenNull();
            // An empty or missing input yields an empty List<InternacaoDtoNull>, which is typed as
            // IEnumerable<InternacaoDto> through covariance.
            return ints.Any() ?
                ints.Select(ProjectedAsDto) :
                new List<InternacaoDtoNull>();
        }

        /// <summary>
        /// The mobile DTO turns SituacaoInternacao and RiscoInternacao into text with
        /// RetornarDescricao and takes DataInclusao as DataInternacao. Queixa is copied without the
        /// empty-string conversion that Diagnostico gets. A missing Internacao gives a plain empty
        /// InternacaoMobileDto, not a null-object subtype.
        /// </summary>
        public static InternacaoMobileDto ProjectedAsMobileDto(this Internacao internacao)
        {
            if (internacao.IsNull()) return new InternacaoMobileDto();
            // The as cast yields null rather than throwing if the chained
            // ProjectedAsDto(internacao) returns something that is not an InternacaoMobileDto.
            return (internacao.IsNull()
                ? new InternacaoMobileDto()
                : new InternacaoMobileDto
                {
                    AnimalReferencia = internacao.Animal.Id.ToStringEmptyWhenDefault(),
                    AnimalNome = internacao.Animal.Nome.ToStringEmptyWhenNull(),
                    Situacao = internacao.SituacaoInternacao.RetornarDescricao(),
                    Risco = internacao.RiscoInternacao.RetornarDescricao(),
                    Queixa = internacao.Queixa,
                    Diagnostico = internacao.Diagnostico.ToStringEmptyWhenNull(),
                    DataInternacao = internacao.DataInclusao,
                    PrevisaoAlta = internacao.PrevisaoAlta,
                    Alta = internacao.Alta.ProjectedAsDto(),
                    Obito = internacao.Obito.ProjectedAsDto(),
                    DavOsGerado = internacao.DavOsGerado
                }.ProjectedAsDto(internacao)) as InternacaoMobileDto;
        }

        public static IEnumerable<InternacaoMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Internacao> objetos)
        {
            var oToReturn = objetos.ToListEmptyWhenNull();
            // Unlike ProjectedAsCollectionDto, an empty or missing input gives Enumerable.Empty
            // rather than a list of null-object DTOs.
            return !oToReturn.Any()
                ? Enumerable.Empty<InternacaoMobileDto>()
                : oToReturn.Select(ProjectedAsMobileDto);
        }
    }
}
