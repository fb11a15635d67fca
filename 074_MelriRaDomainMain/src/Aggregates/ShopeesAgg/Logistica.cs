/*
 * Holds the settings of one Logistica entry, set through a fluent chain. Criar starts with every
 * property at its default: null, 0, 0m or false. Each Com method writes its value onto the
 * instance it is called on, then returns a separate copy made by Build. A chain therefore
 * continues on the copies, while each earlier instance keeps the values set on it.
 */
namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    public class Logistica
    {
        #region Properties

        public virtual string Nome { get; protected set; }

        public virtual int IdTamanho { get; protected set; }

        public virtual decimal TaxaEnvio { get; protected set; }

        public virtual bool Ativo { get; protected set; }

        public virtual int IdTransportadora { get; protected set; }

        public virtual bool FreteGratis { get; protected set; }

        public virtual bool Selecionada { get; protected set; }

        #endregion Properties

        #region Constructors

        private Logistica()
        {
        }

        /// <summary>
        /// Only Build calls this; the parameters map one-to-one onto the properties in declaration
        /// order.
        /// </summary>
        private Logistica(string nome, int idTamanho, decimal taxaEnvio, bool ativo, int idTransportadora, bool freteGratis, bool selecionada)
        {
            Nome = nome;

            IdTamanho = idTamanho;

            TaxaEnvio = taxaEnvio;

            Ativo = ativo;

            IdTransportadora = idTransportadora;

            FreteGratis = freteGratis;

            Selecionada = selecionada;
        }

        #endregion Constructors

        #region Methods

        public static Logistica Criar()
        {
            return new Logistica();
        }

        /// <summary>
        /// Copies all seven properties into a new instance, so later changes to either instance do
        /// not reach the other.
        /// </summary>
        public virtual Logistica Build()
        {
            return new Logistica(Nome, IdTamanho, TaxaEnvio, Ativo, IdTransportadora, FreteGratis, Selecionada);
        }

        public virtual Logistica ComNome(string nome)
        {
            Nome = nome;

            return this.Build();
        }

        public virtual Logistica ComIdTamanho(int idTamanho)
        {
            IdTamanho = idTamanho;

            return this.Build();
        }

        public virtual Logistica ComTaxaEnvio(decimal taxaEnvio)
        {
            TaxaEnvio = taxaEnvio;

            return this.Build();
        }

        public virtual Logistica ComAtivo(bool ativo)
        {
            Ativo = ativo;

            return this.Build();
        }

        public virtual Logistica ComIdTransportadora(int idTransportadora)
        {
            IdTransportadora = idTransportadora;

            return this.Build();
        }

        public virtual Logistica ComFretegratis(bool freteGratis)
        {
            FreteGratis = freteGratis;

            return this.Build();
        }

        /// <summary>
        /// Like the other Com methods, this changes the current instance before copying it, so any
        /// other reference to this instance also sees the new Selecionada.
        /// </summary>
        public virtual Logistica ComSelecionada(bool selecionada)
        {
            Selecionada = selecionada;

            return this.Build();
        }
     

        #endregion Methods
    }
}
