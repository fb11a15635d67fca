/*
 * Converts payment components from the domain aggregate into Comp objects of the DFe manifest
 * classes, either one at a time or as a list built through the single-item converter.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class CompProjection
    {
        public static Comp Morfar(this ComponentePagamentoMdfe componente)
        {
            // Tipo is cast to int before it reaches the builder.
            return Comp
                .Criar()
                .ComTipo((int)componente.Tipo)
                .ComValor(componente.Valor)
                .ComDescricao(componente.Descricao);
        }

        public static IEnumerable<Comp> MorfarCollection(this IEnumerable<ComponentePagamentoMdfe> componentes)
        {
            // An empty sequence gives null rather than an empty list; otherwise the list is built
            // eagerly with ToList.
            if (!componentes.Any())
                return null;

            return componentes.Select(componente => componente.Morfar()).ToList();
        }
    }
}
