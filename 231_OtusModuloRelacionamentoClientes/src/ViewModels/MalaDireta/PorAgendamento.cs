/*
 * Mailing-list type that selects recipients by appointment, under code 6.
 */
namespace Otus.Modulo.RelacionamentoClientes.ViewModels.MalaDireta
{
    public class PorAgendamento : Tipo
    {
        public override int Codigo => 6;

        public override string Descricao => "Agendamento";
    }
}
