/*
 * Holds the page layout values read through EtiquetaConfiguracaoDto.Pagina: column count, width,
 * height and four margins. KnownType registers PaginaDtoNull for data-contract serialization.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    [KnownType(typeof(PaginaDtoNull))]
    public class PaginaDto
    {
        public virtual int Colunas { get; set; }

        public virtual decimal Largura { get; set; }

        public virtual decimal Altura { get; set; }

        public virtual decimal MargemEsquerda { get; set; }

        public virtual decimal MargemDireita { get; set; }

        public virtual decimal MargemSuperior { get; set; }

        public virtual decimal MargemInferior { get; set; }
    }
}
