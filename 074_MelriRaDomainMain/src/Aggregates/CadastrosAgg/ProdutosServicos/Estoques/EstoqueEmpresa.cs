namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    #region using
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    #endregion

    /// <summary>
    /// Pairs a stock record with the company that holds it, so both can be passed through a
    /// transaction as one value.
    /// </summary>
    public class EstoqueEmpresa
    {
        #region propriedades
        /// <summary>
        /// persistencia do estoque de algum produto existente na empresa ativa
        /// </summary>
        private readonly Estoque estoque;
        /// <summary>
        /// qual empresa estamos falando
        /// </summary>
        private readonly Pessoa empresa;
        /// <summary>
        /// o estoque que vai ser utilizado sempre em uma transação
        /// nos momentos em que a transação não necessita consultar o
        /// estoque e a empresa, podemos prescindir da quantidade de heap verificado.
        /// este VO encapsula esses objetos que são utilizados algumas vezes apenas
        /// </summary>
        public virtual Estoque Estoque
        {
            get
            {
                return estoque;
            }
        }

        public virtual Pessoa Empresa
        {
            get
            {
                return empresa;
            }
        }
        #endregion

        #region Construtores
        /// <summary>
        /// Neither argument is checked, so either one may be null.
        /// </summary>
        public EstoqueEmpresa(Estoque estoque, Pessoa empresa) : this()
        {
            this.estoque = estoque;
            this.empresa = empresa;
        }
        /// <summary>
        /// Both the stock record and the company stay null.
        /// </summary>
        public EstoqueEmpresa() : base()
        {

        }
        #endregion
    }
}
