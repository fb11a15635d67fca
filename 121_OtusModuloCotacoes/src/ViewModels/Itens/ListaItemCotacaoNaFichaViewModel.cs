/*
 * Filters the quotation items shown on a record by search text, turning matching DTOs into view
 * models whose removal callback takes them out of the search results. The text is normalized by
 * stripping diacritics and lowercasing. Matching then tries an exact internal code, then an exact
 * barcode, then a substring of description or brand. Empty text lists every item.
 */
#region

using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

#endregion

namespace Otus.Modulo.Cotacoes.ViewModels.Itens
{
    public class ListaItemCotacaoNaFichaViewModel :
        ListaItensNaFichaBase<ItemCotacaoViewModel, ItemCotacaoDto>
    {
        public ListaItemCotacaoNaFichaViewModel(IEnumerable<ItemCotacaoDto> itens) : base(itens)
        {
        }

        protected override ItemCotacaoViewModel CriarItem(ItemCotacaoDto item)
        {
            return new ItemCotacaoViewModel(item, RemoverItemListaPesquisa);
        }

        public override void Pesquisar(string informacao)
        {
            if (string.IsNullOrEmpty(informacao))
            {
                AdicionarListaPesquisa(Itens.Select(CriarItem));
                return;
            }

            var termo = HelperString.RemoveDiacritics(informacao).ToLower();

            // Each stage returns as soon as it finds anything, so an internal code match hides
            // description or brand matches that would also fit.
            var itens = Itens.Where(i => Normalizar(i.CodigoInterno).Equals(termo)).Select(CriarItem);
            if (itens.Any())
            {
                AdicionarListaPesquisa(itens);
                return;
            }

            itens = Itens.Where(i => Normalizar(i.CodigoBarras).Equals(termo)).Select(CriarItem);
            if (itens.Any())
            {
                AdicionarListaPesquisa(itens);
                return;
            }


            // Reached only when neither code matches exactly, and uses substring matching, so a
            // term "abc" finds the description "xabcy".
            AdicionarListaPesquisa(Itens.Where(i => Normalizar(i.Descricao).Contains(termo)
                                                    ||
                                                    Normalizar(i.Marca).Contains(termo)).Select(CriarItem));
        }

        public void RecarregarPesquisa()
        {
            // Clearing first is what lets the empty search below rebuild the full list rather than
            // add to the old results.
            ListaPesquisa.Limpar();
            Pesquisar(string.Empty);
        }

        /// <summary>
        /// Null and empty values become an empty string, which never equals or contains a non-empty
        /// term.
        /// </summary>
        private static string Normalizar(string valor)
        {
            if (!string.IsNullOrEmpty(valor))
                return HelperString.RemoveDiacritics(valor).ToLower();
            return string.Empty;
        }
    }
}
