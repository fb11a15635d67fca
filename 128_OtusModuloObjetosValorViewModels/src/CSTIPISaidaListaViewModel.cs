/*
 * Lists CSTIPIDto items as CSTIPIViewModel rows from the saida service. The same DTO and row type
 * serve the entrada and general lists. The constructor runs a search and then sets focus.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTIPISaidaListaViewModel : ListaValueObject<CSTIPIDto, CSTIPIViewModel, CSTIPISaidaValueObjectService>
    {
        public CSTIPISaidaListaViewModel(IValueObjectTodos<CSTIPISaidaValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            // The search executes during construction, after the base has initialized Pesquisa and
            // Itens.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);

            Itens.FocoItemSelecionado = true;
        }
    }
}
