/*
 * Builds the "Produtos ou Serviços" main-menu item as a Primario entry with the text
 * "Produtos|Serviços|E mais...", an IconeProdutoServico and the names "ProdutoServicoModulo" and
 * "ProdutosServicosView", forwarding grupo and both services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ProdutoServicoItemMenuPrincipal : ItemMenuPrincipal
    {
        public ProdutoServicoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Produtos|Serviços|E mais..."), new IconeProdutoServico(), "Produtos ou Serviços", "ProdutoServicoModulo", "ProdutosServicosView", tilesService, acessoRapidoService)
        {
        }
    }
}
