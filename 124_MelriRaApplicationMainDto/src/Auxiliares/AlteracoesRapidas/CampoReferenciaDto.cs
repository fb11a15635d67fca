/*
 * Field value holding a single reference string, empty until set.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoReferenciaDto : CampoDto
    {
        public string Referencia { get; set; } = string.Empty;
    }
}
