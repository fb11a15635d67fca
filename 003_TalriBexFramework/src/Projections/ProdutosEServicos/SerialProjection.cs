/*
 * Maps inventory serial items to domain ItemEstoqueSerial values, either one at a time or as a
 * sequence.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class SerialProjection
    {
        public static ItemEstoqueSerial Morfar(this ItemSerial itemSerial)
        {
            // A SerialNull item becomes null, so a mapped sequence may contain null entries.
            return !itemSerial.Is<SerialNull>()
                   ? FluentFactory<ItemEstoqueSerialFactory>.Init()
                                                            .SetarCodigo(itemSerial.Codigo)
                                                            .Criar()
                   : null;
        }

        public static IEnumerable<ItemEstoqueSerial> MorfarCollection(this IEnumerable<ItemSerial> itensSeriais)
        {
            // Select is deferred, so items are mapped and new objects built on each enumeration.
            // The null return applies only to the null-object sequence type.
            return !itensSeriais.Is<IEnumerable<ItemSerialNull>>()
                   ? itensSeriais.Select(Morfar)
                   : null;
        }
    }
}
