/*
 * Projects lot stock items into IItemEstoqueLote domain objects. Each carries number,
 * manufacturing and expiry dates, quantity, and any nested serial or grade items of the lot's own
 * stock. It reuses the serial and grade collection projections, so a lot can hold a grade whose
 * items hold serials.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting;
using Serial = TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque.Serial;
using Grade = TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects.Estoque.Grade;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class LoteProjection
    {
        private static IItemEstoqueLote Morfar(ItemLote itemLote)
        {
            if (!itemLote.Is<ItemLoteNull>())
            {
                return FluentFactory<ItemEstoqueLoteFactory>
                    .Init()
                    .SetarSeriais((itemLote.Estoque as Serial)?.Itens.MorfarCollection())
                    .SetarQuantidade(itemLote.Estoque.Quantidade)
                    .SetarUsaSerial(itemLote.Estoque.Is<Serial>())
                    .SetarNumero(itemLote.Numero)
                    .SetarDataFabricacao(itemLote.DataFabricacao)
                    .SetarDataValidade(itemLote.DataValidade)
                    .AdicionarGrade((itemLote.Estoque as Grade)?.Itens.MorfarCollection().ToArray())
                    .Criar();
            }

            return null;
        }

        public static IEnumerable<IItemEstoqueLote> MorfarCollection(this IEnumerable<ItemLote> itensLote)
        {
            if (!itensLote.Is<IEnumerable<ItemLoteNull>>())
            {
                return itensLote.Select(Morfar);
            }

            return null;
        }
    }
}
