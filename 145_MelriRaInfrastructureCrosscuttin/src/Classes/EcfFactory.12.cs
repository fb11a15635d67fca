/*
 * Declares part of the event surface of the generic EcfFactory, whose T must implement
 * IEcfMarcaFactory and have a parameterless constructor. Most events come in Antes/Depois pairs
 * around an operation, and only the Depois events for sangria and suprimento carry typed
 * arguments.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory
        where T : IEcfMarcaFactory, new()
    {
        #region Eventos

        /// <summary>
        /// Typed with EcfDepoisEmitirSangriaEventArgs, so handlers receive operation-specific data
        /// rather than plain EventArgs.
        /// </summary>
        public event EventHandler<EcfDepoisEmitirSangriaEventArgs>          DepoisEmitirSangriaEvent;
        public event EventHandler                                           AntesEmitirSuprimentoEvent;
        public event EventHandler<EcfDepoisEmitirSuprimentoEventArgs>       DepoisEmitirSuprimentoEvent;
        /// <summary>
        /// The events from here on use plain EventHandler, so handlers receive only the sender and
        /// EventArgs, with no operation data.
        /// </summary>
        public event EventHandler                                           AntesAcionarGavetaEvent;
        public event EventHandler                                           DepoisAcionarGavetaEvent;
        public event EventHandler                                           AntesCadastrarAliquotaEvent;
        public event EventHandler                                           DepoisCadastrarAliquotaEvent;
        public event EventHandler                                           AntesCadastrarEspeciePagamentoEvent;
        public event EventHandler                                           DepoisCadastrarEspeciePagamentoEvent;
        public event EventHandler                                           AntesCadastrarTotalizadorNaoFiscalEvent;
        public event EventHandler                                           DepoisCadastrarTotalizadorNaoFiscalEvent;
        #endregion
    }
}
