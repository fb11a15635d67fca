/*
 * Groups ticket products in a collection that starts empty and cannot be set to null.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Tickets
{
    public class ItemTicketDto
    {
        private IEnumerable<ProdutoTicketDto> produtos = new List<ProdutoTicketDto>();
        public IEnumerable<ProdutoTicketDto> Produtos 
        {
            get
            {
                return produtos;
            }
            set
            {
                produtos = value ?? throw new System.ArgumentNullException(nameof(Produtos));
            }
        }
    }
}
