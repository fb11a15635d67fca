/*
 * Wraps a menu item DTO with a selection flag and reports each change of that flag to a callback
 * supplied by the owner; nothing is projected from the DTO.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class ItemCardapioViewModel : ViewModelDtoBase<ItemCardapioDto>
    {
        private readonly Action _propertyChanged;

        public ItemCardapioViewModel(ItemCardapioDto dto, Action propertyChanged) : base(dto)
        {
            _propertyChanged = propertyChanged;
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            // DevExpress SetProperty runs the callback only when the value actually changes.
            set { SetProperty(() => Selecionado, value, () => _propertyChanged()); }
        }

        public override void ProjectedAsViewModel()
        {
            
        }
        /// <summary>
        /// Flips the flag, so every call changes the value and reaches the callback.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }
    }
}
