namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Encapsula informações do evento ChamarRestaurante
    /// </summary>
    public class ChamarRestauranteEvent
    {
        /// <summary>
        /// Comanda selecionada para Balcão,Delivery,Retirada
        /// </summary>
        public string Comanda { get; protected set; }

        /// <summary>
        /// Construtor da classe ChamarRestauranteEvent
        /// </summary>
        /// <param name="comanda">Comanda selecionada para Balcão,Delivery,Retirada</param>
        public ChamarRestauranteEvent(string comanda)
        {
            // The comanda text is passed through unchanged. Its meaning for balcony, delivery or
            // pickup orders is up to subscribers.
            Comanda = comanda;
        }
    }
}
