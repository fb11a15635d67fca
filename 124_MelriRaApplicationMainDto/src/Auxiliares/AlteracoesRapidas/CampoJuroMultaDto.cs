/*
 * Field value holding Percentual, DiasCarencia and TipoCalculo, all zero until set.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoJuroMultaDto : CampoDto
    {
        public decimal Percentual { get; set; }
        public int DiasCarencia { get; set; }
        public int TipoCalculo { get; set; }
    }
}
