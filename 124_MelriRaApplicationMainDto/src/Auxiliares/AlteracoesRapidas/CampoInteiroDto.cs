/*
 * Field value holding an integer, zero until set.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoInteiroDto : CampoDto
    {
        public int Valor { get; set; }
    }
}
