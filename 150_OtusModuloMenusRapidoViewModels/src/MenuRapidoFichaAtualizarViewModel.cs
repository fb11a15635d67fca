/*
 * View model for the update form of a quick menu. It takes the MenuRapidoViewModel passed in the
 * navigation parameters and builds a MenuRapidoFormulario around that view model's Dto.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Modulo.MenusRapido.ViewModels
{
	public class MenuRapidoFichaAtualizarViewModel : FichaBaseAtualizar<MenuRapidoDto, MenuRapidoViewModel, IMenuRapidoModuleService>
	{
		public MenuRapidoFichaAtualizarViewModel(IWService service)
			: base(service) { }

		private MenuRapidoViewModel _viewModel;

		protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
		{
			// The view model is read under its type name and stored before the base handler runs,
			// because CriarFormulario needs it.
			_viewModel = (MenuRapidoViewModel)navigationParameters[typeof(MenuRapidoViewModel).Name];
			base.OnParametroInformado(sender, navigationParameters);
		}

		protected override void CriarFormulario()
		{
			// The form edits the same Dto instance held by the passed view model.
			Formulario = new MenuRapidoFormulario(_viewModel.Dto, this);
		}
	}
}
