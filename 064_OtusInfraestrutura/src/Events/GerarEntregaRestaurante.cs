using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;

namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Encapsula informações do evento GerarEntregaRestaurante
    /// </summary>
    public class GerarEntregaRestaurante
    {
        /// <summary>
        /// Dados do pedido recebido
        /// </summary>
        public ChamarDeliveryDto ChamarDelivery { get;  protected set; }

        /// <summary>
        /// Construtor da classe GerarEntregaRestaurante
        /// </summary>
        /// <param name="chamarDelivery">Dados do pedido recebido</param>
        public GerarEntregaRestaurante(ChamarDeliveryDto chamarDelivery)
        {
            // Subscribers receive the delivery request data as given.
            ChamarDelivery = chamarDelivery;
        }
    }
}
