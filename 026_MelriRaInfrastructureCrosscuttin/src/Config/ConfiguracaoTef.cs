/*
 * Holds the TEF type and the card administrator's reference and description as a data contract.
 * Criar starts empty, and each Com method sets one field and returns the same instance for
 * chaining. Whether TEF counts as set up depends on the type alone.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// TEF manager chosen for this terminal and the card administrator it settles with.
    /// </summary>
    [DataContract]
    public class ConfiguracaoTef
    {
        public static ConfiguracaoTef Criar() => new ConfiguracaoTef();

        [DataMember]
        public TipoTef Tipo { get; protected set; }

        [DataMember]
        public string AdministradoraCartaoReferencia { get; protected set; }

        [DataMember]
        public string AdministradoraCartaoDescricao { get; protected set; }

        public ConfiguracaoTef ComTipo(TipoTef tipo)
        {
            Tipo = tipo;
            return this;
        }

        public ConfiguracaoTef ComAdministradoraCartaoReferencia(string administradoraCartaoReferencia)
        {
            AdministradoraCartaoReferencia = administradoraCartaoReferencia;
            return this;
        }

        public ConfiguracaoTef ComAdministradoraCartaoDescricao(string administradoraCartaoDescricao)
        {
            AdministradoraCartaoDescricao = administradoraCartaoDescricao;
            return this;
        }

        /// <summary>
        /// Compares only Tipo, so a type with no card administrator still counts as configured. A
        /// fresh instance holds default(TipoTef) and reads as not configured only when that default
        /// equals NaoDefinido.
        /// </summary>
        public bool TefConfigurado => Tipo != TipoTef.NaoDefinido;
    }
}
