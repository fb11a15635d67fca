namespace Otus.Infraestrutura.Events
{
    /// <summary>
    /// Evento que informa que a Logo deve ser ocultada ou não.
    /// </summary>
    public class OcultarLogo
    {
        /// <summary>
        /// Construtor do evento.
        /// </summary>
        /// <param name="ocultar">Flag de controle da ocultação da logo.</param>
        public OcultarLogo(bool ocultar)
        {
            // true hides the logo and false shows it.
            Ocultar = ocultar;
        }

        /// <summary>
        /// Obtém se a Logo deve ser ocultada.
        /// </summary>
        public bool Ocultar { get; protected set; }
    }
}
