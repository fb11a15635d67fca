#region

using MelriRa.Infrastructure.Crosscutting.Attribute;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Documentário de exportação
    /// </summary>
    public enum DocumentoExportacao
    {
        /// <summary>
        /// Declaração de exportação
        /// </summary>
        [Descricao("Declaração de exportação")]
        DeclaracaoExportacao = 0,

        /// <summary>
        /// Declaração simplificada de exportação
        /// </summary>
        [Descricao("Declaração simplificada de exportação")]
        DeclaracaoSimplificadaExportacao = 1
    }
}
