/*
 * Translates FormatoAro entities, including their image bytes, to FormatoAroDto and back. The
 * entity-to-DTO path checks for null, fills Descricao and Imagem, and then lets the generic
 * overload add the shared fields. The reverse path sets Id, Versao, Ativo, Descricao and Imagem on
 * FormatoAroFactory before calling Criar.
 */
using MelriRa.Application.Main.Dto.Cadastros.FormatosAro;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FormatosAro;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class FormatoAroProjection
    {
        public static FormatoAroDto ProjectedAsDto(this FormatoAro formatoAro)
        {
            if (HelperObject.IsNull(formatoAro))
                return new FormatoAroDtoNull();

            var formatoAroDto = new FormatoAroDto
            {
                Descricao = formatoAro.Descricao.ToStringEmptyWhenNull(),
                Imagem = formatoAro.Imagem.ToArrayByteEmptyWhenNull()
            };

            // This cast throws InvalidCastException if the generic overload returns anything other
            // than a FormatoAroDto.
            return (FormatoAroDto)formatoAroDto.ProjectedAsDto(formatoAro);
        }

        public static IEnumerable<FormatoAroDto> ProjectedAsCollectionDto(this IEnumerable<FormatoAro> formatosAro)
        {
            var formatosAroList = formatosAro.ToListEmptyWhenNull();

            if (!formatosAroList.Any())
                return Enumerable.Empty<FormatoAroDtoNull>();

            // Select is deferred, so each enumeration of the result projects the list again.
            return formatosAroList.Select(ProjectedAsDto);
        }

        public static FormatoAro Morfar(this FormatoAroDto dto)
        {
            // The null-object DTO returns to a null entity, which mirrors the FormatoAroDtoNull
            // produced for a null entity above.
            if (dto.Is<FormatoAroDtoNull>())
                return null;

            return FluentFactory<FormatoAroFactory>
                .Init()
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarAtivo(dto.Ativo)
                .SetarDescricao(dto.Descricao)
                .SetarImagem(dto.Imagem)
                .Criar();
        }
    }
}
