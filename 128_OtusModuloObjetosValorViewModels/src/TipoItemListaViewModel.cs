/*
 * Declares the item-type list view model by closing ListaValueObject over TipoItemDto,
 * TipoItemViewModel and TipoItemValueObjectService, with no behaviour of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class TipoItemListaViewModel : ListaValueObject<TipoItemDto, 
                                                           TipoItemViewModel, 
                                                           TipoItemValueObjectService>
    {
        /// <summary>
        /// Passes the injected IValueObjectTodos straight to the base.
        /// </summary>
        public TipoItemListaViewModel(IValueObjectTodos<TipoItemValueObjectService> valueObjectTodos)
            : base(valueObjectTodos) { }
    }
}
