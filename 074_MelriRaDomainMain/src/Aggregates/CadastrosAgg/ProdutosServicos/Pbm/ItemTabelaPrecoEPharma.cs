using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Pbm
{
    public class ItemTabelaPrecoEPharma
    {
        private readonly string _codigoBarras;
        private readonly string _descricao;
        private readonly decimal _precoMaximoConsumidor;
        private readonly decimal _precoVenda;

        public ItemTabelaPrecoEPharma(string codigoBarras, string descricao, decimal precoMaximoConsumidor, decimal precoVenda)
        {
            _codigoBarras = codigoBarras;
            // Accents are removed once at construction, so Descricao always returns the stripped
            // text.
            _descricao = HelperString.RemoveDiacritics(descricao); //o pbm nao aceita caracter especial como "í"
            _precoMaximoConsumidor = precoMaximoConsumidor;
            _precoVenda = precoVenda;
        }

        public ItemTabelaPrecoEPharma() { }

        public virtual string CodigoBarras
        {
            get
            {
                return _codigoBarras;
            }
        }

        public virtual string Descricao
        {
            get
            {
                return _descricao;
            }
        }

        public virtual decimal PrecoMaximoConsumidor
        {
            get
            {
                return _precoMaximoConsumidor;
            }
        }

        public virtual decimal PrecoVenda
        {
            get
            {
                return _precoVenda;
            }
        }

        public virtual string CodigoCategoria
        {
            get
            {
                // The category is always eight zeros, filling the final fixed-width field.
                return "00000000";
            }
        }

        /// <summary>
        /// Retorna a linha que sera usado no arquivo de pbm dos itens que iram sem incluidos
        /// 0 = Codigo barras: 13 digitos (se n preencher até 13 caracteres, preenche a esquerda com zeros)
        /// 13 = Descrição: 40 digitos string (se não preecher com espaço até 40 caracteres)
        /// 53 = Preco máximo consumidor: 10 digitos, padrão monetário.  Preencher com zeros a esquerda.
        ///      Para ponto decimal introduzir no número sem limitador.
        /// 63 = Preço de venda: 10 digitos, padrão monetário.  Preencher com zeros a esquerda.
        ///      Para ponto decimal introduzir no número sem limitador.
        /// 73 = Código de categoria: 08 digitos preenchidos com zeros
        /// -------------------------------------------------------------------------------
        /// Os itens no total devem ter 80 caracteres (Layout fino)
        /// -------------------------------------------------------------------------------
        /// </summary>
        public virtual string Obter()
        {
            // Builds the fixed-width line in this order: barcode, description, maximum consumer
            // price, sale price, category. Each price is formatted with eight integer and two
            // decimal digits and the separator removed. For example, 12.5 becomes "00000012.50"
            // and then "0000001250". Both "." and "," are stripped, so either culture separator is
            // dropped. A value of 100,000,000 or more, or a negative one, produces a longer field
            // and shifts every later column.
            return string.Concat(
                HelperString.CopiarTexto(CodigoBarras, 13).PadLeft(13, '0'),
                HelperString.CopiarTexto(Descricao, 40).PadRight(40),
                PrecoMaximoConsumidor.ToString("00000000.00").Replace(".", "").Replace(",", ""),
                PrecoVenda.ToString("00000000.00").Replace(".", "").Replace(",", ""),
                CodigoCategoria);
        }
    }
}
