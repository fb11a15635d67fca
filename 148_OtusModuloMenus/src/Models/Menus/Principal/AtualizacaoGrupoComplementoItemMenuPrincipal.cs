/*
 * Menu item titled "Atualização dos menus" with a Secundario classification; the base receives its
 * module and view names, and its letter gesture follows its sorted position in the group.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Icones;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Services;

    public class AtualizacaoGrupoComplementoItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public AtualizacaoGrupoComplementoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) : base(grupo, new Secundario(), new IconeAtualizacaoGrupoComplemento(), "Atualização dos menus", "AtualizacaoGrupoComplementoModulo", "AtualizacoesGrupoComplementoView", tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
