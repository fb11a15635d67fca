/*
 * Holds an editable copy of a menu item's components and writes it back to that item's Dto on
 * save. Saving is allowed only when at least one component is not optional.
 */
namespace Otus.Modulo.MenusRapido.ViewModels {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ComponentesFichaViewModel : ViewModelValidationBase
    {
        private readonly ItemMenuViewModel _item;

        public ComponentesFichaViewModel(ItemMenuViewModel item, IEnumerable<ComponenteDto> componentes)
        {
            this._item = item;
            this.Componentes = new Lista<ComponenteDto>();
            this.Componentes.Adicionar(componentes);
        }

        public Lista<ComponenteDto> Componentes
        {
            get => this.GetProperty(() => this.Componentes);
            set => this.SetProperty(() => this.Componentes, value);
        }

        public void Gravar()
            => this._item.Dto.Componentes = this.Componentes.Itens;

        /// <summary>
        /// All is true for an empty list, so an empty list gives false here. A list with one
        /// optional and one required component gives true.
        /// </summary>
        public Boolean PodeGravar()
            => !this.Componentes.Itens.All(x => x.Opcional);
    }
}
