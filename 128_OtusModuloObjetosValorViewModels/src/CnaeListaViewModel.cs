/*
 * Wires CnaeValueObjectService into the generic list, with CnaeDto items displayed through
 * CnaeViewModel. The constructor does nothing beyond handing the injected source to the
 * ListaValueObject base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ClassificacoesNacionaisAtividadesEconomicas;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CnaeListaViewModel : ListaValueObject<CnaeDto, CnaeViewModel, CnaeValueObjectService>
    {
        public CnaeListaViewModel(IValueObjectTodos<CnaeValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
