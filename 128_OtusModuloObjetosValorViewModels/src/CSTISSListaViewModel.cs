/*
 * Lists CST ISS entries through the shared value-object list base, with CSTISSViewModel for each
 * item. The constructor starts a search and flags the selected item for focus.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTISS;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTISSListaViewModel : ListaValueObject<CSTISSDto, CSTISSViewModel, CSTISSValueObjectService>
    {
        public CSTISSListaViewModel(IValueObjectTodos<CSTISSValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            // Runs the search once at construction, passing 1 as the command parameter.
            Pesquisa.Contexto.PesquisarCommand.Execute((object)1);
            Itens.FocoItemSelecionado = true;
        }
    }
}
