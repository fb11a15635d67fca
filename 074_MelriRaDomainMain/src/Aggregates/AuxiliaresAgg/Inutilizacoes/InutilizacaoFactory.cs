namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes
{
    using MongoDB.Bson;
    using System.Runtime.CompilerServices;

    ///////////
    /// <summary>
    /// Implementação de InutilizacaoFactory
    /// </summary>
    ///
    ///////////
    public class InutilizacaoFactory : FactoryEntityBase<InutilizacaoFactory>
    {
        /// <summary>
        /// Every field keeps its type default until its setter is called: zero for the numbers,
        /// null for the strings and the default ObjectId for the references. Criar does not check
        /// that any setter was called.
        /// </summary>
        private int ano;
        private string cnpj;
        private int codigoIbgeUf;
        private int modelo;
        private string serie;
        /// <summary>
        /// The range runs from numeracaoInicial to numeracaoFinal. Nothing here checks that the
        /// start is not after the end, and nothing checks for negative values.
        /// </summary>
        private long numeracaoInicial;
        private long numeracaoFinal;
        private string justificativa;
        private string nomeUsuario;
        private ObjectId movimentacaoReferencia;
        private ObjectId empresaReferencia;

        /////////
        /// <summary>
        /// Setar nome do usuário que efetuou a inutilização.
        /// </summary>
        ///
        /////////
        /// <param name="nomeUsuario">Nome do usuário que efetuou a inutilização.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            // Each setter stores its value and returns the same factory, so calls can be chained
            // in any order. A later call to the same setter overwrites the earlier value.
            this.nomeUsuario = nomeUsuario;
            return this;
        }

        /////////
        /// <summary>
        /// Setar reference da empresa.
        /// </summary>
        ///
        /////////
        /// <param name="empresaReferencia">Reference da empresa.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            // The reference is stored as given, with no parsing. This differs from AltaFactory,
            // which takes a string and parses it.
            this.empresaReferencia = empresaReferencia;
            return this;
        }

        /////////
        /// <summary>
        /// Setar o CNPJ da empresa emissora.
        /// </summary>
        ///
        /////////
        /// <param name="cnpj">CNPJ da empresa emissora.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarCnpj(string cnpj)
        {
            // The value is stored unchanged. No formatting or digit check is done here.
            this.cnpj = cnpj;
            return this;
        }

        /////////
        /// <summary>
        /// Setar código do IBGE da UF.
        /// </summary>
        ///
        /////////
        /// <param name="codigoIbgeUf">Código do IBGE da UF.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarCodigoIbgeUf(int codigoIbgeUf)
        {
            this.codigoIbgeUf = codigoIbgeUf;
            return this;
        }

        /////////
        /// <summary>
        /// Setar ano de emissão.
        /// </summary>
        ///
        /////////
        /// <param name="ano">ano de emissão</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarAno(int ano)
        {
            // Stored as given. No range is enforced for the year.
            this.ano = ano;
            return this;
        }

        /////////
        /// <summary>
        /// Setar modelo de NFe.
        /// </summary>
        ///
        /////////
        /// <param name="modelo">Modelo do NFe</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarModelo(int modelo)
        {
            // This value is what the PorNFe and PorNFCe filters in InutilizacaoSpecification
            // compare against, with 55 and 65. Any other value matches neither filter.
            this.modelo = modelo;
            return this;
        }

        /////////
        /// <summary>
        /// Setar serie.
        /// </summary>
        ///
        /////////
        /// <param name="serie">Serie.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarSerie(string serie)
        {
            this.serie = serie;
            return this;
        }

        /////////
        /// <summary>
        /// Setar número inicial.
        /// </summary>
        ///
        /////////
        /// <param name="numeracaoInicial">Número inicial.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarNumeroInicial(long numeracaoInicial)
        {
            // The value is a long, the same type as numeracaoFinal, so both ends of the range
            // share one type.
            this.numeracaoInicial = numeracaoInicial;
            return this;
        }

        /////////
        /// <summary>
        /// Setar número final.
        /// </summary>
        ///
        /////////
        /// <param name="numeracaoFinal">Número final.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarNumeroFinal(long numeracaoFinal)
        {
            this.numeracaoFinal = numeracaoFinal;
            return this;
        }

        /////////
        /// <summary>
        /// Setar a justificativa.
        /// </summary>
        ///
        /////////
        /// <param name="justificativa">Justificativa.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarJustificativa(string justificativa)
        {
            // Stored as given, including null or empty text.
            this.justificativa = justificativa;
            return this;
        }

        /////////
        /// <summary>
        /// Setar reference da movimentação.
        /// </summary>
        ///
        /////////
        /// <param name="movimentacaoReferencia">Reference da movimentação.</param>
        ///
        /////////
        /// <returns></returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual InutilizacaoFactory SetarMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            this.movimentacaoReferencia = movimentacaoReferencia;
            return this;
        }

        /////////
        /// <summary>
        /// Retorna uma nova instancia com todos valores passados.
        /// </summary>
        ///
        /////////
        /// <returns>Entidade Inutilizacao</returns>
        ///
        /////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Inutilizacao Criar()
        {
            // The constructor argument order differs from the field order here: the company
            // reference comes first, and Ativo, Versao and Id from the base factory come last.
            // Keep this call in step if the Inutilizacao constructor changes. Each call builds a
            // new entity from the values held at that moment, so one factory can produce several
            // entities.
            return new Inutilizacao(this.empresaReferencia, this.cnpj, this.codigoIbgeUf, this.ano, this.modelo, this.serie, this.numeracaoInicial, this.numeracaoFinal, this.justificativa, this.nomeUsuario, this.movimentacaoReferencia, this.Ativo, this.Versao, this.Id);
        }
    }
}
