/*
 * Holds a Url and an Id that are set through a fluent chain. Criar starts with both null, and each
 * Com method writes its value onto the instance it is called on, then returns a separate copy made
 * by Build.
 */
namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class ImagemAnuncio
    {
        #region Properties

        public virtual string Url { get; protected set; }

        public virtual string Id { get; protected set; }
        #endregion Properties

        #region Constructors

        private ImagemAnuncio()
        {
        }

        private ImagemAnuncio(string url, string id)
        {
            Url = url;

            Id = id;
        }

        #endregion Constructors

        #region Methods

        public static ImagemAnuncio Criar()
        {
            return new ImagemAnuncio();
        }

        public virtual ImagemAnuncio Build()
        {
            return new ImagemAnuncio(Url, Id);
        }

        /// <summary>
        /// The receiver keeps the new Url too, while later Com calls on the returned copy leave the
        /// receiver unchanged.
        /// </summary>
        public virtual ImagemAnuncio ComUrl(string url)
        {
            Url = url;

            return this.Build();
        }

        public virtual ImagemAnuncio ComId(string id)
        {
            Id = id;

            return this.Build();
        }

        #endregion Methods
    }
}
