namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente
{
    using MongoDB.Bson;

    /// <summary>
    /// Classe que representa a movimentação vinculada a um Vale Presente.
    /// </summary>
    public class ValePresenteMovimentacao
    {
        /// <summary>
        /// Construtor privado, usado por <see cref="Criar"/>.
        /// </summary>
        private ValePresenteMovimentacao()
        {
        }

        /// <summary>
        /// Only Build reaches this constructor, which copies the reference and the text without any
        /// validation.
        /// </summary>
        private ValePresenteMovimentacao(ObjectId movimentacaoreferencia, string movimentacaototext) : this()
        {
            // ObjectId is a value type, so each instance holds its own value of the reference.
            this.MovimentacaoReferencia = movimentacaoreferencia;
            this.MovimentacaoToText = movimentacaototext;
        }

        #region Campos
        /// <summary>
        /// Gets a referência da movimentação vinculada ao Vale Presente.
        /// </summary>
        /// <value>
        /// Referência da movimentação.
        /// </value>
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        /// <summary>
        /// Gets a descrição da movimentação vinculada ao Vale Presente.
        /// </summary>
        /// <value>
        /// O texto da movimentação.
        /// </value>
        public virtual string MovimentacaoToText { get; protected set; }

        #endregion

        #region Métodos de criação
        /// <summary>
        /// Cria uma nova instância a partir dos valores atuais.
        /// </summary>
        /// <returns>A nova instância criada.</returns>
        protected virtual ValePresenteMovimentacao Build()
        {
            // Both fields go into the new instance, so values from earlier chained ComX calls are
            // kept.
            return new ValePresenteMovimentacao(
                this.MovimentacaoReferencia,
                this.MovimentacaoToText);
        }

        /// <summary>
        /// Construtor em si. Cria-se uma nova entidade do tipo "ValePresenteMovimentacao".
        /// </summary>
        /// <returns>Retorna a entidade, com os valores default.</returns>
        public static ValePresenteMovimentacao Criar()
        {
            // MovimentacaoReferencia starts as the default ObjectId and MovimentacaoToText as
            // null.
            return new ValePresenteMovimentacao();
        }

        /// <summary>
        /// Setador do <see cref="MovimentacaoReferencia"/>.
        /// </summary>
        /// <param name="movimentacaoreferencia">A referência da movimentação vinculada ao Vale Presente.</param>
        /// <returns>Uma nova instância, com a propriedade setada.</returns>
        public virtual ValePresenteMovimentacao ComMovimentacaoReferencia(ObjectId movimentacaoreferencia)
        {
            // The caller's instance is changed before Build copies it, so it ends up holding the
            // same values as the returned copy.
            this.MovimentacaoReferencia = movimentacaoreferencia;
            return (ValePresenteMovimentacao)this.Build();
        }

        /// <summary>
        /// Setador da <see cref="MovimentacaoToText"/>.
        /// </summary>
        /// <param name="movimentacaototext">A descrição da movimentação vinculada ao Vale Presente.</param>
        /// <returns>Uma nova instância, com a propriedade setada.</returns>
        public virtual ValePresenteMovimentacao ComMovimentacaoToText(string movimentacaototext)
        {
            // Null or empty text is copied through with no check.
            this.MovimentacaoToText = movimentacaototext;
            return (ValePresenteMovimentacao)this.Build();
        }
        #endregion
    }
}
