/*
 * Holds a raw CFOP row with parsed views. Stock movement is true only for "sim". Credit use is
 * true when its flag is empty or "sim". The code defaults to 5102 when codigocfop is empty.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TCfop {
        public int controle { get; set; }
        public string descricaoabreviada { get; set; }
        public string descricaodetalhada { get; set; }
        public string movimentoestoque { get; set; }
        public string usacredito { get; set; }
        public string codigocfop { get; set; }
        public bool MovimentoEstoque => movimentoestoque.ToLower().Equals("sim");
        public bool UsaCredito => usacredito.IsNullOrEmpty() || usacredito.ToLower().Equals("sim");
        public int CodigoCfop => codigocfop.IsNotNullOrEmpty() ? codigocfop.ToInt() : 5102;
    }
}
