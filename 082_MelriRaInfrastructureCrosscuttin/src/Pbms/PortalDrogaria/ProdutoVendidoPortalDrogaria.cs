/*
 * Describes one sold item for Portal Drogaria. It can be built from raw values or from a
 * ProdutoAutorizado, in which case PrecoFarmacia becomes PrecoBruto and PrecoUnitario becomes
 * PrecoLiquido. The package type is always "U" and the complementary data is always empty. Obter
 * copies the current values into a dynamic object.
 */
using System.Dynamic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria {
    public class ProdutoVendidoPortalDrogaria : IProdutoVendido {
        public ProdutoVendidoPortalDrogaria(string barras, int quantidade, decimal precoBruto, decimal precoLiquido, int numeroItem) {
            CodigoBarras = barras;
            Quantidade = quantidade;
            PrecoBruto = precoBruto;
            PrecoLiquido = precoLiquido;
            NumeroItem = numeroItem;
        }

        /// <summary>
        /// Only barcode, quantity and the two prices are taken from the authorized product. The
        /// caller supplies the item number.
        /// </summary>
        public ProdutoVendidoPortalDrogaria(ProdutoAutorizado produtoAutorizado, int numeroItem) {
            CodigoBarras = produtoAutorizado.CodigoBarras;
            Quantidade = produtoAutorizado.Quantidade;
            PrecoBruto = produtoAutorizado.PrecoFarmacia;
            PrecoLiquido = produtoAutorizado.PrecoUnitario;
            NumeroItem = numeroItem;
        }

        public string CodigoBarras { get; }

        public string TipoEmbalagem => "U";

        public int Quantidade { get; }

        public decimal PrecoBruto { get; }

        /// <summary>
        /// This is the only settable property, so the net price can be changed after construction.
        /// Obter then returns the new value.
        /// </summary>
        public decimal PrecoLiquido { get; set; }

        public string DadosComplementares => string.Empty;

        public int NumeroItem { get; }

        /// <summary>
        /// The values are copied at call time into an ExpandoObject whose member names match the
        /// properties. Changes made to the item after this call do not appear in the returned
        /// object.
        /// </summary>
        public object Obter() {
            dynamic returnObject = new ExpandoObject();

            returnObject.CodigoBarras = CodigoBarras;
            returnObject.Quantidade = Quantidade;
            returnObject.PrecoBruto = PrecoBruto;
            returnObject.PrecoLiquido = PrecoLiquido;
            returnObject.NumeroItem = NumeroItem;
            returnObject.DadosComplementares = DadosComplementares;
            returnObject.TipoEmbalagem = TipoEmbalagem;

            return returnObject;
        }
    }
}
