using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Where an order item stands on the kitchen panel; the panel receives it as its description.
    /// </summary>
    public enum SituacaoItemPedidoRestaurante
    {
        [Descricao("Recebido")]
        Recebido = 0,
        [Descricao("Impresso")]
        Impresso = 1,
        [Descricao("Em preparo")]
        EmPreparo = 2,
        [Descricao("Preparado")]
        Preparado = 3,
        [Descricao("Entregue")]
        Entregue = 4,
        [Descricao("Cancelado")]
        Cancelado = 5,
        [Descricao("Estornado")]
        Estornado = 6,
        [Descricao("Cancelado na mesa/conta")]
        CanceladoMesaConta = 7
    }
}
