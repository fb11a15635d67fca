/*
 * Converts stock-item serials between domain objects and DTOs, singly or in sequences. Projection
 * to a DTO turns null into SerialDtoNull and turns the Id into a string. The reverse path treats a
 * SerialDtoNull as absent and returns null for it. Any other DTO is rebuilt through a fluent
 * factory that sets the code, then the Id, then creates the item.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class SerialProjection
    {
        public static SerialDto ProjectedAsDto(
            this ItemEstoqueSerial itemEstoqueSerial)
        {
            return HelperObject.IsNull(itemEstoqueSerial)
                ? new SerialDtoNull()
                : new SerialDto
                {
                    Codigo = HelperString.ToStringEmptyWhenNull(itemEstoqueSerial.Codigo),
                    Id = itemEstoqueSerial.Id.ToString()
                };
        }

        public static IEnumerable<SerialDto> ProjectedAsCollectionDto(
            this IEnumerable<ItemEstoqueSerial> seriais)
        {
            // ToList materializes the projected DTOs, so each serial is projected once, here.
            // MorfarCollection, by contrast, stays lazy over its input sequence and converts again
            // on every enumeration.
            var ListaSeriais = HelperIEnumerable.ToListEmptyWhenNull(seriais);
            return ListaSeriais.Any()
                ? ListaSeriais.Select(
                    serial => serial.ProjectedAsDto()).ToList()
                : Enumerable.Empty<SerialDto>();
        }

        public static ItemEstoqueSerial Morfar(this SerialDto serialDto)
        {
            // The SerialDtoNull check comes first, so a null-object DTO never reaches the factory.
            // Such an entry appears as null in the result, including inside MorfarCollection's
            // output.
            return !serialDto.Is<SerialDtoNull>()
                ? FluentFactory<ItemEstoqueSerialFactory>.Init()
                    .SetarCodigo(serialDto.Codigo)
                    .SetarId(serialDto.Id)
                    .Criar()
                : null;
        }

        public static IEnumerable<ItemEstoqueSerial> MorfarCollection(this IEnumerable<SerialDto> seriaisDto)
        {
            return seriaisDto.ToListEmptyWhenNull().Any()
                ? seriaisDto.Select(Morfar)
                : Enumerable.Empty<ItemEstoqueSerial>();
        }
    }
}
