/*
 * Auxiliary tab view model that only passes a fixed title, a fixed subtitle and the wrapped view
 * model to AbaAuxiliarViewModelBase, adding no behavior of its own.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.ConsultasProdutoIMendes.ViewModels
{
	public class ConsultarHistoricoAcessoAbaViewModel : AbaAuxiliarViewModelBase
	{
		public ConsultarHistoricoAcessoAbaViewModel(IViewModelDtoBase viewModel) : base("HISTÓRICO DE ACESSO", "Produtos que você deve corrigir", viewModel)
		{
		}
	}
}
