using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    /// <summary>
    /// Class for storing historical events for the closing <see cref="EstoqueFechamento"/>
    /// </summary>
    public abstract class Historico
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Historico"/> class.
        /// </summary>
        /// <param name="nomeUsuario">
        /// Name of the user who made the event.
        /// </param>
        protected Historico(string nomeUsuario)
        {
            // The timestamp is taken from the local clock when the event object is built, not
            // passed in, so the recorded time is the creation moment. The parameterless
            // constructor leaves Data at DateTime.MinValue and NomeUsuario null.
            Data = DateTime.Now;
            NomeUsuario = nomeUsuario;
        }

        /// <summary>
        /// Gets the Data property
        /// </summary>
        public virtual DateTime Data { get; protected set; }

        /// <summary>
        /// Gets the NomeUsuario property
        /// </summary>
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Method to obtain what the event happened
        /// </summary>
        public abstract string ObterHistorico();

        /// <summary>
        /// Initializes a new instance of the <see cref="Historico"/> class.
        /// </summary>
        public Historico()
        {
        }
    }
}
