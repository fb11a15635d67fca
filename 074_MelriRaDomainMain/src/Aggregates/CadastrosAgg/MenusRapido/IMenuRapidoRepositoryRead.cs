/*
 * Read contract for MenuRapido with the same channel queries as the Cardapio read contract:
 * restaurant and PedirMenu by a TimeSpan version with an optional reference filter, site, and
 * delivery online with an optional menu id.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public interface IMenuRapidoRepositoryRead : Infrastructure.Data.Core.Interfaces.IRepositoryRead<MenuRapido>
    {
        IEnumerable<MenuRapido> ObterParaRestaurante(string idEmpresa, TimeSpan versao, string[] cardapiosReferencia = null);
        IEnumerable<MenuRapido> ObterParaPedirMenu(string idEmpresa, TimeSpan versao, string[] cardapiosReferencia = null);
        IEnumerable<MenuRapido> ObterParaSite(string idEmpresa);
        IEnumerable<MenuRapido> ObterMenusDeliveryOnline(string idEmpresa, string idCardapio = null);
    }
}
