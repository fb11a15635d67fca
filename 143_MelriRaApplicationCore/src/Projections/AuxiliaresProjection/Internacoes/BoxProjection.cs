/*
 * Converts Box entities to BoxDto objects and back. A missing entity becomes a BoxDtoNull instance
 * rather than null, while Morfar turns a BoxDtoNull back into a null entity.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Internacoes
{
    public static class BoxProjection
    {
        /// <summary>
        /// A null Descricao becomes an empty string. The inner ProjectedAsDto call receives the
        /// entity as well, and its result is cast back to BoxDto.
        /// </summary>
        public static BoxDto ProjectedAsDto(this Box box)
        {
            if (!box.IsNull())
                return (BoxDto)new BoxDto
                {
                    Descricao = box.Descricao.ToStringEmptyWhenNull()
                }
                    .ProjectedAsDto(box);
            return new BoxDtoNull();
        }

        public static IEnumerable<BoxDto> ProjectedAsCollectionDto(this IEnumerable<Box> boxes)
        {
            var boxesList = boxes.ToListEmptyWhenNull();
            if (boxesList.Any())
            {
                return
                    boxesList
                        .Select(box => box.ProjectedAsDto());
            }
            // Empty or null input yields an empty list of BoxDtoNull, which is accepted as
            // IEnumerable<BoxDto> through interface covariance.
            IEnumerable<BoxDto> list = new List<BoxDtoNull>();
            return list;
        }

        /// <summary>
        /// Unlike the other mappers here, the factory also receives Id and Versao, so converting to
        /// a DTO and back keeps the record's identity.
        /// </summary>
        public static Box Morfar(this BoxDto boxDto)
        {
            if (!boxDto.Is<BoxDtoNull>())
            {
                return
                    FluentFactory<BoxFactory>
                        .Init()
                        .SetarDescricao(boxDto.Descricao)
                        .SetarAtivo(boxDto.Ativo)
                        .SetarId(boxDto.Id)
                        .SetarVersao(boxDto.Versao)
                        .Criar();
            }
            return null;
        }
    }
}
