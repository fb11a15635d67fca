/*
 * Holds a product's barcode and description. It can be filled through the constructor or fluently
 * from Criar, and each Com method sets one value on this instance and returns a copy made by
 * Build.
 */
namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
{
    public class Produto
    {
        public Produto()
        {
        }

        public Produto(string codigoBarras, string descricao)
        {
            CodigoBarras = codigoBarras;
            Descricao = descricao;
        }

        public string CodigoBarras { get; protected set; }
        public string Descricao { get; protected set; }

        public static Produto Criar()
        {
            return new Produto();
        }

        public Produto ComCodigoBarras(string codigoBarras)
        {
            CodigoBarras = codigoBarras;
            return Build();
        }

        public Produto ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        /// <summary>
        /// The chained copy carries every value set so far.
        /// </summary>
        public Produto Build()
        {
            return new Produto(CodigoBarras, Descricao);
        }
    }
}
