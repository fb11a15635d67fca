/*
 * Abstract base for the per-type editors that GerenciadorTicketDetalheViewModel swaps in. It holds
 * a Descricao text and an AtualizarDto hook that does nothing unless a subclass overrides it.
 */
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GerenciadorTickets.ViewModels
{
    public abstract class TipoTicketViewModel : ViewModelValidationBase
    {
        protected TipoTicketViewModel(string descricao)
        {
            Descricao = descricao;
        }

        public string Descricao { get; set; }

        public virtual void AtualizarDto(TicketDto ticketDto)
        {
        }
    }
}
