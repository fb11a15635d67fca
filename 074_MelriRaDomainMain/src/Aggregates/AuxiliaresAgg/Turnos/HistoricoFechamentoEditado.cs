namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    /// <summary>
    /// Class for storing historical events for the "Closing edit" action of 
    /// the closing <see cref="EstoqueFechamento"/> 
    /// </summary>
    public class HistoricoFechamentoEditado : Historico
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoFechamentoEditado"/> class.
        /// </summary>
        /// <param name="nomeUsuario">
        /// Name of the user who made the event.
        /// </param>
        public HistoricoFechamentoEditado(string nomeUsuario)
            : base(nomeUsuario)
        {}

        /// <inheritdoc/>
        public override string ObterHistorico()
        {
            // This label separates edits of the closing itself from the general "Editado" entry,
            // so keep the two texts distinct. An entry built with the parameterless constructor
            // prints "01/01/0001 0:00", since Data is never set.
            return string.Format(
                "Fechamento editado - {0:dd/MM/yyyy H:mm} - Usuário: {1}.", Data, NomeUsuario);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoFechamentoEditado"/> class.
        /// </summary>
        public HistoricoFechamentoEditado()
        { }
    }
}
