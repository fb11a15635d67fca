using System;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public partial class EcfFactory<T> : IEcfFactory
        where T : IEcfMarcaFactory, new()
    {
        #region Events 
        /// <summary>
        /// Após cancelar item de um cupom ou comprovante nao fiscal nao vinculado
        /// </summary>
        public event EventHandler<EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs> DepoisCancelarItemComprovanteNaoFiscalEvent;

        /// <summary>
        /// Ocorre antes de abrir o comprovante de crédito ou débito
        /// </summary>
        public event EventHandler AntesAbrirComprovanteCreditoDebitoEvent;

        /// <summary>
        /// Ocorre depois de abrir o comprovante de crédito ou débito
        /// </summary>
        public event EventHandler<EcfDepoisAbrirComprovanteCreditoDebitoEventArgs> DepoisAbrirComprovanteCreditoDebitoEvent;

        /// <summary>
        /// Ocorre antes de imprimir o comprovante de crédito ou débito
        /// </summary>
        public event EventHandler AntesImprimirComprovanteCreditoDebitoEvent;

        /// <summary>
        /// Ocorre depois de imprimir o comprovante de crédito ou débito
        /// </summary>
        public event EventHandler DepoisImprimirComprovanteCreditoDebitoEvent;

        /// <summary>
        /// Ocorre antes de fechar o comprovante de crédito ou débito
        /// </summary>
        public event EventHandler AntesFecharComprovanteCreditoDebitoEvent;

        /// <summary>
        /// Ocorre depois de fechar o comprovante de crédito ou débito
        /// </summary>
        public event EventHandler<DataHoraEventArgs> DepoisFecharComprovanteCreditoDebitoEvent;

        /// <summary>
        /// Ocorre antes de emitir a leitura X
        /// </summary>
        public event EventHandler AntesEmitirLeituraXEvent;

        /// <summary>
        /// Ocorre depois de emitir a leitura X
        /// </summary>
        public event EventHandler<EcfDepoisEmitirLeituraXEventArgs> DepoisEmitirLeituraXEvent;

        /// <summary>
        /// Ocorre antes de emitir a redução Z
        /// </summary>
        public event EventHandler<EcfAntesEmitirReducaoZEventArgs> AntesEmitirReducaoZEvent;

        /// <summary>
        /// Ocorre depois de emitir a redução Z
        /// </summary>
        public event EventHandler<EcfDepoisEmitirReducaoZEventArgs> DepoisEmitirReducaoZEvent;
        #endregion
    }
}
