/*
 * Field value holding free text in Informacao, empty until set.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoTextDto : CampoDto
    {
        public string Informacao { get; set; } = string.Empty;
    }
}
