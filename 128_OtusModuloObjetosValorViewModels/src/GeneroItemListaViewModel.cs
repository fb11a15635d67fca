/*
 * Lists item genres with GeneroItemViewModel for each entry and relies on the base list behaviour
 * alone. Unlike the CST lists, its constructor starts no search and sets no focus flag.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class GeneroItemListaViewModel : ListaValueObject<GeneroItemDto, GeneroItemViewModel, GeneroItemValueObjectService>
    {
        public GeneroItemListaViewModel(IValueObjectTodos<GeneroItemValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
