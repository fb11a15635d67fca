using Otus.Infraestrutura.Models.Tiles;

namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que um TilePrincipal foi removido da tela principal.
    /// </summary>
    public class RemoveuTilePrincipalEvent
    {
        /// <summary>
        /// Obtém o Tile removido.
        /// </summary>
        public TilePrincipal Tile { get; protected set; }

        /// <summary>
        /// Construtor do evento. 
        /// </summary>
        /// <param name="tile">Tile que foi removido.</param>
        public RemoveuTilePrincipalEvent(TilePrincipal tile)
        {
            // Subscribers receive the tile that was removed from the main screen.
            Tile = tile;
        }
    }
}
