using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Evento ocorrido em um Erro de operação no ECF
    /// </summary>
    public class EcfErroEventArgs : EventArgs
    {
        /// <summary>
        /// Mensagem associada ao erro
        /// </summary>
        public string Mensagem { get; private set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public EcfErroEventArgs()
            : this(null) { }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="mensagem">Mensagem associada ao erro</param>
        public EcfErroEventArgs(string mensagem)
        {
            // The parameterless constructor leaves Mensagem null, so handlers must allow for a
            // null message before formatting or displaying it.
            Mensagem = mensagem;
        }
    }
}
