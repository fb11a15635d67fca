/*
 * Builds the "Relação Vendedor Clientes" main-menu item with a Secundario classification and an
 * IconeRelacaoVendedorCliente.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class RelacaoVendedorClienteItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// After "RelacaoVendedorClienteModulo" and "RelacoesVendedorClienteView", it passes a
        /// ninth argument, "RelacaoVendedorClienteListaView", on its own line.
        /// </summary>
        public RelacaoVendedorClienteItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeRelacaoVendedorCliente(), "Relação Vendedor Clientes", "RelacaoVendedorClienteModulo", "RelacoesVendedorClienteView", tilesService, acessoRapidoService,
                "RelacaoVendedorClienteListaView")
        {
        }
    }
}
