using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the host to show a message or ask a question.
    /// </summary>
    public class TefExibirMensagemEventArgs : EventArgs
    {
        public TefExibirMensagemEventArgs(TefTipo.OperacaoMensagem tipo, string mensagem)
        {
            Tipo = tipo;
            Mensagem = mensagem;
        }

        public TefTipo.OperacaoMensagem Tipo { get; }

        public string Mensagem { get; }

        /// <summary>
        /// The answer; Nao unless the host says otherwise.
        /// </summary>
        public TefTipo.ResultadoMensagem Resultado { get; set; }
    }
}
