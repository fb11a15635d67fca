/*
 * Purchase-quotation menu item, classified Secundario, that passes CotacaoListaView as an extra
 * view name and sets OpcoesBusca to alternative search terms, including both accented and
 * unaccented spellings of the same word.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Icones;
    using System.Collections.Generic;
    using Services;

    public class CotacaoItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public CotacaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService)
            : base(grupo, new Secundario(), new IconeCotacao(), "Cotação de compra", "CotacaoModulo", "CotacoesView", tilesService, acessoRapidoService, "CotacaoListaView")
        {
            OpcoesBusca = new List<string>()
            {
                "cotação", "cotacao", "cotação de compra", "cotação de preços", "orçamento de compra", "concorrência", "melhor preço", "fornecedores"
            };
        }

        #endregion
    }
}
