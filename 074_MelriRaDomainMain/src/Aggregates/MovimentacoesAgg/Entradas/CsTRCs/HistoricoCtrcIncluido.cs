/*
 * Renders an inclusion entry as one line: label, then date and time, then user.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs
{
    public class HistoricoCtrcIncluido : HistoricoCtrc
    {
        public HistoricoCtrcIncluido(string nomeUsuario)
            : base(nomeUsuario)
        {

        }

        public HistoricoCtrcIncluido()
        {
        }

        public override string ObterHistorico()
        {
            // The label has an accented letter, so anything that stores or displays this text must
            // handle non-ASCII characters.
            return string.Format("Incluído - {0:dd/MM/yyyy H:mm} - Usuário: {1}.", Data, NomeUsuario);
        }
    }
}
