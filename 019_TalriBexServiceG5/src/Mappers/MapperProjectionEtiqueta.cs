/*
 * Builds Etiqueta objects from joined rows, each with its CamposEtiqueta. The field mapper reads
 * the same rows first, and its results are indexed by EtiquetaId. Each distinct label with a
 * positive height and width is then converted once and kept only if it has at least one field.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Mappers.Base.Etiquetas;
using TalriBex.ServiceG5.Objects.Etiquetas;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionEtiqueta : MapperProjection<Etiqueta>
    {
        private readonly MapperProjectionCampoEtiqueta _mapperProjectionCampoEtiqueta;

        public MapperProjectionEtiqueta()
        {
            _mapperProjectionCampoEtiqueta = new MapperProjectionCampoEtiqueta();
        }

        public override IEnumerable<Etiqueta> Map(IEnumerable<object[]> allObjs)
        {
            var tempListEtiquetas = new List<Etiqueta>();
            var campoEtiquetaLookup = _mapperProjectionCampoEtiqueta.Get(allObjs).ToLookup(x => x.EtiquetaId);

            // Size is checked before grouping. A row with height 0 is skipped, but a later row
            // with the same Id can still supply the label. The cast throws if the first column is
            // not an Etiqueta.
            var etiquetas = allObjs.Where(etiqueta =>
                                ((Etiqueta)etiqueta[0]).AlturaDaEtiqueta > 0 && ((Etiqueta)etiqueta[0]).LarguraDaEtiqueta > 0)
                            .GroupBy(etiqueta => ((Etiqueta)etiqueta[0]).Id)
               .Select(x => x.FirstOrDefault());

            foreach (var etiqueta in etiquetas)
            {
                var novaEtiqueta = etiqueta.To<Etiqueta>();
                novaEtiqueta.CamposEtiqueta = campoEtiquetaLookup[novaEtiqueta.Id].ToList();
                // A label whose Id has no entry in the lookup gets an empty list here and is left
                // out of the result.
                if (novaEtiqueta.CamposEtiqueta.Any())
                    tempListEtiquetas.Add(novaEtiqueta);
            }

            return tempListEtiquetas;
        }
    }
}
