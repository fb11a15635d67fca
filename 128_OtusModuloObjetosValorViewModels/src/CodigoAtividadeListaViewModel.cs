/*
 * Feeds CodigoAtividadeDto items from CodigoAtividadeValueObjectService into a list of
 * CodigoAtividadeViewModel rows. The constructor only passes the injected source to the
 * ListaValueObject base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CodigoAtividadeListaViewModel : ListaValueObject<CodigoAtividadeDto, CodigoAtividadeViewModel, CodigoAtividadeValueObjectService>
    {
        public CodigoAtividadeListaViewModel(IValueObjectTodos<CodigoAtividadeValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
