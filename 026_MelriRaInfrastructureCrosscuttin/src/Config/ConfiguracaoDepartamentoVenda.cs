/*
 * Pairs a sales-department id with its name. Criar returns a fresh instance whose strings are null
 * until the Com methods fill them, each returning the same object.
 */
using System.Runtime.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Config
{
    /// <summary>
    /// Sales department of this terminal, by id and name.
    /// </summary>
    [DataContract]
    public class ConfiguracaoDepartamentoVenda
    {
        public static ConfiguracaoDepartamentoVenda Criar() => new ConfiguracaoDepartamentoVenda();

        [DataMember]
        public string DepartamentoVendaReferencia { get; protected set; }

        [DataMember]
        public string DepartamentoVendaDescricao { get; protected set; }

        /// <summary>
        /// Accepts any string, null included; keeping the id consistent with
        /// DepartamentoVendaDescricao is up to the caller.
        /// </summary>
        public ConfiguracaoDepartamentoVenda ComDepartamentoVendaReferencia(string departamentoVendaReferencia)
        {
            DepartamentoVendaReferencia = departamentoVendaReferencia;
            return this;
        }

        public ConfiguracaoDepartamentoVenda ComDepartamentoVendaDescricao(string departamentoVendaDescricao)
        {
            DepartamentoVendaDescricao = departamentoVendaDescricao;
            return this;
        }
    }
}
