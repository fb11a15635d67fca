/*
 * Carries a supplier's offer for one quotation item, matched by ItemCotacaoReferencia. It gives
 * the price, minimum quantity, sales multiple, offered brand and delivery days.
 */
namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    public class PropostaItemDto
    {
        public virtual string ItemCotacaoReferencia { get; set; } = string.Empty;
        /// <summary>
        /// Starts as true, so an offer counts as available unless it is set otherwise.
        /// </summary>
        public virtual bool Disponivel { get; set; } = true;
        public virtual decimal PrecoUnitario { get; set; }
        public virtual decimal QuantidadeMinima { get; set; }
        public virtual decimal MultiploVenda { get; set; }
        public virtual string MarcaOfertada { get; set; } = string.Empty;
        public virtual int PrazoEntregaDias { get; set; }
        public virtual string Observacao { get; set; } = string.Empty;
    }
}
