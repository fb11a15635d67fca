/*
 * Field value pairing a code and a description; Codigo starts at -1.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoCodigoDescricaoDto : CampoDto
    {
        public int Codigo { get; set; } = -1;
        public string Descricao { get; set; } = string.Empty;
    }
}
