/*
 * Carries one product's balance row: internal code, description and NCM as strings, plus decimal
 * quantity, cost, unit price, total, ST-retained base and ST-retained value. The three string
 * properties start as empty strings and their setters reject null, so reads never return null. The
 * decimals are plain auto-properties with no validation or derivation.
 */
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class SaldoStRetidoProdutoDto
    {
        /// <summary>
        /// The setter throws ArgumentNullException on null, which keeps the non-null initial value
        /// of the backing field as the floor for every read.
        /// </summary>
        [AllowNull]
        public string CodigoInterno
        {
            get { return _codigoInterno; }
            set
            {
                if (value == null) throw new System.ArgumentNullException(nameof(value));
                _codigoInterno = value;
            }
        }
        [AllowNull]
        public string Descricao
        {
            get { return _descricao; }
            set
            {
                if (value == null) throw new System.ArgumentNullException(nameof(value));
                _descricao = value;
            }
        }


        [AllowNull]
        public string Ncm
        {
            get { return _Ncm; }
            set
            {
                if (value == null) throw new System.ArgumentNullException(nameof(value));
                _Ncm = value;
            }
        }
        public decimal Quantidade { get; set; }
        public decimal PrecoCusto { get; set; }
        public decimal PrecoUnitario { get; set; }
        /// <summary>
        /// Total is stored as given; nothing here computes it from Quantidade and PrecoUnitario or
        /// checks that they agree.
        /// </summary>
        public decimal Total { get; set; }
        public decimal BaseCalculoStRetido { get; set; }
        public decimal ValorStRetido { get; set; }

        private string _codigoInterno = string.Empty;
        private string _descricao = string.Empty;
        private string _Ncm = string.Empty;
    }
}
