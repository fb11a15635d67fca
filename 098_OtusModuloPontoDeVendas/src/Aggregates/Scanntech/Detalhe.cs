/*
 * Holds a condition, a benefit and three amounts: price, discount and amount to pay. Chained Com
 * methods set them on the current instance and return a copy from Build. Nothing here computes or
 * checks any relation among the amounts.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
{
    public class Detalhe
    {
        private Detalhe() { }

        public Detalhe(
            Condicao condicao,
            Beneficio beneficio,
            decimal preco,
            decimal desconto,
            decimal paga)
        {
            this.Condicao = condicao;
            this.Beneficio = beneficio;
            this.Preco = preco;
            this.Desconto = desconto;
            this.Paga = paga;
        }

        public Condicao Condicao { get; protected set; }

        public Beneficio Beneficio { get; protected set; }

        public decimal Preco { get; protected set; }

        public decimal Desconto { get; protected set; }

        public decimal Paga { get; protected set; }

        public static Detalhe Criar()
        {
            return new Detalhe();
        }

        public Detalhe ComCondicao(Condicao condicao)
        {
            this.Condicao = condicao;
            return this.Build();
        }

        public Detalhe ComBeneficio(Beneficio beneficio)
        {
            this.Beneficio = beneficio;
            return this.Build();
        }

        /// <summary>
        /// A null amount is stored as zero, so ComPreco(null) gives Preco 0; ComDesconto and
        /// ComValorAPagar do the same for Desconto and Paga.
        /// </summary>
        public Detalhe ComPreco(decimal? preco)
        {
            this.Preco = preco ?? decimal.Zero;
            return this.Build();
        }

        public Detalhe ComDesconto(decimal? desconto)
        {
            this.Desconto = desconto ?? decimal.Zero;
            return this.Build();
        }

        public Detalhe ComValorAPagar(decimal? valorAPagar)
        {
            this.Paga = valorAPagar ?? decimal.Zero;
            return this.Build();
        }

        /// <summary>
        /// Copies all five fields into a new instance; Condicao and Beneficio are shared by
        /// reference between the copies, not duplicated.
        /// </summary>
        public Detalhe Build()
        {
            return new Detalhe(
                this.Condicao,
                this.Beneficio,
                this.Preco,
                this.Desconto,
                this.Paga);
        }
    }
}
