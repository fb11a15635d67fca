namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    /// <summary>
    /// Classe de parametro de nfse usada pelo servidor.
    /// </summary>
    public class ParametrosNfseNacional
    {
        /// <summary>
        /// Construtor para configuração de nfse
        /// </summary>
        public ParametrosNfseNacional(bool homologado, bool ambienteNacional)
        {
            Homologado = homologado;
            AmbienteNacional = ambienteNacional;
        }

        /// <summary>
        /// Construtor para configuração de nfse
        /// </summary>
        public ParametrosNfseNacional()
        {

        }

        /// <summary>
        /// Both flags stay false when the parameterless constructor is used, and only the
        /// two-argument constructor can set them from outside.
        /// </summary>
        public virtual bool Homologado
        {
            get;
            protected set;
        }
        public virtual bool AmbienteNacional
        {
            get;
            protected set;
        }
    }
}
