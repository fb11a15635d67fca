/*
 * Flattens all query rows, keeps only CampoEtiqueta objects and returns one per Id, the first
 * occurrence, so repeats caused by joins disappear.
 */
namespace TalriBex.ServiceG5.Mappers.Base.Etiquetas
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.ServiceG5.Objects.Etiquetas;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionCampoEtiqueta : MapperBaseProjection<CampoEtiqueta>
    {
        public override IEnumerable<CampoEtiqueta> Get(IEnumerable<object[]> allObjs)
        {
            return allObjs.SelectMany(x => x).OfType<CampoEtiqueta>().GroupBy(x => x.Id).Select(x => x.FirstOrDefault());
        }
    }
}
