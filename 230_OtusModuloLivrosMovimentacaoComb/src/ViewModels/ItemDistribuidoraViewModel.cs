/*
 * Provides the distributor list: an entry DTO holding a single name, a row view model bound to a
 * remove action, and the list view model that creates rows wired to RemoverItemListaPesquisa and
 * exposes all names as one text.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.LivrosMovimentacaoCombustivel.ViewModels
{
    public class ItemDistribuidoraViewModel : ItemPesquisaComRemover<ItemDistribuidoraDto>
    {
        public ItemDistribuidoraViewModel(ItemDistribuidoraDto distribuidora, System.Action<object> removerCommand) : base(distribuidora, removerCommand)
        {
        }
    }

    public class ItemDistribuidoraDto
    {
        /// <summary>
        /// Starts empty rather than null, so the Equals calls made on this name elsewhere have a
        /// receiver.
        /// </summary>
        public string Distribuidora { get; set; } = string.Empty;
    }

    public class ListaDistribuidoraViewModel : ListaItensNaFichaBase<ItemDistribuidoraViewModel, ItemDistribuidoraDto>
    {
        public ListaDistribuidoraViewModel(System.Collections.Generic.IEnumerable<ItemDistribuidoraDto> distribuidoras) : base(distribuidoras)
        {
        }

        protected override ItemDistribuidoraViewModel CriarItem(ItemDistribuidoraDto item)
        {
            return new ItemDistribuidoraViewModel(item, RemoverItemListaPesquisa);
        }

        /// <summary>
        /// Names are joined in list order; for example, entries A and B give A, a newline, then B,
        /// and an empty list gives an empty string.
        /// </summary>
        public string Distribuidora => string.Join(System.Environment.NewLine, this.Itens.Select(x => x.Distribuidora));
    }
}
