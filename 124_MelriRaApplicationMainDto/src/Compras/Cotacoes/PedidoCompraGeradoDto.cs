/*
 * Carries a generated order's references, number and supplier name; ToText joins them, so Numero
 * 42 gives "Pedido 42 - " followed by the name.
 */
namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    public class PedidoCompraGeradoDto
    {
        public virtual string ParticipanteReferencia { get; set; } = string.Empty;

        public virtual string MovimentacaoReferencia { get; set; } = string.Empty;

        public virtual long Numero { get; set; }

        public virtual string NomeFornecedor { get; set; } = string.Empty;

        public virtual string ToText => $"Pedido {Numero} - {NomeFornecedor}";

    }

}
