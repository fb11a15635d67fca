/*
 * Represents one open view in a task bar. It keeps the view's data context as the view model, a
 * VisualBrush that paints the view, and a selection flag that only Marcar and Desmarcar change.
 * Its setters go through BindableBase, so bindings are notified.
 */
namespace Otus.Modulo.Menus.Models.Menus.BarraTarefa
{
	using DevExpress.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using Infraestrutura.Interfaces;
	using System.Windows;
	using System.Windows.Media;

	public class ItemBarraTarefa : BindableBase, IItemBarraTarefa
	{
		#region Propriedades

		public object ViewModel
		{
			get => GetProperty(() => ViewModel);
			set => SetProperty(() => ViewModel, value);
		}

		public VisualBrush View
		{
			get => GetProperty(() => View);
			set => SetProperty(() => View, value);
		}

		public string NomeView => (ViewModel as ModuloBase)?.NomeView;

		public bool Selecionado
		{
			get => GetProperty(() => Selecionado);
			protected set => SetProperty(() => Selecionado, value);
		}

		#endregion

		#region Construtores

		public ItemBarraTarefa(Visual view)
		{
			// The cast requires a FrameworkElement and throws InvalidCastException otherwise;
			// NomeView stays null unless the data context is a ModuloBase.
			ViewModel = ((FrameworkElement)view).DataContext;
			View = new VisualBrush(view);
		}

		#endregion

		#region Métodos

		public void Marcar()
		{
			Selecionado = true;
		}

		public void Desmarcar()
		{
			Selecionado = false;
		}

		#endregion
	}
}
