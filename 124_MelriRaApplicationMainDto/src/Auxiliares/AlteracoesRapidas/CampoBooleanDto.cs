/*
 * Field value holding a flag, true unless set otherwise.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.AlteracoesRapidas
{
    public class CampoBooleanDto : CampoDto
    {
        public bool Valor { get; set; } = true;
    }
}
