/*
 * Holds a condition, a benefit and three decimal amounts: price, discount and amount to pay.
 * Besides the full constructor, it can be built by starting from Criar and chaining Com methods.
 * Each Com method writes its value onto the receiver, then returns a fresh copy from Build. So
 * every step both changes the previous object and hands on a new one that carries all values set
 * so far.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class Detalhe
    {
        private Detalhe()
        {
            
        }

        public Detalhe(
            Condicao condicao, 
            Beneficio beneficio, 
            decimal preco,
            decimal desconto,
            decimal paga)
        {
            Condicao = condicao;
            Beneficio = beneficio;
            Desconto = desconto;
            Paga = paga;
            Preco = preco;
        }

        public virtual Condicao Condicao { get; protected set; }

        public virtual Beneficio Beneficio { get; protected set; }

        public virtual decimal Preco { get; protected set; }

        public virtual decimal Desconto { get; protected set; }

        public virtual decimal Paga { get; protected set; }

        public static Detalhe Criar()
        {
            return new Detalhe();
        }

        public virtual Detalhe ComCondicao(Condicao condicao)
        {
            Condicao = condicao;

            return Build();
        }

        public virtual Detalhe ComBeneficio(Beneficio beneficio)
        {
            Beneficio = beneficio;

            return Build();
        }

        /// <summary>
        /// Null becomes zero here and in the other two amount setters, so ComPreco(null) sets Preco
        /// to 0 instead of keeping an earlier price.
        /// </summary>
        public virtual Detalhe ComPreco(decimal? preco)
        {
            Preco = preco ?? decimal.Zero;

            return Build();
        }

        public virtual Detalhe ComDesconto(decimal? desconto)
        {
            Desconto = desconto ?? decimal.Zero;

            return Build();
        }

        public virtual Detalhe ComValorAPagar(decimal? valorAPagar)
        {
            Paga = valorAPagar ?? decimal.Zero;

            return Build();
        }

        public virtual Detalhe Build()
        {
            return new Detalhe(Condicao, Beneficio, Preco, Desconto, Paga);
        }
    }
}
