namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    /// <summary>
    /// Class for storing historical events for the "Check" action of 
    /// the closing <see cref="EstoqueFechamento"/> 
    /// </summary>
    public class HistoricoConferencia : Historico
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoConferencia"/> class.
        /// </summary>
        /// <param name="nomeUsuario">
        /// Name of the user who made the event.
        /// </param>
        public HistoricoConferencia(string nomeUsuario)
            : base(nomeUsuario)
        {}

        /// <inheritdoc/>
        public override string ObterHistorico()
        {
            // The time uses the "H" specifier, a 24-hour hour without a leading zero, with no
            // seconds. For example, 5 March 2024 at 09:07 reads "Conferido - 05/03/2024 9:07 -
            // Usuário: Ana.".
            return string.Format("Conferido - {0:dd/MM/yyyy H:mm} - Usuário: {1}.", Data, NomeUsuario);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoConferencia"/> class.
        /// </summary>
        public HistoricoConferencia()
        { }
    }
}
