/*
 * Converts between the Animal aggregate and its DTOs in both directions, and also builds a reduced
 * mobile DTO. ProjectedAsDto fills an AnimalDto, hands species, breed, owner, custom fields and
 * each child collection to their own projection extensions, and then passes the DTO with the
 * entity to EntityProjection.ProjectedAsDto. Morfar goes the other way through the AnimalFactory
 * fluent builder. A missing entity projects to the null-object AnimalDtoNull, and Morfar checks
 * for that subtype to return null, so the two directions share that convention.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class AnimalProjection
    {
        /// <summary>
        /// Each nested reference is projected by its own extension. A missing species or breed
        /// therefore arrives as EspecieAnimalDtoNull or RacaAnimalDtoNull rather than as null.
        /// </summary>
        public static AnimalDto ProjectedAsDto(this Animal animal)
        {
            if (animal.IsNull())
                return new AnimalDtoNull();

            // The entity's fields go into a new AnimalDto, which EntityProjection.ProjectedAsDto
            // receives with the entity. Its result is cast back to AnimalDto, so that call has to
            // return an AnimalDto or the cast throws.
            return animal.IsNull()
                ? new AnimalDtoNull()
                : (AnimalDto)EntityProjection.ProjectedAsDto(new AnimalDto
                    {
	                    Nome = animal.Nome.ToStringOrEmpty(),
	                    Imagem = animal.Imagem.ToArrayByteEmptyWhenNull(),
	                    Proprietario = animal.Pessoa.ProjectedAsDto(),
	                    Telefone = animal.Telefone.ToStringEmptyWhenNull(),
	                    DataNascimento = animal.DataNascimento,
	                    Microchip = animal.Microchip.ToStringOrEmpty(),
	                    Observacao = animal.Observacao.ToStringOrEmpty(),
	                    EspecieAnimal = animal.EspecieAnimal.ProjectedAsDto(),
	                    RacaAnimal = animal.RacaAnimal.ProjectedAsDto(),
	                    Sexo = animal.Sexo,
	                    Vivo = animal.Vivo,
	                    Castrado = animal.Castrado,
	                    Pesagens = animal.Pesagens.ProjectedAsCollectionDto(),
	                    Vacinacoes = animal.Vacinacoes.ProjectedAsCollectionDto(),
	                    Consultas = animal.Consultas.ProjectedAsCollectionDto(),
	                    Receituarios = animal.Receituarios.ProjectedAsCollectionDto(),
                        Impressos = animal.Impressos.ProjectedAsCollectionDto(),
	                    Personalizado = animal.CamposPersonalizado.ProjectedAsDto(),
	                    Edicao = animal.Edicao,
	                    DataUltimaEdicao = animal.DataUltimaEdicao
                    }, animal);
        }

        /// <summary>
        /// Rebuilds an Animal by feeding each DTO field to the matching factory setter. Nested DTOs
        /// are converted by their own Morfar methods, and Id, Versao and Ativo are also set before
        /// Criar builds the entity. Personalizado and Campos are read with null-conditional access,
        /// so a missing block passes null to SetarCampoPersonalizado instead of throwing.
        /// </summary>
        public static Animal Morfar(this AnimalDto animalDto)
        {
            if (!animalDto.Is<AnimalDtoNull>())
                return FluentFactory<AnimalFactory>.Init().SetarNome(animalDto.Nome).SetarImagem(animalDto.Imagem).SetarPessoa(animalDto.Proprietario.Morfar(false))
                    .SetarTelefone(animalDto.Telefone).SetarDataNascimento(animalDto.DataNascimento).SetarEspecieAnimal(animalDto.EspecieAnimal.Morfar())
                    .SetarRacaAnimal(animalDto.RacaAnimal.Morfar()).SetarSexo(animalDto.Sexo).SetarMicrochip(animalDto.Microchip)
                    .SetarObservacao(animalDto.Observacao).SetarVivo(animalDto.Vivo).SetarCastrado(animalDto.Castrado)
                    .AdicionarPesagens(animalDto.Pesagens.MorfarCollection())
                    .AdicionarVacinacoes(animalDto.Vacinacoes.MorfarCollection())
                    .AdicionarConsultas(animalDto.Consultas.MorfarCollection())
                    .AdicionarReceituarios(animalDto.Receituarios.MorfarCollection())
                    .AdicionarImpressos(animalDto.Impressos.MorfarCollection())
                    .SetarCampoPersonalizado(animalDto.Personalizado?.Campos?.MorfarCollection()).SetarEdicao(animalDto.Edicao)
                    .SetarAtivo(animalDto.Ativo).SetarVersao(animalDto.Versao).SetarId(animalDto.Id)
                    .Criar();

            // An AnimalDtoNull input maps back to null, not to an empty entity.
            return null;
        }

        public static IEnumerable<AnimalDto> ProjectedAsCollectionDto(this IEnumerable<Animal> animais)
        {
            List<Animal> animaisToList = animais.ToListEmptyWhenNull();

            // When the copied list has no items, an empty list is returned. Otherwise the Select
            // is deferred, so ProjectedAsDto runs again every time the caller enumerates the
            // result.
            return !animaisToList.Any()
                ? new List<AnimalDtoNull>()
                : animaisToList.Select(animal => animal.ProjectedAsDto());
        }
        

        /*projections de outra natureza*/
        public static AnimalMobileDto ProjectedAsMobileDto(this Animal animal)
        {
            // A null entity gives a default AnimalMobileDto, not a null-object subtype, so callers
            // cannot detect the missing animal by its type.
            if (animal.IsNull())
                return new AnimalMobileDto();

            // References are flattened to strings here. Species and breed fall back to an empty
            // string when missing, but ProprietarioNome stays null when Pessoa is null because
            // that chain has no ?? fallback. Child collections stay null when the entity's
            // collection is null, and Microchip is copied without any conversion.
            var result = new AnimalMobileDto
            {
                Nome = animal.Nome.ToStringEmptyWhenNull(),
                ProprietarioNome = animal.Pessoa?.Nome.ToStringEmptyWhenNull(),
                ProprietarioDocumento = animal.PessoaReferencia.ToStringEmptyWhenDefault(),
                Vivo = animal.Vivo,
                Microchip = animal.Microchip,
                DataNascimento = animal.DataNascimento,
                Especie = animal.EspecieAnimal?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                Raca = animal.RacaAnimal?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                Sexo = animal.Sexo.RetornarDescricao() ?? string.Empty,
                Castrado = animal.Castrado,
                Pesagens = animal.Pesagens?.ProjectedAsCollectionDto(),
                Vacinacoes = animal.Vacinacoes?.ProjectedAsCollectionDto(),
                Consultas = animal.Consultas?.ProjectedAsCollectionDto(),
                Receituarios = animal.Receituarios?.ProjectedAsCollectionDto()
            };

            // With as, a result of another type becomes null instead of throwing.
            return EntityProjection.ProjectedAsDto(result, animal) as AnimalMobileDto;
        }

        public static IEnumerable<AnimalMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Animal> objetos)
        {
            List<Animal> objetosToList = objetos.ToListEmptyWhenNull();

            // An empty input gives Enumerable.Empty here. The Select is deferred, so each
            // enumeration projects the animals again.
            return !objetosToList.Any()
				? Enumerable.Empty<AnimalMobileDto>()
                : objetosToList.Select(animal => animal.ProjectedAsMobileDto());
        }
    }
}
