/*
 * Medicine category: similar, generic, or ethical/brand, with Similar at 0 and so the default.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoMedicamento
    {
        [Description("Similar")]
        Similar = 0,
        [Description("Genérico")]
        Generico = 1,
        [Description("Ético ou de marca")]
        EticoOuDeMarca = 2,
    }
}
