/*
 * Renders an edit entry as one line in the same format as the cancellation entry.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs
{
    public class HistoricoCtrcEditado : HistoricoCtrc
    {
        public HistoricoCtrcEditado(string nomeUsuario)
            : base(nomeUsuario)
        {

        }

        public HistoricoCtrcEditado()
        {
        }

        public override string ObterHistorico()
        {
            // An entry built with the parameterless constructor prints 01/01/0001 0:00 and an
            // empty user name.
            return string.Format("Editado - {0:dd/MM/yyyy H:mm} - Usuário: {1}.", Data, NomeUsuario);
        }
    }
}
