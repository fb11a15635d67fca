namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{

    /// <summary>
    /// Base for stock quantities that come from production orders. Desmontado marks disassembly
    /// orders, which may be deleted so they stay out of queries.
    /// </summary>
    public abstract class EstoqueQuantidadeOrdemProducao : EstoqueQuantidadeTipo
    {
        /// <summary>
        /// quando for true pode ser excluido, para que ele não apareça na consulta
        /// são ordens de desmontada
        /// </summary>
        public virtual bool Desmontado { get; protected set; }
        #region Construtores

        /// <summary>
        /// talvez não faça sentido um construtor default
        /// </summary>
        public EstoqueQuantidadeOrdemProducao() : base()
        {
        }
        #endregion
    }
}
