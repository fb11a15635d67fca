/*
 * Names the two kinds of import declaration, with Portuguese labels carried in Description
 * attributes.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum DocumentoImportacao
    {
        [Description("Declaração de importação")]
        DeclaracaoImportacao,
        [Description("Declaração simplificada de importação")]
        DeclaracaoSimplificadaImportacao
    }
}
