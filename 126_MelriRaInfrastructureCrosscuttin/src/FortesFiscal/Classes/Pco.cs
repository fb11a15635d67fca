/*
 * Builds the PCO line from the type code, an integer product code and two decimal values,
 * Quantidade and Perda. Criar gives an object with every value at zero. Each Com method sets one
 * property on the current object and returns a new copy through Build. ObterLinha then formats the
 * three values in that order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    public class Pco : IRegistro
    {
        private Pco()
        {
          
        }

        private Pco(
            int codigoproduto,
            decimal quantidade,
            decimal perda
            )
        {
            CodigoProduto = codigoproduto;
            Quantidade = quantidade;
            Perda = perda;
        }

        public string Tipo
        {
            get { return "PCO"; }
        }

        public int CodigoProduto { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal Perda { get; protected set; }

        /// <summary>
        /// Quantidade and Perda both use FormatarNumerico but with different second arguments, 4
        /// and 2, so the two terms cannot be swapped without changing the line. A freshly created
        /// object yields 0 for all three values.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                +Formatos.FormatarInteiro(CodigoProduto)
                +Formatos.FormatarNumerico(Quantidade, 4)
                +Formatos.FormatarNumerico(Perda, 2);
        }

        protected Pco Build()
        {
            return new Pco(CodigoProduto, Quantidade, Perda);
        }

        public static Pco Criar()
        {
            return new Pco();
        }

        public Pco ComCodigoProduto(int codigoproduto)
        {
            CodigoProduto = codigoproduto;
            return Build();
        }

        public Pco ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Pco ComPerda(decimal perda)
        {
            Perda = perda;
            return Build();
        }
    }
}
