namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ValesPresente
{
    using MongoDB.Bson;

    /// <summary>
    /// Classe que representa os campos necessários quando um Vale Presente for quitado.
    /// </summary>
    public class ValePresenteQuitacao
    {
        /// <summary>
        /// Construtor privado, usado por <see cref="Criar"/>.
        /// </summary>
        private ValePresenteQuitacao()
        {
        }

        /// <summary>
        /// Only Build reaches this constructor, which copies both values unchanged. This type has
        /// no timestamp, so repeated Build calls give equal copies.
        /// </summary>
        private ValePresenteQuitacao(ObjectId parcelaReferencia, string documentoToText) : this()
        {
            // The value is an ObjectId struct, so the copy holds its own value and does not share
            // it with the source.
            this.ParcelaReferencia = parcelaReferencia;
            this.DocumentoToText = documentoToText;
        }

        #region Campos
        /// <summary>
        /// Gets a referência da parcela que quitou o Vale Presente.
        /// </summary>
        /// <value>
        /// Referência da parcela de quitação.
        /// </value>
        public virtual ObjectId ParcelaReferencia { get; protected set; }

        /// <summary>
        /// Gets a descrição do documento que quitou o Vale Presente.
        /// </summary>
        /// <value>
        /// O texto do documento de quitação.
        /// </value>
        public virtual string DocumentoToText { get; protected set; }

        #endregion

        #region Métodos de criação
        /// <summary>
        /// Cria uma nova instância a partir dos valores atuais.
        /// </summary>
        /// <returns>A nova instância criada.</returns>
        protected virtual ValePresenteQuitacao Build()
        {
            // Both fields are copied, so chaining ComParcelaReferencia and then ComDocumentoToText
            // carries both values into the last instance.
            return new ValePresenteQuitacao(
                this.ParcelaReferencia,
                this.DocumentoToText);
        }

        /// <summary>
        /// Construtor em si. Cria-se uma nova entidade do tipo "ValePresenteQuitacao".
        /// </summary>
        /// <returns>Retorna a entidade, com os valores default.</returns>
        public static ValePresenteQuitacao Criar()
        {
            // ParcelaReferencia starts as the default ObjectId and DocumentoToText as null until
            // the setters run.
            return new ValePresenteQuitacao();
        }

        /// <summary>
        /// Setador do <see cref="ParcelaReferencia"/>.
        /// </summary>
        /// <param name="parcelaReferencia">A referência da parcela que quitou o Vale Presente.</param>
        /// <returns>Uma nova instância, com a propriedade setada.</returns>
        public virtual ValePresenteQuitacao ComParcelaReferencia(ObjectId parcelaReferencia)
        {
            // The caller's instance changes as well. The returned copy is a distinct object with
            // equal values.
            this.ParcelaReferencia = parcelaReferencia;
            return (ValePresenteQuitacao)this.Build();
        }

        /// <summary>
        /// Setador do <see cref="DocumentoToText"/>.
        /// </summary>
        /// <param name="documentoToText">A descrição do documento que quitou o Vale Presente.</param>
        /// <returns>Uma nova instância, com a propriedade setada.</returns>
        public virtual ValePresenteQuitacao ComDocumentoToText(string documentoToText)
        {
            // This also changes the caller's instance, not just the returned copy. Null is
            // accepted and copied through as it is.
            this.DocumentoToText = documentoToText;
            return (ValePresenteQuitacao)this.Build();
        }
        #endregion
    }
}
