/*
 * Menu item that hands ItemMenuPrincipal fixed values and an icon taken from
 * Otus.Infraestrutura.Models.Icones.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class DeliveryItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Group and services come from the caller unchanged; the constructor body is empty.
        /// </summary>
        public DeliveryItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeDelivery(), "Delivery", "DeliveryModulo", "DeliveryView", tilesServicer, acessoRapidoService)
        { }
    }
}
