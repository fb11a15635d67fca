using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    /// <summary>
    /// Main menu entry that opens the Galsaza sync list, filed as a secondary entry.
    /// </summary>
    public class GestaoSincronizacaoGalsazaProItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// The view name is plural while the module name is singular, and both must stay in step
        /// with their targets.
        /// </summary>
        public GestaoSincronizacaoGalsazaProItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeGestaoSincronizacaoGalsazaPro(), "Sincronizações - Galsaza", "GestaoSincronizacaoGalsazaProModulo", "GestaoSincronizacoesGalsazaProView", tilesService, acessoRapidoService)
        { }
    }
}
