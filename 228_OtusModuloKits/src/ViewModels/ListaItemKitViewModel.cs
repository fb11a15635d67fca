/*
 * Keeps a kit's items as a searchable list with one entry per product, and rebuilds the filtered
 * view after each addition.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.Kits.ViewModels
{

    public class ListaItemKitViewModel : ListaItensNaFichaBase<ItemKitViewModel, ItemKitDto>
    {
        public ListaItemKitViewModel(IEnumerable<ItemKitDto> itens) : base(itens)
        {
        }

        protected override ItemKitViewModel CriarItem(ItemKitDto item)
        {
            return new ItemKitViewModel(item, RemoverItemListaPesquisa);
        }

        /// <summary>
        /// Matching ignores accents and case and requires the description to begin with the text,
        /// so an empty string matches every item.
        /// </summary>
        public override void Pesquisar(string informacao)
        {

            ListaPesquisa.Limpar();
            ListaPesquisa.Adicionar(
                Itens.Where(
                    i =>
                        HelperString.RemoveDiacritics(i.ProdutoEmpresa.ProdutoServico.Descricao)
                            .ToLower()
                            .StartsWith(HelperString.RemoveDiacritics(informacao).ToLower()))
                    .Select(CriarItem));
        }

        /// <summary>
        /// Items match on product Id. The old entry's quantity is added to the new item and the old
        /// entry is removed, so the new item's price wins.
        /// </summary>
        public void AdicionarItem(ItemKitDto itemKit)
        {
            var itemEncontrado = Itens.FirstOrDefault(i => i.ProdutoEmpresa.Id == itemKit.ProdutoEmpresa.Id);
            if (!HelperObject.IsNull(itemEncontrado))
            {
                itemKit.Quantidade += itemEncontrado.Quantidade;
                Remover(itemEncontrado);
            }
            
            Adicionar(itemKit);
            Pesquisar(string.Empty);
        }
    }
}
