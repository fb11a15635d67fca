/*
 * Tab view model whose only behaviour is passing a fixed tab title, a fixed subtitle and the given
 * view model to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ManutencaoTributacaoAbaViewModel : AbaAuxiliarViewModelBase
	{
		#region Construtores

        public ManutencaoTributacaoAbaViewModel(IViewModelDtoBase viewModel) : base("TRIBUTAÇÃO", "Métodos para suporte/revenda", viewModel)
        {
        }
		#endregion
    }
}
