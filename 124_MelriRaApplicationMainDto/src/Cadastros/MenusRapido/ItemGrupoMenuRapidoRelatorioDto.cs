/*
 * Holds one group item's description, reference and quantity range as plain report values, with
 * the strings starting empty.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class ItemGrupoMenuRapidoRelatorioDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string Referencia { get; set; } = string.Empty;
        public virtual decimal QuantidadeMinima { get; set; }
        public virtual decimal QuantidadeMaxima { get; set; }
    }
}
