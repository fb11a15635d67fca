/*
 * Holds a ticket's condition, a discount and a promotion reference, and formats the discount as a
 * text line for display.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Tickets
{
    public class DetalheTicketDto
    {
        private CondicaoTicketDto condicao = new CondicaoTicketDto();
        public CondicaoTicketDto Condicao 
        {
            get
            {
                return condicao;
            }
            set
            {
                // The default CondicaoTicketDto has an empty item list, so Condicao.Itens is
                // enumerable even when nothing was assigned.
                condicao = value ?? throw new ArgumentNullException(nameof(Condicao));
            }
        }
        public decimal Desconto { get; set; } = 0m;
        private string promocaoReferencia = string.Empty;
        public string PromocaoReferencia 
        {
            get
            {
                return promocaoReferencia;
            }
            set
            {
                promocaoReferencia = value ?? throw new System.ArgumentNullException(nameof(PromocaoReferencia));
            }
        }
        /// <summary>
        /// Produces text only for a positive discount. Desconto 10 yields a newline followed by
        /// "Desconto: 10%", formatted with the current culture. A value of 0 or below yields an
        /// empty string, so no line is added.
        /// </summary>
        public string DescontoToText => Desconto > 0 ? $"{Environment.NewLine}Desconto: {Desconto}%" : string.Empty;
    }
}
