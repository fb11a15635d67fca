/*
 * Holds a settings group with a directory, a StatusComanda and flags for generating pre-sale and
 * table/customer-account files.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class Catraca : GrupoConfiguracaoServidor
    {
        /// <summary>
        /// Only Diretorio has a public setter; the other members are set through protected setters.
        /// </summary>
        public virtual string Diretorio { get; set; }

        public virtual StatusComanda StatusComanda { get; protected set; }

        public virtual bool GerarArquivosPreVenda { get; protected set; }

        public virtual bool GerarArquivosMesaContaCliente { get; protected set; }

        public Catraca()
        {
        }
    }
}
