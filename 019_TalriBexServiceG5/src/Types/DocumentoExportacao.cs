/*
 * Names the two kinds of export declaration, with Portuguese labels carried in Description
 * attributes.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum DocumentoExportacao
    {
        [Description("Declaração de exportação")]
        DeclaracaoExportacao,
        [Description("Declaração simplificada de exportação")]
        DeclaracaoSimplificadaExportacao
    }
}
