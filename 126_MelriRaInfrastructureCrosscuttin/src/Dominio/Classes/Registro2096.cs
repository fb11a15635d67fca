/*
 * Builds one fixed-order text line of type 2096 from a product code, a unit, a quantity, a unit
 * value and a products value. Criar yields an empty record. Each Com method stores its value on
 * the instance it is called on and then returns a fresh copy built from all current values, so the
 * calls can be chained. ObterLinha then turns the values into the line.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro2096 : Interfaces.IRegistro
    {
        /// <summary>
        /// Private, so records start only from Criar. Every property keeps its default until a Com
        /// method sets it: zero for the decimals and null for the strings.
        /// </summary>
        private Registro2096()
        { }

        private Registro2096(string codigoproduto, string unidade, decimal quantidade, decimal valorunitario, decimal valorprodutos)
        {
            CodigoProduto = codigoproduto;
            Unidade = unidade;
            Quantidade = quantidade;
            ValorUnitario = valorunitario;
            ValorProdutos = valorprodutos;
        }

        public string Tipo { get { return "2096"; } }
        public string CodigoProduto { get; protected set; }
        public string Unidade { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public decimal ValorUnitario { get; protected set; }
        public decimal ValorProdutos { get; protected set; }

        /// <summary>
        /// Appends the type code and then each field through the Formatos helpers, in this exact
        /// order. The decimals are passed with 2 as the second argument, and the line ends with
        /// Formatos.Delimitador. Moving any call changes where that field sits in the output.
        /// </summary>
        public string ObterLinha()
        {
            string Linha = string.Empty;
            Linha += Formatos.FormatarAlfanumerico(Tipo);
            Linha += Formatos.FormatarAlfanumerico(CodigoProduto);
            Linha += Formatos.FormatarAlfanumerico(Unidade);
            Linha += Formatos.FormatarNumerico(Quantidade, 2);
            Linha += Formatos.FormatarNumerico(ValorUnitario, 2);
            Linha += Formatos.FormatarNumerico(ValorProdutos, 2);
            Linha += Formatos.Delimitador;

            return Linha;
        }

        public static Registro2096 Criar()
        {
            return new Registro2096();
        }

        protected Registro2096 Build()
        {
            return new Registro2096(CodigoProduto, Unidade, Quantidade, ValorUnitario, ValorProdutos);
        }

        public Registro2096 ComCodigoProduto(string codigoproduto)
        {
            CodigoProduto = codigoproduto;
            return Build();
        }

        public Registro2096 ComUnidade(string unidade)
        {
            Unidade = unidade;
            return Build();
        }

        public Registro2096 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Registro2096 ComValorUnitario(decimal valorunitario)
        {
            ValorUnitario = valorunitario;
            return Build();
        }

        public Registro2096 ComValorProdutos(decimal valorprodutos)
        {
            ValorProdutos = valorprodutos;
            return Build();
        }
    }
}
