/*
 * Lists CodigoEnquadramentoIPIDto items, which CodigoEnquadramentoIPIValueObjectService supplies,
 * as CodigoEnquadramentoIPIViewModel rows. The constructor only forwards the injected source to
 * the ListaValueObject base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosEnquadramentoIPI;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CodigoEnquadramentoIPIListaViewModel : ListaValueObject<CodigoEnquadramentoIPIDto, CodigoEnquadramentoIPIViewModel, CodigoEnquadramentoIPIValueObjectService>
    {
        public CodigoEnquadramentoIPIListaViewModel(IValueObjectTodos<CodigoEnquadramentoIPIValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
