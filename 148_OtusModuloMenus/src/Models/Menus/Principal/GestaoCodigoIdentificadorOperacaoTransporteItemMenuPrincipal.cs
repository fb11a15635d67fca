/*
 * Menu item that supplies ItemMenuPrincipal with a Secundario classification, an icon from
 * Otus.Infraestrutura.Models.Icones and three literal strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class GestaoCodigoIdentificadorOperacaoTransporteItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Group and services pass through unchanged; no eighth string is given and the body adds
        /// nothing.
        /// </summary>
        public GestaoCodigoIdentificadorOperacaoTransporteItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeGestaoCodigoIdentificadorOperacaoTransporte(), "Gestão de CIOTs", "GestaoCodigoIdentificadorOperacaoTransporteModulo", "GestaoCodigosIdentificadoresOperacoesTransporteView", tilesService, acessoRapidoService)
        { }
    }
}
