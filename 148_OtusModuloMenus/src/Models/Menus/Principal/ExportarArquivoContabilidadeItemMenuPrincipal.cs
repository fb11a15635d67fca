/*
 * Menu item that passes a Secundario classification, its icon, three literal strings and an eighth
 * string to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ExportarArquivoContabilidadeItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Kept apart from GeradorArquivoContabilidadeItemMenuPrincipal: each passes its own icon
        /// type and strings.
        /// </summary>
        public ExportarArquivoContabilidadeItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeExportarArquivoContabilidade(), "Exportar arquivo para contabilidade", "ExportarArquivoContabilidadeModulo", "ExportarArquivosContabilidadeView", tilesService, acessoRapidoService, "ExportarArquivoContabilidadeFichaView")
        { }
    }
}
