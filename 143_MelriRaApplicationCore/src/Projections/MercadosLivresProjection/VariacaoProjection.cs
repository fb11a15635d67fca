/*
 * Maps product variations between the Variacao aggregate and VariacaoDto, together with the
 * attribute combinations each variation carries as CombinacaoAtributo and CombinacaoAtributoDto.
 * Both directions go one level deep: a variation's Combinacoes are converted by the combination
 * overloads of ProjectedAsCollectionDto and MorfarCollection in this class, which the compiler
 * picks by element type. Strings leaving the domain pass through
 * HelperString.ToStringEmptyWhenNull, and strings coming back pass through IsEmptyUseNull. Preco,
 * QuantidadeDisponivel and IdVariacaoMercadoLivre are copied unchanged. The collection methods
 * normalize their input with HelperIEnumerable.ToListEmptyWhenNull and materialize their results
 * with ToList.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MercadosLivresProjection
{
    public static class VariacaoProjection
    {
        /// <summary>
        /// The variation must not be null, because every member is read straight from it.
        /// </summary>
        public static Application.Main.Dto.MercadosLivres.VariacaoDto ProjectedAsDto(this Domain.Main.Aggregates.MercadosLivresAgg.Variacao variacao)
        {
            // Combinacoes uses the CombinacaoAtributo overload below. For example, a variation
            // with two combinations yields a List of two CombinacaoAtributoDto, and one whose
            // combinations reduce to an empty list yields Enumerable.Empty.
            return new Application.Main.Dto.MercadosLivres.VariacaoDto
            {
                Id = HelperString.ToStringEmptyWhenNull(variacao.Id),
                Nome = HelperString.ToStringEmptyWhenNull(variacao.Nome),
                Linha = HelperString.ToStringEmptyWhenNull(variacao.Linha),
                Coluna = HelperString.ToStringEmptyWhenNull(variacao.Coluna),
                Sku = HelperString.ToStringEmptyWhenNull(variacao.Sku),
                CodigoBarras = HelperString.ToStringEmptyWhenNull(variacao.CodigoBarras),
                Preco = variacao.Preco,
                QuantidadeDisponivel = variacao.QuantidadeDisponivel,
                UrlImagem = HelperString.ToStringEmptyWhenNull(variacao.UrlImagem),
                IdImagem = HelperString.ToStringEmptyWhenNull(variacao.IdImagem),
                IdVariacaoMercadoLivre = variacao.IdVariacaoMercadoLivre,
                IdItemMercadoLivre = HelperString.ToStringEmptyWhenNull(variacao.IdItemMercadoLivre),
                Permalink = HelperString.ToStringEmptyWhenNull(variacao.Permalink),
                LinhaTabelaMedidasId = HelperString.ToStringEmptyWhenNull(variacao.LinhaTabelaMedidasId),
                Combinacoes = ProjectedAsCollectionDto(variacao.Combinacoes)
            };
        }
        
        public static IEnumerable<Application.Main.Dto.MercadosLivres.VariacaoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MercadosLivresAgg.Variacao> variacoes)
        {
            var variacoesList = HelperIEnumerable.ToListEmptyWhenNull(variacoes);

            // An empty list short-circuits to Enumerable.Empty and never reaches Select.
            if (!variacoesList.Any())
            {
                return Enumerable.Empty<Application.Main.Dto.MercadosLivres.VariacaoDto>();
            }

            // ToList runs the projection once, so later enumerations of the result reuse the same
            // DTOs and do not rebuild them.
            var collectionDto = variacoesList.Select(ProjectedAsDto).ToList(); ;

            return collectionDto;
        }

        public static Domain.Main.Aggregates.MercadosLivresAgg.Variacao Morfar(this Application.Main.Dto.MercadosLivres.VariacaoDto dto)
        {
            // This reverses ProjectedAsDto: each string field goes through IsEmptyUseNull,
            // mirroring the ToStringEmptyWhenNull calls on the way out. The three non-string
            // fields pass as they are, and the nested combinations are rebuilt by the
            // CombinacaoAtributoDto overload of MorfarCollection.
            return Domain.Main.Aggregates.MercadosLivresAgg.Variacao.Criar()
                .ComId(dto.Id.IsEmptyUseNull())
                .ComNome(dto.Nome.IsEmptyUseNull())
                .ComLinha(dto.Linha.IsEmptyUseNull())
                .ComColuna(dto.Coluna.IsEmptyUseNull())
                .ComSku(dto.Sku.IsEmptyUseNull())
                .ComCodigoBarras(dto.CodigoBarras.IsEmptyUseNull())
                .ComPreco(dto.Preco)
                .ComQuantidadeDisponivel(dto.QuantidadeDisponivel)
                .ComUrlImagem(dto.UrlImagem.IsEmptyUseNull())
                .ComIdImagem(dto.IdImagem.IsEmptyUseNull())
                .ComIdVariacaoMercadoLivre(dto.IdVariacaoMercadoLivre)
                .ComIdItemMercadoLivre(dto.IdItemMercadoLivre.IsEmptyUseNull())
                .ComPermalink(dto.Permalink.IsEmptyUseNull())
                .ComLinhaTabelaMedidasId(dto.LinhaTabelaMedidasId.IsEmptyUseNull())
                .ComCombinacoes(dto.Combinacoes.MorfarCollection());
        }

        public static IEnumerable<Domain.Main.Aggregates.MercadosLivresAgg.Variacao> MorfarCollection(this IEnumerable<Application.Main.Dto.MercadosLivres.VariacaoDto> dtos)
        {
            var dtosList = HelperIEnumerable.ToListEmptyWhenNull(dtos);

            if (!dtosList.Any())
            {
                return Enumerable.Empty<Domain.Main.Aggregates.MercadosLivresAgg.Variacao>();
            }

            // The list is materialized here, so each Variacao is created once rather than on every
            // enumeration.
            var morfarColletion = dtosList.Select(Morfar).ToList();

            return morfarColletion;
        }
        /// <summary>
        /// This is a flat mapping of the four strings of one attribute combination. It has no
        /// nested data, so it ends the recursion that starts at the variation mapping.
        /// </summary>
        public static Application.Main.Dto.MercadosLivres.CombinacaoAtributoDto ProjectedAsDto(this Domain.Main.Aggregates.MercadosLivresAgg.CombinacaoAtributo combinacao)
        {
            return new Application.Main.Dto.MercadosLivres.CombinacaoAtributoDto
            {
                AtributoId = HelperString.ToStringEmptyWhenNull(combinacao.AtributoId),
                AtributoNome = HelperString.ToStringEmptyWhenNull(combinacao.AtributoNome),
                ValueId = HelperString.ToStringEmptyWhenNull(combinacao.ValueId),
                ValueName = HelperString.ToStringEmptyWhenNull(combinacao.ValueName)
            };
        }

        public static IEnumerable<Application.Main.Dto.MercadosLivres.CombinacaoAtributoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MercadosLivresAgg.CombinacaoAtributo> combinacoes)
        {
            var combinacoesList = HelperIEnumerable.ToListEmptyWhenNull(combinacoes);

            // An empty or normalized-null input returns Enumerable.Empty.
            if (!combinacoesList.Any())
            {
                return Enumerable.Empty<Application.Main.Dto.MercadosLivres.CombinacaoAtributoDto>();
            }

            var collectionDto = combinacoesList.Select(ProjectedAsDto).ToList();

            return collectionDto;
        }

        public static Domain.Main.Aggregates.MercadosLivresAgg.CombinacaoAtributo Morfar(this Application.Main.Dto.MercadosLivres.CombinacaoAtributoDto dto)
        {
            // Each of the four strings passes through IsEmptyUseNull, matching the
            // ToStringEmptyWhenNull calls in the CombinacaoAtributo ProjectedAsDto above.
            return Domain.Main.Aggregates.MercadosLivresAgg.CombinacaoAtributo
                .Criar()
                .ComAtributoId(dto.AtributoId.IsEmptyUseNull())
                .ComAtributoNome(dto.AtributoNome.IsEmptyUseNull())
                .ComValueId(dto.ValueId.IsEmptyUseNull())
                .ComValueName(dto.ValueName.IsEmptyUseNull());
        }

        public static IEnumerable<Domain.Main.Aggregates.MercadosLivresAgg.CombinacaoAtributo> MorfarCollection(this IEnumerable<Application.Main.Dto.MercadosLivres.CombinacaoAtributoDto> dtos)
        {
            var dtosList = HelperIEnumerable.ToListEmptyWhenNull(dtos);

            if (!dtosList.Any())
            {
                return Enumerable.Empty<Domain.Main.Aggregates.MercadosLivresAgg.CombinacaoAtributo>();
            }

            // This is materialized like the other collection methods in this class, so the caller
            // gets a List that is built once.
            var morfarColletion = dtosList.Select(Morfar).ToList();

            return morfarColletion;
        }
    }
}
