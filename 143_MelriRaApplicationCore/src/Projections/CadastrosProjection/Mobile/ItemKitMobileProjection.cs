/*
 * Turns kit items into the DTO sent to the mobile sales app, filling description, unit and barcode
 * from the linked company product when one is loaded, and computing a line total. The single-item
 * method holds all the mapping. The collection method only handles the empty case and otherwise
 * calls it for each element, passing the same price flag along.
 */
using MongoDB.Bson;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class ItemKitMobileProjection
    {
        public static ItemKitMobileDto ProjectedAsMobileDto(this ItemKit itemKit, bool utilizarPrecoDosItensAoVender)
        {
            // A null kit yields a blank DTO rather than an exception, so a collection holding null
            // entries still projects one DTO per entry.
            if (itemKit.IsNull())
                return new ItemKitMobileDto();

            var itemKitMobileDto = new ItemKitMobileDto()
            {
                ProdutoReferencia = itemKit.ProdutoReferencia.ToStringEmptyWhenDefault(),
                Quantidade = itemKit.Quantidade,
                PrecoVenda = itemKit.PrecoVenda
            };

            var produtoEmpresa = itemKit.ProdutoServicoEmpresa;
            if (!produtoEmpresa.IsNull())
            {
                itemKitMobileDto.ProdutoEmpresaReferencia = produtoEmpresa.Id.ToStringEmptyWhenDefault();
                itemKitMobileDto.Descricao = produtoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull();
                itemKitMobileDto.UnidadeMedida = produtoEmpresa.ProdutoServico.UnidadeMedida.Sigla;
                produtoEmpresa.ToDo<ProdutoEmpresa>(x =>
                {
                    itemKitMobileDto.CodigoBarras = x.Produto.CodigoBarras.ToStringEmptyWhenNull();
                });

                //utilizar o preço atual dos itens ao vender?
                if (!utilizarPrecoDosItensAoVender)
                {
                    // When the flag is false, the price stored on the kit item is overwritten by
                    // the product's current selling price; when it is true, the kit's own
                    // PrecoVenda is kept.
                    itemKitMobileDto.PrecoVenda = produtoEmpresa.Preco.PrecoVendaVigente;
                }
            }

            // Computed after the price choice so it reflects whichever price was kept, e.g.
            // Quantidade 3 and PrecoVenda 2.50 give Total 7.50.
            itemKitMobileDto.Total = itemKitMobileDto.Quantidade * itemKitMobileDto.PrecoVenda;

            return itemKitMobileDto;
        }

        public static IEnumerable<ItemKitMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ItemKit> itensKit, bool utilizarPrecoDosItensAoVender)
        {
            var itensKitLista = itensKit.ToListEmptyWhenNull();
            if (!itensKitLista.Any())
                return Enumerable.Empty<ItemKitMobileDto>();

            // ToList runs the projection once, up front, rather than on every enumeration of the
            // result.
            return itensKitLista.Select(x => x.ProjectedAsMobileDto(utilizarPrecoDosItensAoVender)).ToList();
        }
    }
}
