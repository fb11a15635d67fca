/*
 * Empty base class from which RegistroR02 and RegistroR03 derive, so both can be handled as one
 * type.
 */
using TalriBex.ServiceG5.Objects.RegistrosRz;
using TalriBex.ServiceG5.Types;
using TalriBex.ServiceG5.Objects.Ecfs;

namespace TalriBex.ServiceG5.Objects.RegistrosRz
{
    public class RegistroR
    {
    }
}
