/*
 * Marks an EFD-Contribuições submission as an original file (0) or a rectifying one (1).
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum FinalidadeEfdContribuicao
    {
        [Description("Remessa de arquivo original")]
        ArquivoOriginal,
        [Description("Remessa de arquivo retificador")]
        ArquivoRetificador
    }
}
