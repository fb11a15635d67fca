/*
 * Abstract searchable list of price-change DTOs. Subclasses provide CriarItem, which Pesquisar
 * uses to turn matching DTOs into rows that it hands to AdicionarListaPesquisa. The search tries
 * three tiers in turn: an exact internal code, then an exact barcode, then a description prefix.
 * It stops at the first tier that finds anything.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens
{
    public abstract class ItensViewModel : ListaItensNaFichaBase<ItemAlteracaoPrecoViewModel, AlteracaoPrecoItemDto>
    {
        protected ItensViewModel(IEnumerable<AlteracaoPrecoItemDto> lista) : base(lista)
        {

        }

        public string ToolTipPesquisa
        {
            get
            {
                // The text lists the three tiers that Pesquisar tries, in the order it tries them.
                return "Aqui você pode pesquisar por:\nCódigo, barras ou início da descrição";
            }
        }

        public override void Pesquisar(string informacao)
        {
            // Null or empty search text shows every item in Itens.
            if (string.IsNullOrEmpty(informacao))
            {
                AdicionarListaPesquisa(Itens.Select(CriarItem));
                return;
            }

            // Both sides are stripped of accents and lower-cased, so "ÁB1" matches an item coded
            // "ab1".
            var codigoInternosSimilar = Itens.Where(i => i.CodigoInterno.RemoveDiacritics().ToLower().Equals(informacao.RemoveDiacritics().ToLower())).Select(CriarItem);

            // A tier with any match wins, and the later tiers are not consulted.
            if (codigoInternosSimilar.Any())
            {
                AdicionarListaPesquisa(codigoInternosSimilar);
                return;
            }

            // Exact barcode match, with the same accent and case folding as the code tier.
            var codigoBarrasSimilar = Itens.Where(i => i.CodigoBarras.RemoveDiacritics().ToLower() == informacao.RemoveDiacritics().ToLower()).Select(CriarItem);

            if (codigoBarrasSimilar.Any())
            {
                AdicionarListaPesquisa(codigoBarrasSimilar);
                return;
            }

            // Last tier: a description prefix, e.g. "cafe" matches "Café solúvel". When nothing
            // matches, an empty sequence is passed.
            AdicionarListaPesquisa(Itens.Where(i => i.Descricao.RemoveDiacritics().ToLower().StartsWith(informacao.RemoveDiacritics().ToLower())).Select(CriarItem));
        }
    }
}
