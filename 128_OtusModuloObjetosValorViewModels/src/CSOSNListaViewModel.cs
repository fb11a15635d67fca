/*
 * Lists CSOSNDto items as SituacaoTributariaCSOSNViewModel rows from CSOSNValueObjectService. It
 * then issues a search and focuses the selected item while still inside its constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSOSNListaViewModel : ListaValueObject<CSOSNDto, SituacaoTributariaCSOSNViewModel, CSOSNValueObjectService>
    {
        public CSOSNListaViewModel(IValueObjectTodos<CSOSNValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            
            // This relies on the base constructor having already built Pesquisa and Itens.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
            Itens.FocoItemSelecionado = true;
        }
    }
}
