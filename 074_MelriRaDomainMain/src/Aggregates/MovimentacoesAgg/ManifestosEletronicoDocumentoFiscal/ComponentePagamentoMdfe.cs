/*
 * Builds a payment component from a type, a value and a description. Criar starts from an empty
 * instance. Each Com method sets one property on the receiver and then returns a fresh copy
 * through Build. So after Criar().ComTipo(t).ComValor(10m), the first instance has only Tipo set,
 * while the returned object carries both Tipo and 10.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    using Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;

    public class ComponentePagamentoMdfe
    {
        public virtual TipoComponentePagamentoEnum Tipo { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual string Descricao { get; protected set; }

        private ComponentePagamentoMdfe() { }

        private ComponentePagamentoMdfe(TipoComponentePagamentoEnum tipo, decimal valor, string descricao)
        {
            this.Tipo = tipo;
            this.Valor = valor;
            this.Descricao = descricao;
        }

        /// <summary>
        /// Copies the three current values into a new instance, so later Com calls on the result
        /// leave the receiver unchanged.
        /// </summary>
        protected virtual ComponentePagamentoMdfe Build()
        {
            return new ComponentePagamentoMdfe(Tipo, Valor, Descricao);
        }

        public static ComponentePagamentoMdfe Criar()
        {
            return new ComponentePagamentoMdfe();
        }

        public virtual ComponentePagamentoMdfe ComTipo(TipoComponentePagamentoEnum tipo)
        {
            this.Tipo = tipo;
            return Build();
        }

        public virtual ComponentePagamentoMdfe ComValor(decimal valor)
        {
            this.Valor = valor;
            return Build();
        }

        public virtual ComponentePagamentoMdfe ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return Build();
        }
    }
}
