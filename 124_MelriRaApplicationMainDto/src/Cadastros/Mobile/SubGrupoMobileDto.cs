/*
 * Subgroup sent to mobile clients, flattened with its group's description as text.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    public class SubGrupoMobileDto : EntityDto
    {
        public string Descricao { get; set; } = string.Empty;

        public string GrupoDescricao { get; set; } = string.Empty;
    }
}
