/*
 * Null-object PaginaMobileDto returned by default from EtiquetaConfiguracaoMobileDto.Pagina. Every
 * dimension, margin and the column count read as zero, and values set through the inherited
 * setters are ignored on read.
 */
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Main.Dto.Auxiliares.Etiquetas
{
    public class PaginaMobileDtoNull : PaginaMobileDto
    {
        public override int Colunas => 0;

        public override decimal Largura => decimal.Zero;

        public override decimal Altura => decimal.Zero;

        public override decimal MargemEsquerda => decimal.Zero;

        public override decimal MargemDireita => decimal.Zero;

        public override decimal MargemSuperior => decimal.Zero;

        public override decimal MargemInferior => decimal.Zero;
    }
}
