/*
 * Builds the "Contas a receber" main-menu item as a Primario entry with four parts separated by
 * "|", starting with "Quitar". It also passes an IconeRecebimento and the names
 * "RecebimentoModulo" and "RecebimentosView".
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RecebimentoItemMenuPrincipal : ItemMenuPrincipal
    {
        public RecebimentoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Quitar|Boletos|Carnês|E mais..."), new IconeRecebimento(), "Contas a receber", "RecebimentoModulo", "RecebimentosView", tilesService, acessoRapidoService)
        {
        }
    }
}
