/*
 * View model for the RelacaoEspecieConta list screen, built on ListaReferencia. It has separate
 * providers for active and inactive records and uses the add and update form views as its
 * navigation targets.
 */
using MelriRa.Application.Main.Dto.Cadastros.RelacoesEspecieConta;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.RelacoesEspecieConta.Views;

namespace Otus.Modulo.RelacoesEspecieConta.ViewModels
{
    public class RelacaoEspecieContaListaViewModel: ListaReferencia<RelacaoEspecieContaDto, RelacaoEspecieContaViewModel, IRelacaoEspecieContaModuleService, RelacaoEspecieConta>
    {
		public RelacaoEspecieContaListaViewModel(ISessao sessao, IWService service, IEntityAtivos<RelacaoEspecieContaDto, IRelacaoEspecieContaModuleService> ativos, IEntityInativos<RelacaoEspecieContaDto, IRelacaoEspecieContaModuleService> inativos)
		: base(sessao, typeof(RelacaoEspecieContaFichaAdicionarView).Name, typeof(RelacaoEspecieContaFichaAtualizarView).Name, service, ativos, inativos)
		{
        }

        /// <summary>
        /// Fixed text for the search tooltip. The \n splits it into two lines.
        /// </summary>
        public string ToolTipPesquisa
        {
            get { return "Aqui você pode pesquisar por: \nQualquer palavra da descrição da CFOP"; }
        }
    }
}
