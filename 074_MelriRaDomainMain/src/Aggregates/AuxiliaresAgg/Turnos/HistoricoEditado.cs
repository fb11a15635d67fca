namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos
{
    /// <summary>
    /// Class for storing historical events for the "Edit" action of 
    /// the closing <see cref="EstoqueFechamento"/> 
    /// </summary>
    public class HistoricoEditado : Historico
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoEditado"/> class.
        /// </summary>
        /// <param name="nomeUsuario">
        /// Name of the user who made the event.
        /// </param>
        public HistoricoEditado(string nomeUsuario)
            : base(nomeUsuario)
        {}

        /// <inheritdoc/>
        public override string ObterHistorico()
        {
            // Same layout as the check entry, with only the leading label changed. A null user
            // name formats as empty text, which gives "Usuário: ." at the end. The date separators
            // follow the current culture, because no format provider is passed.
            return string.Format("Editado - {0:dd/MM/yyyy H:mm} - Usuário: {1}.", Data, NomeUsuario);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoEditado"/> class.
        /// </summary>
        public HistoricoEditado()
        { }
    }
}
