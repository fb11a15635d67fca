/*
 * Lists CSTIBSCBSDto items as SituacaoTributariaCSTIBSCBSViewModel rows from
 * CSTIBSCBSValueObjectService. Construction ends by running the search command and requesting
 * focus on the selected item.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTIBSCBSListaViewModel : ListaValueObject<CSTIBSCBSDto, SituacaoTributariaCSTIBSCBSViewModel, CSTIBSCBSValueObjectService>
    {
        public CSTIBSCBSListaViewModel(IValueObjectTodos<CSTIBSCBSValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            
            // The search is triggered during construction, so it depends on the base having set up
            // Pesquisa.Contexto first.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);

            Itens.FocoItemSelecionado = true;
        }
    }
}
