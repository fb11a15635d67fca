namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    using MongoDB.Bson;
    using System;
    using System.Runtime.CompilerServices;

    ///////////
    /// <summary>
    /// Implementação de AltaFactory
    /// </summary>
    ///
    ///////////
    public class AltaFactory : FactoryEntityBase<AltaFactory>
    {
        /// <summary>
        /// Fields the caller never sets stay at their defaults when Criar runs.
        /// </summary>
        private ObjectId veterinarioReferencia;
        private DateTime dataHora;
        private string relatorio;
        private string usuario;

        ///////////
        /// <summary>
        /// Seta referencia do veterinario.
        /// </summary>
        ///
        ///////////
        /// <param name="veterinarioReferencia">Reference do veterinario.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AltaFactory SetarVeterinarioReferencia(string veterinarioReferencia)
        {
            // The reference arrives as a string and is parsed. The boolean result of TryParse is
            // discarded, so a null or unparseable string is not reported. In that case the field
            // is still overwritten, with the default ObjectId rather than the earlier value.
            ObjectId.TryParse(veterinarioReferencia, out this.veterinarioReferencia);
            return this;
        }

        ///////////
        /// <summary>
        /// Setar data e hora da alta.
        /// </summary>
        ///
        ///////////
        /// <param name="dataHora">Data e Hora.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AltaFactory SetarDataHora(DateTime dataHora)
        {
            // Stored unchanged. The Kind of the DateTime passes through to Alta as given.
            this.dataHora = dataHora;
            return this;
        }

        ///////////
        /// <summary>
        /// Setar relatorio da alta.
        /// </summary>
        ///
        ///////////
        /// <param name="relatorio">Relatorio da alta</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AltaFactory SetarRelatorio(string relatorio)
        {
            // Each setter returns this so calls can be chained. Calling the same setter again
            // replaces the earlier value.
            this.relatorio = relatorio;
            return this;
        }

        ///////////
        /// <summary>
        /// Setar usuarios da alta.
        /// </summary>
        ///
        ///////////
        /// <param name="usuario">Nome do usuario que gerou a alta.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual AltaFactory SetarUsuario(string usuario)
        {
            this.usuario = usuario;
            return this;
        }

        ///////////
        /// <summary>
        /// Retorna uma nova instancia com todos valores passados.
        /// </summary>
        ///
        ///////////
        /// <returns>Entidade Alta</returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Alta Criar()
        {
            // Each call creates a new Alta from the current field values. Unlike
            // InutilizacaoFactory, it passes no Ativo, Versao or Id from the base factory.
            return new Alta(this.veterinarioReferencia, this.dataHora, this.relatorio, this.usuario);
        }
    }
}
