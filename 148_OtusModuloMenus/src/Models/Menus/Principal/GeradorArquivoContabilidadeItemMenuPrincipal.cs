/*
 * Menu item passing a Secundario classification, its icon, three literal strings and an eighth
 * string to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class GeradorArquivoContabilidadeItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Kept apart from ExportarArquivoContabilidadeItemMenuPrincipal; each passes its own icon
        /// type and strings.
        /// </summary>
        public GeradorArquivoContabilidadeItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeGeradorArquivoContabilidade(), "Envio arquivos para contabilidade", "GeradorArquivoContabilidadeModulo", "GeradorArquivosContabilidadeView", tilesService, acessoRapidoService, "GeradorArquivoContabilidadeFichaView")
        { }
    }
}
