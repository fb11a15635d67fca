/*
 * Holds a label's height and width as virtual properties so EtiquetaDtoNull can fix both at zero.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    [KnownType(typeof(EtiquetaDtoNull))]
    public class EtiquetaDto
    {
        public virtual decimal Altura { get; set; }

        public virtual decimal Largura { get; set; }
    }
}
