/*
 * Field value holding a decimal, zero until set.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoDecimalDto : CampoDto
    {
        public decimal Valor { get; set; }
    }
}
