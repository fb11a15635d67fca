/*
 * Builds the OUM line: the type code, an integer product code, a unit text, a decimal value and a
 * barcode text. Criar gives an object with every value at its default. Each Com method sets one
 * property on the current object and returns a new copy through Build. ObterLinha then formats the
 * four values in that order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    public class Oum : IRegistro
    {
        private Oum()
        {

        }

        /// <summary>
        /// Only Build calls this. The argument order must match what Build passes, because
        /// UnidadeMedida and CodigoBarras are both strings and the compiler would not catch them
        /// being swapped.
        /// </summary>
        private Oum(
            int codigoproduto,
            string unidademedida,
            decimal unidadeequivalentepadrao,
            string codigobarras)
        {
            CodigoProduto = codigoproduto;
            UnidadeMedida = unidademedida;
            UnidadeEquivalentePadrao = unidadeequivalentepadrao;
            CodigoBarras = codigobarras;
        }

        public string Tipo
        {
            get { return "OUM"; }
        }

        public int CodigoProduto { get; protected set; }

        public string UnidadeMedida { get; protected set; }

        public decimal UnidadeEquivalentePadrao { get; protected set; }

        public string CodigoBarras { get; protected set; }

        /// <summary>
        /// UnidadeEquivalentePadrao is the only decimal and goes through FormatarNumerico with 3.
        /// The product code is an int and goes through FormatarInteiro.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                +Formatos.FormatarInteiro(CodigoProduto)
                +Formatos.FormatarAlfanumerico(UnidadeMedida, 6)
                +Formatos.FormatarNumerico(UnidadeEquivalentePadrao, 3)
                +Formatos.FormatarAlfanumerico(CodigoBarras,20);
        }

        protected Oum Build()
        {
            return new Oum(
                 CodigoProduto,
                UnidadeMedida,
                UnidadeEquivalentePadrao,
                CodigoBarras);
        }

        public static Oum Criar()
        {
            return new Oum();
        }

        public Oum ComCodigoProduto(int codigoproduto)
        {
            CodigoProduto = codigoproduto;
            return Build();
        }

        public Oum ComUnidadeMedida(string unidademedida)
        {
            UnidadeMedida = unidademedida;
            return Build();
        }

        public Oum ComUnidadeEquivalentePadrao(decimal unidadeequivalentepadrao)
        {
            UnidadeEquivalentePadrao = unidadeequivalentepadrao;
            return Build();
        }

        public Oum ComCodigoBarras(string codigobarras)
        {
            CodigoBarras = codigobarras;
            return Build();
        }
    }
}
