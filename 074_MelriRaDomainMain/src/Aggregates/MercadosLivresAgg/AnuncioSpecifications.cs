/*
 * Builds Anuncio specifications that match when any of an anuncio's variations has an item id or
 * SKU in the given list. Each input drops null and empty entries and duplicates first, so ["A",
 * "", null, "A"] becomes ["A"]. An empty resulting list matches no anuncio.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public static class AnuncioSpecifications
    {
        public static ISpecification<Anuncio> PorItensVariacaoMercadoLivre(IEnumerable<string> idsItem)
        {
            // ToList runs once, so the lambda captures a fixed list instead of re-reading the
            // caller's sequence on each evaluation.
            var lista = HelperIEnumerable.ToListEmptyWhenNull(idsItem).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();

            return new DirectSpecification<Anuncio>(anuncio => anuncio.Variacoes.Any(variacao => lista.Contains(variacao.IdItemMercadoLivre)));
        }

        public static ISpecification<Anuncio> PorSkusVariacaoMercadoLivre(IEnumerable<string> skus)
        {
            var lista = HelperIEnumerable.ToListEmptyWhenNull(skus).Where(x => !string.IsNullOrEmpty(x)).Distinct().ToList();

            return new DirectSpecification<Anuncio>(anuncio => anuncio.Variacoes.Any(variacao => lista.Contains(variacao.Sku)));
        }
    }
}
