/*
 * Holds a stock group row; its Controle becomes the product's sub-group id.
 */
namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TGrupoEstoque {
        public int Controle { get; set; }
        public string Grupo { get; set; }
    }
}
