/*
 * Data record holding an activity branch and a tax-regime code, both as values from the Types
 * namespace.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
    public class Emitente
    {
        public int Id { get; set; }

        public RamoDeAtividade RamoDeAtividade { get; set; }

        public CodigoDoRegimeTributario CodigoDoRegimeTributario { get; set; }
    }
}
