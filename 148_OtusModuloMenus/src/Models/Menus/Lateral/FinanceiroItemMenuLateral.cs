/*
 * Side-menu entry pairing the Financeiro group with its icon; the base constructor adds the
 * modules the current profile may view and the system allows.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
    using Grupo;
    using Infraestrutura.Interfaces;
    using Models.Icones;
    using Services;

    public class FinanceiroItemMenuLateral : ItemMenuLateral
    {
        #region Construtores

        public FinanceiroItemMenuLateral(ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, string codigoCor) : base(new Financeiro(codigoCor), new IconeFinanceiro(), sessao, tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
