/*
 * Wraps an ItemCotacaoDto as a removable row of a search list and adds two read-only values for
 * the view: an origin label chosen by IsItemLivre, and whether the item has grades.
 */
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;
using System;
using System.Linq;

namespace Otus.Modulo.Cotacoes.ViewModels.Itens
{
    public class ItemCotacaoViewModel : ItemPesquisaComRemover<ItemCotacaoDto>
    {
        public ItemCotacaoViewModel(ItemCotacaoDto item, Action<object> removerCommand)
            : base(item, removerCommand)
        {
        }

        // Indica de onde o item vem: do cadastro de produtos ou digitado manualmente.
        public string DescricaoOrigem
        {
            get { return Item.IsItemLivre ? ItemCotacaoNegocio.OrigemInformado : ItemCotacaoNegocio.OrigemCadastrado; }
        }

        public bool PossuiGrade
        {
            // True when Grades, taken through ToListEmptyWhenNull, has at least one entry.
            get { return Item.Grades.ToListEmptyWhenNull().Any(); }
        }
    }
}
