/*
 * Connects CfpsValueObjectService to a list of CfpsDto items rendered by CfpsViewModel. The
 * constructor adds no behaviour and only forwards the injected source to the ListaValueObject
 * base.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosFiscaisPrestacaoServico;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CfpsListaViewModel : ListaValueObject<CfpsDto, CfpsViewModel, CfpsValueObjectService>
    {
        public CfpsListaViewModel(IValueObjectTodos<CfpsValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
        }
    }
}
