/*
 * Lists CSTICMSDto items as SituacaoTributariaCSTICMSViewModel rows drawn from
 * CSTICMSValueObjectService. A search runs immediately at construction, and then focus goes to the
 * selected item.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTICMSListaViewModel : ListaValueObject<CSTICMSDto, SituacaoTributariaCSTICMSViewModel, CSTICMSValueObjectService>
    {
        public CSTICMSListaViewModel(IValueObjectTodos<CSTICMSValueObjectService> valueObjectTodos)
            : base(valueObjectTodos)
        {
            
            // Pesquisa and Itens must already exist from the base constructor for these two calls
            // to work.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
            Itens.FocoItemSelecionado = true;
        }
    }
}
