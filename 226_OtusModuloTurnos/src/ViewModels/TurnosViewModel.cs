/*
 * Shifts module view model that passes the region manager, the shift module region,
 * TurnoListaView's type name and a new ResolucaoBase to ModuloBase; it has no logic of its own.
 */
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Regions;
using Otus.Modulo.Turnos.Views;

namespace Otus.Modulo.Turnos.ViewModels
{
  public class TurnosViewModel
    : ModuloBase
  {
    public TurnosViewModel(IRegionManager regionManager)
      : base(regionManager, Regioes.ModuloTurnosRegion, typeof(TurnoListaView).Name, new ResolucaoBase())
    {

    }
  }
}
