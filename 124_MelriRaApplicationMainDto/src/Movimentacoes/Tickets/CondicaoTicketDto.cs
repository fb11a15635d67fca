/*
 * Wraps the ticket items in a collection that starts empty and cannot be set to null.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Tickets
{
    public class CondicaoTicketDto
    {
        private IEnumerable<ItemTicketDto> itens = new List<ItemTicketDto>();
        public IEnumerable<ItemTicketDto> Itens 
        {
            get
            {
                return itens;
            }
            set
            {
                // Rejecting null lets callers enumerate Itens without a null check; an empty
                // sequence is the only "no items" value.
                itens = value ?? throw new System.ArgumentNullException(nameof(Itens));
            }
        }
    }
}
