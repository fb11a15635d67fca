/*
 * Renders a cancellation entry as one line with the inherited timestamp and user name.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs
{
    public class HistoricoCtrcCancelado : HistoricoCtrc
    {
        public HistoricoCtrcCancelado(string nomeUsuario)
            : base(nomeUsuario)
        {

        }

        public HistoricoCtrcCancelado()
        {
        }

        public override string ObterHistorico()
        {
            // H is the 24-hour clock without padding, so 9:05 prints as 9:05, and '/' prints as
            // the current culture's date separator.
            return string.Format("Cancelado - {0:dd/MM/yyyy H:mm} - Usuário: {1}.", Data, NomeUsuario);
        }
    }
}
