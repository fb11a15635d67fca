/*
 * Flat row pairing an item's codes and description with a company name, a cost price, a sale price
 * and an integer Ordem. Strings start empty and numbers start at zero.
 */
#nullable disable

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ProdutoServicoPrecoEmpresaDto
    {
        private string _codigoInterno = string.Empty;
        private string _codigoBarras = string.Empty;
        private string _descricao = string.Empty;
        private string _empresa = string.Empty;
        /// <summary>
        /// Both decimal fields default to 0, so an unset price reads as 0 and cannot be told apart
        /// from a real zero price.
        /// </summary>
        private decimal _precoCusto;
        private decimal _precoVenda;
        /// <summary>
        /// Ordem holds whatever integer the caller assigns and defaults to 0; nothing here sorts by
        /// it or checks it.
        /// </summary>
        private int _ordem;

        public string CodigoInterno
        {
            get => _codigoInterno;
            set => _codigoInterno = value;
        }

        public string CodigoBarras
        {
            get => _codigoBarras;
            set => _codigoBarras = value;
        }

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }

        public string Empresa
        {
            get => _empresa;
            set => _empresa = value;
        }

        public decimal PrecoCusto
        {
            get => _precoCusto;
            set => _precoCusto = value;
        }

        public decimal PrecoVenda
        {
            get => _precoVenda;
            set => _precoVenda = value;
        }

        public int Ordem
        {
            get => _ordem;
            set => _ordem = value;
        }
    }
}
