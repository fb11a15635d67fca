/*
 * Lists CST PIS/COFINS entries with CSTPISCOFINSViewModel for each item and the entrada
 * value-object service. The saída list shares the DTO and item type and differs only in the
 * service.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTPISCOFINSEntradaListaViewModel : ListaValueObject<CSTPISCOFINSDto, CSTPISCOFINSViewModel, CSTPISCOFINSEntradaValueObjectService>
    {
        public CSTPISCOFINSEntradaListaViewModel(IValueObjectTodos<CSTPISCOFINSEntradaValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            // Fires the search once at construction with 1 as the command parameter, then marks
            // the selected item to take focus.
            Pesquisa.Contexto.PesquisarCommand.Execute((object)1);
            Itens.FocoItemSelecionado = true;
        }
    }
}
