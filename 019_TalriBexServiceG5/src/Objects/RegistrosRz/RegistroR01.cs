/*
 * Record with a fabrication number and a sequence number; unlike R02 and R03, it does not derive
 * from RegistroR.
 */
using TalriBex.ServiceG5.Objects.RegistrosRz;

namespace TalriBex.ServiceG5.Objects.RegistrosRz
{
    public class RegistroR01
    {
        public int Id { get; set; }

        public string NumeroFabricacao { get; set; }

        public int NumeroSequencial { get; set; }
    }
}
