/*
 * Deduplicates InformacaoCampoPersonalizado rows by Id and links each one to the
 * CampoPersonalizado read from the same row's objects.
 */
namespace TalriBex.ServiceG5.Mappers.Base.CamposPersonalizados
{
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.Framework.Helpers;
    using TalriBex.ServiceG5.Objects.CamposPersonalizados;
    using System.Collections.Generic;
    using System.Linq;

    public class MapperProjectionInformacaoCampoPersonalizado : MapperBaseProjection<InformacaoCampoPersonalizado>
    {
        public override IEnumerable<InformacaoCampoPersonalizado> Get(IEnumerable<object[]> allObjs)
        {
            // Filtering runs after grouping, so if the first instance of an Id has null or empty
            // Informacao, that Id is dropped even when a later duplicate carries text.
            return allObjs.SelectMany(x => x).OfType<InformacaoCampoPersonalizado>()
                        .GroupBy(x => x.Id).Select(x => x.FirstOrDefault()).Where(x => !string.IsNullOrEmpty(x.Informacao));
        }

        public override InformacaoCampoPersonalizado Map(InformacaoCampoPersonalizado informacaoCampoPersonalizado, params object[] objects)
        {
            // Builds the field definition from this row's objects and overwrites whatever the
            // property held before.
            informacaoCampoPersonalizado.CampoPersonalizado = objects.To<CampoPersonalizado>();

            return informacaoCampoPersonalizado;
        }
    }
}
