/*
 * Records a finished production-order entry: the quantity produced, its stock reference, the
 * parent stock reference and when it was completed.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    #region using

    using MongoDB.Bson;
    using System;
    #endregion

    public class EstoqueQuantidadeOrdemProducaoEntrada : EstoqueQuantidadeOrdemProducao
    {
        public virtual DateTime DataFinalizacao { get; set; }

        #region Construtores

        /// <summary>
        /// talvez não faça sentido um construtor default
        /// </summary>
        public EstoqueQuantidadeOrdemProducaoEntrada() : base()
        {
        }
        public EstoqueQuantidadeOrdemProducaoEntrada(decimal quantidade, ObjectId estoqueReferencia, ObjectId estoqueReferenciaParent) : base()
        {
            this.Quantidade = quantidade;
            this.EstoqueReferencia = estoqueReferencia;
            this.EstoqueReferenciaParent = estoqueReferenciaParent;
            // The completion time is read from the local clock at construction, not passed in; the
            // parameterless constructor leaves DataFinalizacao at default(DateTime) until it is
            // set.
            this.DataFinalizacao = System.DateTime.Now;
        }
        #endregion
    }
}
