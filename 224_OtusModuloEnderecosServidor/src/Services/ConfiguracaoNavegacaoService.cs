/*
 * Opens the server-address screen. Configurar asks the region manager service to show
 * EnderecosServidorView in the work region. It passes navigation parameters along with the
 * request.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using Otus.Infraestrutura.Interfaces;
using Prism.Regions;
using Otus.Modulo.EnderecosServidor.Views;
using System;

namespace Otus.Modulo.EnderecosServidor.Services
{
  public class ConfiguracaoNavegacaoService : INavegacaoConfiguracaoService
  {
    private readonly IRegionManagerService _regionManagerService;

    public ConfiguracaoNavegacaoService(IRegionManagerService regionManagerService)
    {
      _regionManagerService = regionManagerService;
    }

    public void Configurar()
    {
      // A new GUID is generated on every call, so each opening gets a distinct ID. "ViewLista"
      // names EnderecoServidorView, passed as the view name rather than a type.
      _regionManagerService.AbrirVisao(Regioes.TrabalhoRegion, typeof(EnderecosServidorView).Name, true, 
        new NavigationParameters
                 {
                   { "ID", Guid.NewGuid().ToString() },
                   { "Cor", new MelriRa.Infrastructure.Crosscutting.Model.Cor("#1F4C60") },
                   { "ViewLista", typeof(EnderecoServidorView).Name }
                 });
    }
  }
}
