using Otus.Infraestrutura.Models.Tiles;

namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que um Tile Principal foi adicionado à tela principal.
    /// </summary>
    public class AdicionouTilePrincipalEvent
    {
        /// <summary>
        /// Obtém o Tile adicionado.
        /// </summary>
        public TilePrincipal Tile { get; protected set; }

        /// <summary>
        /// Construtor do evento.
        /// </summary>
        /// <param name="tile">Tile adicionado.</param>
        public AdicionouTilePrincipalEvent(TilePrincipal tile)
        {
            // Subscribers receive the tile that was added to the main screen.
            Tile = tile;
        }
    }
}
