namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    /// <summary>
    /// Modelo Componente Valor da Prestação do Serviço {C06}
    /// </summary>
    public class ComponenteValorPrestacao
    {
        #region Construtor

        /// <summary>
        /// Used only by Criar, so a builder starts with a null name and a zero value.
        /// </summary>
        private ComponenteValorPrestacao() {
            
        }

        public ComponenteValorPrestacao(string nome, decimal valor) {
            this.Nome = nome;
            this.Valor = valor;
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Nome do componente que compõe o valor total da prestação do serviço de transporte {C07}
        /// </summary>
        public virtual string Nome { get; set; }
        /// <summary>
        /// Valor do componente  que compõe o valor total da prestação do serviço de transporte (em Reais) – valor do componente que compõe o ValorTotalPrestacaoServico {C09}
        /// </summary>
        public virtual decimal Valor { get; set; }
        #endregion

        #region Métodos

        public static ComponenteValorPrestacao Criar() {
            return new ComponenteValorPrestacao();
        }

        /// <summary>
        /// Changes this instance and returns it, so ComNome and ComValor can be chained in either
        /// order.
        /// </summary>
        public virtual ComponenteValorPrestacao ComNome(string nome) {
            this.Nome = nome;
            return this;
        }

        /// <summary>
        /// No check is made here, so a zero or negative value is kept as given.
        /// </summary>
        public virtual ComponenteValorPrestacao ComValor(decimal valor) {
            this.Valor = valor;
            return this;
        }

        /// <summary>
        /// Returns a separate instance, so later ComNome or ComValor calls on the builder do not
        /// change what was built.
        /// </summary>
        public virtual ComponenteValorPrestacao Build() {
            return new ComponenteValorPrestacao(this.Nome, this.Valor);
        }

        #endregion
    }
}
