/*
 * Auxiliary tab titled "Volumes" with heading "Volumes transportados", tied to the given parent
 * view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RomaneiosCarga.ViewModels
{
	public class VolumeTransporteAbaViewModel : AbaAuxiliarViewModelBase
	{
		public VolumeTransporteAbaViewModel(IViewModelDtoBase viewModel) : base("Volumes", "Volumes transportados", viewModel)
		{
		}
	}
}
