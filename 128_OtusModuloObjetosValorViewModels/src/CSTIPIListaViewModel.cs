/*
 * Lists CSTIPIDto items through CSTIPIViewModel, with CSTIPIValueObjectService as the source. The
 * constructor immediately runs a search and marks the selected item for focus.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTIPIListaViewModel : ListaValueObject<CSTIPIDto, CSTIPIViewModel, CSTIPIValueObjectService>
    {
        public CSTIPIListaViewModel(IValueObjectTodos<CSTIPIValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            // This call depends on Pesquisa.Contexto having been created by the base constructor.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);

            Itens.FocoItemSelecionado = true;
        }
    }
}
