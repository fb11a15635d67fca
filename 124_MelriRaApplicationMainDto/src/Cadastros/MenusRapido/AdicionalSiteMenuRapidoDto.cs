/*
 * Immutable-by-constructor pair of description and price for an add-on shown on the site quick
 * menu.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    public class AdicionalSiteMenuRapidoDto
    {
        public AdicionalSiteMenuRapidoDto(string descricao, decimal preco)
        {
            Descricao = descricao;
            Preco = preco;
        }

        public string Descricao { get; set; }
        public decimal Preco { get; set; }
    }
}
