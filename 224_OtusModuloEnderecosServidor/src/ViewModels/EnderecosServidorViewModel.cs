/*
 * View model for the module container of the server-address screens. It binds to the module's own
 * region with an empty title and a default resolution, and sets KeepAlive to false.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Settings;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.EnderecosServidor.ViewModels
{
  public class EnderecosServidorViewModel : ModuloBase
  {
    public EnderecosServidorViewModel(IRegionManager regionManager) 
      : base(regionManager, Regioes.ModuloEnderecoServidorRegion, string.Empty, new ResolucaoBase())
    {
      KeepAlive = false;
    }
  }
}
