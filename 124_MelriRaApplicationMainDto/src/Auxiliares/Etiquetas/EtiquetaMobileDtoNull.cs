/*
 * Null-object EtiquetaMobileDto; height and width read as zero even after assignment.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    public class EtiquetaMobileDtoNull : EtiquetaMobileDto
    {
        public override decimal Altura => decimal.Zero;

        public override decimal Largura => decimal.Zero;
    }
}
