/*
 * Wraps one quick-menu item for a selectable list. It adds only a Selecionado flag on top of its
 * Dto and reports selection changes to its owner through the action given to the constructor.
 */
namespace Otus.Modulo.MenusRapido.ViewModels {
    using System;
    using System.Linq.Expressions;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Infraestrutura.ViewModels;

    public class ItemMenuViewModel : ViewModelDtoBase<ItemMenuRapidoDto>
    {
        private readonly Action _propertyChanged;

        public ItemMenuViewModel(ItemMenuRapidoDto dto, Action propertyChanged)
            : base(dto)
        {
            this._propertyChanged = propertyChanged;
        }

        public Boolean Selecionado
        {
            set => SetProperty(() => this.Selecionado, value, () => this._propertyChanged.Invoke());
            get => this.GetProperty(() => this.Selecionado);
        }

        public override void ProjectedAsViewModel()
        {            
        }

        /// <summary>
        /// Toggles the flag, so two calls restore the original value.
        /// </summary>
        public void Selecionar()
            => this.Selecionado = !this.Selecionado;
    }
}
