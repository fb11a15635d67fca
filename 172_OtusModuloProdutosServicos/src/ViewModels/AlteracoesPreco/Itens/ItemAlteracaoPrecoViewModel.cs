/*
 * Base row for a price-change list. It wraps one AlteracaoPrecoItemDto together with a remove
 * action and exposes a bindable Preco. The Preco setter calls the AlterouPreco hook, which the
 * cost and sale subclasses override to copy Preco into the DTO.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.Models.Extensoes;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens
{
    public class ItemAlteracaoPrecoViewModel : ItemPesquisaComRemover<AlteracaoPrecoItemDto>
    {
        public ItemAlteracaoPrecoViewModel(AlteracaoPrecoItemDto item, Action<object> removerCommand)
            : base(item, removerCommand)
        {
            
        }

        public PrecoBaseDto Preco
        {
            get { return GetProperty(() => Preco); }
            // AlterouPreco is passed as the change callback, so subclasses react to edits without
            // overriding the property.
            set { SetProperty(() => Preco, value, AlterouPreco); }
        }

        /// <summary>
        /// Empty here, so a plain instance keeps Preco only in the view model and leaves the DTO
        /// untouched.
        /// </summary>
        protected virtual void AlterouPreco()
        {
        }
    }
}
