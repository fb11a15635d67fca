/*
 * Presents CFOP entries as a list. CFOPValueObjectService supplies the CFOPDto items, each is
 * shown through CFOPViewModel, and the constructor passes the injected source straight to the
 * ListaValueObject base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CFOPListaViewModel : ListaValueObject<CFOPDto, CFOPViewModel, CFOPValueObjectService>
    {
        public CFOPListaViewModel(IValueObjectTodos<CFOPValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
