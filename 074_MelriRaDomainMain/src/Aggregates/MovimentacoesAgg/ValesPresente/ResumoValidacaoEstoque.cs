/*
 * Holds a stock check summary: a description plus requested, in-stock and balance quantities as
 * decimals. Both constructors are private, so outside code gets an instance only through Criar.
 * Each Com method sets one property and returns the same instance, so calls can be chained. Build
 * copies the current values into a new instance through the four-argument constructor.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente
{
    public class ResumoValidacaoEstoque
    {
        public virtual string Descricao { get; set; }
        public virtual decimal QuantidadeSolicitada { get; set; }
        public virtual decimal QuantidadeEstoque { get; set; }
        public virtual decimal QuantidadeSaldo { get; set; }

        private ResumoValidacaoEstoque()
        {
        }

        public static ResumoValidacaoEstoque Criar()
        {
            return new ResumoValidacaoEstoque();
        }

        /// <summary>
        /// This changes the current instance instead of a copy, so every reference to it sees the
        /// new description.
        /// </summary>
        public virtual ResumoValidacaoEstoque ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual ResumoValidacaoEstoque ComQuantidadeSolicitada(decimal quantidadesolicitada)
        {
            QuantidadeSolicitada = quantidadesolicitada;
            return this;
        }

        public virtual ResumoValidacaoEstoque ComQuantidadeEstoque(decimal quantidadeestoque)
        {
            QuantidadeEstoque = quantidadeestoque;
            return this;
        }

        public virtual ResumoValidacaoEstoque ComQuantidadeSaldo(decimal quantidadesaldo)
        {
            QuantidadeSaldo = quantidadesaldo;
            return this;
        }

        private ResumoValidacaoEstoque(string descricao, decimal quantidadesolicitada, decimal quantidadeestoque, decimal quantidadesaldo) : this()
        {
            Descricao = descricao;
            QuantidadeSolicitada = quantidadesolicitada;
            QuantidadeEstoque = quantidadeestoque;
            QuantidadeSaldo = quantidadesaldo;
        }

        protected virtual ResumoValidacaoEstoque Build()
        {
            // The result is a separate object, so later Com calls on this instance do not change
            // it.
            return new ResumoValidacaoEstoque(Descricao, QuantidadeSolicitada, QuantidadeEstoque, QuantidadeSaldo);
        }
    }
}
