using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Wraps the loaded Z reduction data for handlers after loading. No overload without arguments
    /// exists, so a caller must always pass the data.
    /// </summary>
    public class EcfDepoisCarregarDadosReducaoZEventArgs : EventArgs
    {
        /// <summary>
        /// Construtor da classe de evento dos dados da redução Z
        /// </summary>
        public EcfDepoisCarregarDadosReducaoZEventArgs(IEcfDadosReducaoZ dadosReducaoZ)
            : base()
        {
            // Stored as given with no null check; handlers must cope with a null DadosReducaoZ.
            DadosReducaoZ = dadosReducaoZ;
        }

        /// <summary>
        /// Dados da redução Z gerada
        /// </summary>
        public IEcfDadosReducaoZ DadosReducaoZ { get; protected set; }
    }
}
