// ReSharper disable once CheckNamespace
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    /// <summary>
    /// Builder for RelatorioFavorito: each setter stores a value in a private property and returns
    /// this so calls chain, and Criar builds the entity, taking Id from EntityBaseFactory.
    /// </summary>
    public class RelatorioFavoritoFactory : EntityBaseFactory<RelatorioFavoritoFactory>
    {
        #region Construtores
        public RelatorioFavoritoFactory()
        {
            // Construtor usado pelo EntityBaseFactory
        }
        #endregion

        #region Setters
        /// <summary>
        /// The setters do no checking; a blank value only fails when Criar runs the entity's length
        /// checks.
        /// </summary>
        public virtual RelatorioFavoritoFactory SetarNomeRelatorio(string nomeRelatorio)
        {
            this.NomeRelatorio = nomeRelatorio;
            return this;
        }

        public virtual RelatorioFavoritoFactory SetarIdentificacaoModuloRelatorio(string identificacaoModuloRelatorio)
        {
            this.IdentificacaoModuloRelatorio = identificacaoModuloRelatorio;
            return this;
        }

        public virtual RelatorioFavoritoFactory SetarUsuarioReferencia(string usuarioReferencia)
        {
            this.UsuarioReferencia = usuarioReferencia;
            return this;
        }
        #endregion

        #region Criar
        /// <summary>
        /// Each call builds a new entity from the current values, so one configured factory can
        /// produce several instances with the same values and Id.
        /// </summary>
        public virtual RelatorioFavorito Criar()
        {
            return new RelatorioFavorito(NomeRelatorio, IdentificacaoModuloRelatorio, UsuarioReferencia, Id);
        }
        #endregion

        #region Atributos
        private string NomeRelatorio { get; set; }
        private string IdentificacaoModuloRelatorio { get; set; }
        private string UsuarioReferencia { get; set; }
        #endregion
    }
}
