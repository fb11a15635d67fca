using System.ComponentModel;

namespace TalriBex.IxdeTor.Types
{
    /// <summary>
    /// Indicador de produção própria ou terceiros.
    /// </summary>
    public enum Ippt
    {
        /// <summary>
        /// P = Produção Própria. T = Produção Terceiros.
        /// </summary>
        [Description("P")]
        Proprio,
        /// <summary>
        /// P = Produção Própria. T = Produção Terceiros.
        /// </summary>
        [Description("T")]
        Terceiro
    }
}
