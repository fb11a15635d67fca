using System.ComponentModel;

namespace TalriBex.IxdeTor.Types
{
    /// <summary>
    /// Indicador de Arredondamento ou Truncamento do Total do Item
    /// </summary>
    public enum Iat
    {
        /// <summary>
        /// T = Truncamento
        /// </summary>
        [Description("T")]
        Truncamento,
        /// <summary>
        /// A = Arredondamento
        /// </summary>
        [Description("A")]
        Arredondamento,
    }
}
