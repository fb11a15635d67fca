namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    /// <summary>
    ///     Factory for Detalhes
    /// </summary>
    public class Detalhe
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Default constructor for serialization
        /// </summary>
        private Detalhe()
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="Detalhe" /> class
        /// </summary>
        /// <param name = "condicao">The condição</param>
        /// <param name = "desconto">The desconto</param>
        /// <param name = "promocaoReferencia">The Referência da promoção</param>
        public Detalhe(Condicao condicao, decimal desconto, string promocaoReferencia)
            : this()
        {
            this.Desconto = desconto;
            this.Condicao = condicao;
            this.PromocaoReferencia = promocaoReferencia;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Obtém as condições das detalhes
        /// </summary>
        public virtual Condicao Condicao { get; protected set; }

        /// <summary>
        ///     Obtém o desconto utilizado no detalhe
        /// </summary>
        public virtual decimal Desconto { get; protected set; }

        /// <summary>
        ///     Obtém a referência da promoção usada
        /// </summary>
        public virtual string PromocaoReferencia { get; protected set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Cria uma instância de <see cref="Detalhe" />
        /// </summary>
        /// <returns>The criar.</returns>
        public static Detalhe Criar()
        {
            // Starts a blank seed with Condicao unset, Desconto 0 and PromocaoReferencia unset;
            // the Com* methods then fill it in and each returns a fresh copy.
            return new Detalhe();
        }

        /// <summary>
        /// The com condição.
        /// </summary>
        /// <param name="condicao">
        /// The condição.
        /// </param>
        /// <returns>
        /// The <see cref="Detalhe"/>.
        /// </returns>
        public virtual Detalhe ComCondicao(Condicao condicao)
        {
            // Mutates this instance and then returns a new copy, so the caller's object and the
            // returned one both carry the new Condicao but are distinct instances.
            this.Condicao = condicao;
            return this.Build();
        }

        /// <summary>
        /// The com desconto.
        /// </summary>
        /// <param name="desconto">
        /// The desconto.
        /// </param>
        /// <returns>
        /// The <see cref="Detalhe"/>.
        /// </returns>
        public virtual Detalhe ComDesconto(decimal? desconto)
        {
            // A null discount is stored as 0, so a Detalhe never holds a missing discount; for
            // example ComDesconto(null) yields Desconto 0.
            this.Desconto = desconto ?? 0;
            return this.Build();
        }

        /// <summary>
        /// The com promocao referencia.
        /// </summary>
        /// <param name="promocaoReferencia">
        /// The promocao referencia.
        /// </param>
        /// <returns>
        /// The <see cref="Detalhe"/>.
        /// </returns>
        public virtual Detalhe ComPromocaoReferencia(string promocaoReferencia)
        {
            // Null or empty references are stored as given; no check is made here.
            this.PromocaoReferencia = promocaoReferencia;
            return this.Build();
        }

        /// <summary>
        ///     Constrói um detalhe
        /// </summary>
        /// <returns>The build.</returns>
        public virtual Detalhe Build()
        {
            // Copies the current three values into a new Detalhe, so later Com* calls on the
            // source do not change instances already built.
            return new Detalhe(this.Condicao, this.Desconto, this.PromocaoReferencia);
        }

        #endregion
    }
}
