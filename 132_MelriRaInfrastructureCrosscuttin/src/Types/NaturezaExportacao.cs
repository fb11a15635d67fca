#region

using MelriRa.Infrastructure.Crosscutting.Attribute;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types
{
    /// <summary>
    /// Natureza de exportação
    /// </summary>
    public enum NaturezaExportacao
    {
        /// <summary>
        /// Exportação direta
        /// </summary>
        [Descricao("Exportação direta")]
        Direta = 0,

        /// <summary>
        /// Exportação indireta
        /// </summary>
        [Descricao("Exportação indireta")]
        Indireta = 1
    }
}
