/*
 * Maps municipalities to InfMunCarrega loading-municipality entries that carry the municipality's
 * name and IBGE code. The collection method returns null, not an empty list, when there are no
 * municipalities.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Identificacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfMunCarregaMDFeProjection
    {
        #region Projections

        public static InfMunCarrega MorfarInfMunCarrega(this Municipio municipio)
        {
            // A null municipality gives a null entry, so a null element in the collection becomes
            // a null slot in the result instead of an exception.
            if (municipio.IsNull())
                return null;

            return InfMunCarrega.Criar()
                .ComxMunCarrega(municipio.Nome)
                .ComcMunCarrega(municipio.CodigoIbge);
        }

        #endregion

        #region Collections Projections

        public static List<InfMunCarrega> MorfarCollectionInfMunCarrega(this IEnumerable<Municipio> municipios)
        {
            // The source is materialised once, so Any and Select both run over the same list
            // without enumerating the source twice.
            var list = municipios.ToListEmptyWhenNull();

            if (!list.Any())
                return null;

            return list.Select(MorfarInfMunCarrega).ToList();
        }

        #endregion
    }
}
