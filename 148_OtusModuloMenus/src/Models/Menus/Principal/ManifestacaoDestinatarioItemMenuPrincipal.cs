/*
 * Builds the "Manifestação do destinatário" main-menu item with a Secundario classification and an
 * IconeManifestacaoDestinatario. After the base constructor returns, it sets its search terms and
 * then calls AdicionarItemAcessoRapido.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ManifestacaoDestinatarioItemMenuPrincipal : ItemMenuPrincipal
    {
        public ManifestacaoDestinatarioItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeManifestacaoDestinatario(), "Manifestação do destinatário", "ManifestacaoDestinatarioModulo", "ManifestacoesDestinatarioView", tilesService, acessoRapidoService)
        {
            // Replaces OpcoesBusca with four lowercase terms. This runs before
            // AdicionarItemAcessoRapido, so the list is already in place when that call runs.
            OpcoesBusca = new List<string> { "compras", "importação", "importar nota fiscal", "importar xml" };
            AdicionarItemAcessoRapido();
        }
    }
}
