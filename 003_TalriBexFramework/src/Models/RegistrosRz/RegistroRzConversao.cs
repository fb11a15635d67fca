/*
 * Empty base class that gives the R02 and R03 conversion types a common type.
 */
namespace TalriBex.Framework.Models.RegistrosRz
{
    public class RegistroRzConversao
    {
    }
}
