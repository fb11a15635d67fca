/*
 * Holds a product's barcode and description, built through Criar and chained Com calls that each
 * set a field on the receiver and return a new Produto copied by Build.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class Produto
    {
        /// <summary>
        /// Unlike in Item and Detalhe, the parameterless constructor is public, so a Produto can be
        /// created with both strings left null.
        /// </summary>
        public Produto()
        {
            
        }

        public Produto(string codigoBarras, string descricao)
        {
            CodigoBarras = codigoBarras;

            Descricao = descricao;
        }

        public virtual string CodigoBarras { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public static Produto Criar()
        {
            return new Produto();
        }

        public virtual Produto ComCodigoBarras(string codigoBarras)
        {
            CodigoBarras = codigoBarras;

            return Build();
        }

        public virtual Produto ComDescricao(string descricao)
        {
            Descricao = descricao;

            return Build();
        }

        public virtual Produto Build()
        {
            return new Produto(CodigoBarras, Descricao);
        }
    }
}
