/*
 * Holds InscricaoFiscalImovel, CodigoCib and an EnderecoHistorico address, assembled through a
 * fluent builder. Criar returns an empty instance, the Com methods set values on that same
 * instance and return it, and Build copies them into a new instance through the protected
 * constructor. The parameterless constructor is private and the full one protected. Code outside
 * the class and its derived types can therefore obtain instances only through Criar and Build.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public partial class DadosImovel
    {
        #region Constructors

        /// <summary>
        /// As in the parameterless constructor, InternalOnValidate is called first, so it runs
        /// before any of the three values is assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DadosImovel(string inscricaoFiscalImovel, string codigoCib,
            PessoasHistorico.EnderecoHistorico endereco)
        {
            InternalOnValidate();
            InscricaoFiscalImovel = inscricaoFiscalImovel;
            CodigoCib = codigoCib;
            Endereco = endereco;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DadosImovel()
        {
            InternalOnValidate();
        }

        #endregion

        #region Properties

        public virtual string InscricaoFiscalImovel {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        public virtual string CodigoCib {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        public virtual PessoasHistorico.EnderecoHistorico Endereco {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set; }

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DadosImovel Criar()
        {
            return new DadosImovel();
        }

        /// <summary>
        /// Returns this same instance, so every setter in a chain writes to the object that Criar
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DadosImovel ComInscricaoFiscalImovel(string inscricaoFiscalImovel)
        {
            InscricaoFiscalImovel = inscricaoFiscalImovel;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DadosImovel ComCodigoCib(string codigoCib)
        {
            CodigoCib = codigoCib;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DadosImovel ComEndereco(PessoasHistorico.EnderecoHistorico endereco)
        {
            Endereco = endereco;
            return this;
        }

        /// <summary>
        /// The new instance keeps its own copies of the three references, so later Com calls on
        /// this builder leave it unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual DadosImovel Build()
        {
            return new DadosImovel(InscricaoFiscalImovel, CodigoCib, Endereco);
        }

        #endregion
    }
}
