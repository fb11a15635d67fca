/*
 * Scheduling module entry: passes ModuloBase the region manager, the scheduling region, the
 * AgendamentoListaView view name and a new ResolucaoTotalTrabalho.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Microsoft.Practices.Unity;
using Prism.Regions;
using System.Windows;

namespace Otus.Modulo.Agendamentos.ViewModels
{
	public class AgendamentosViewModel : ModuloBase
	{
		public AgendamentosViewModel(IRegionManager regionManager)
			: base(regionManager, Regioes.ModuloAgendamentosRegion, "AgendamentoListaView", new Infraestrutura.ViewModels.ResolucaoTotalTrabalho())
		{

		}
	}
}
