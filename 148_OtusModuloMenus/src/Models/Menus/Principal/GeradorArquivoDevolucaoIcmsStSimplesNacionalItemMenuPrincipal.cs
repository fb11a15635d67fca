/*
 * Menu item whose constructor forwards the caller's group and services to ItemMenuPrincipal along
 * with a Secundario classification, its icon and fixed strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class GeradorArquivoDevolucaoIcmsStSimplesNacionalItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Uses the eight-argument form; the extra string ends in "FichaView" like most
		/// eight-argument items here.
		/// </summary>
		public GeradorArquivoDevolucaoIcmsStSimplesNacionalItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeGeradorArquivoDevolucaoIcmsStSimplesNacional(), "Gerador de arquivo devolução ICMS-ST", "GeradorArquivoDevolucaoIcmsStSimplesNacionalModulo", "GeradorArquivosDevolucaoIcmsStSimplesNacionalView", tilesService, acessoRapidoService, "GeradorArquivoDevolucaoIcmsStSimplesNacionalFichaView")
        { }
    }
}
