/*
 * Holds a unit row; its Controle becomes the product's unit id.
 */
namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TUnidadeMedida {
        public int Controle { get; set; }
        public string Descricao { get; set; }
    }
}
