/*
 * Null-object EtiquetaDto whose height and width always read as zero, whatever is assigned.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    public class EtiquetaDtoNull : EtiquetaDto
    {
        public override decimal Altura => decimal.Zero;

        public override decimal Largura => decimal.Zero;
    }
}
