/*
 * Menu item that passes a Secundario classification, its icon and three literal strings to
 * ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class GestaoSincronizacaoHospedagemFNRHItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Same seven-argument pattern as GestaoSincronizacaoDominioItemMenuPrincipal; only the
        /// icon type and strings differ.
        /// </summary>
        public GestaoSincronizacaoHospedagemFNRHItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeGestaoSincronizacaoHospedagemFNRH(), "Sincronizações - FNRH", "GestaoSincronizacaoHospedagemFNRHModulo", "GestaoSincronizacoesHospedagemFNRHView", tilesService, acessoRapidoService)
        { }
    }
}
