/*
 * Base for lists of value objects, whose only setup is to register the given value-object option
 * with the search.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class ListaValueObject<TDto, TViewModel, TService> : ListaSelecaoBase<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, IViewModelBase, new()
        where TService : class, IValueObjectService, new()
    {
        protected ListaValueObject(IValueObjectTodos<TService> valueObjectTodos)
        {
            // The as-cast passes null when the object is not an OpcaoBase.
            Pesquisa.AdicionarOpcao(valueObjectTodos as OpcaoBase);
        }
    }
}
