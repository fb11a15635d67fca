/*
 * Links a supplier code, a stock code and a supplier product code.
 */
using System.Linq;
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class For_Estoque
    {
        private string _codEstoque;
        public string CodFornecedor { get; set; }

        public string CodEstoque
        {
            get => _codEstoque;
            // An all-digit value goes through ToInt and back to text, and any other value is
            // stored as given. An empty string counts as all digits because All is true on an
            // empty sequence, and a null value throws inside All.
            set => _codEstoque = value.All(char.IsDigit) ? value.ToInt().ToString() : value;
        }

        public string CodProdutoFornecedor { get; set; }
    }
}
