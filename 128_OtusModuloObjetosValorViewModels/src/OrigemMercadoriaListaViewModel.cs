/*
 * Lists goods-origin entries through the shared value-object list base. Like the CST lists, it
 * runs its search at construction.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class OrigemMercadoriaListaViewModel : ListaValueObject<OrigemMercadoriaDto, OrigemMercadoriaViewModel, OrigemMercadoriaValueObjectService>
    {
        public OrigemMercadoriaListaViewModel(IValueObjectTodos<OrigemMercadoriaValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            // The value 1 is passed as the search command's parameter, and the focus flag is set
            // only after the Execute call returns.
            Pesquisa.Contexto.PesquisarCommand.Execute((object)1);
            Itens.FocoItemSelecionado = true;
        }
    }
}
