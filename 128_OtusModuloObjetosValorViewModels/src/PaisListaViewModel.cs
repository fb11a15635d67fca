/*
 * Lists countries with PaisViewModel for each entry, using only the base list behaviour. Unlike
 * several sibling lists, it triggers no search or focus at construction.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class PaisListaViewModel : ListaValueObject<PaisDto, PaisViewModel, PaisValueObjectService>
    {
        public PaisListaViewModel(IValueObjectTodos<PaisValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
