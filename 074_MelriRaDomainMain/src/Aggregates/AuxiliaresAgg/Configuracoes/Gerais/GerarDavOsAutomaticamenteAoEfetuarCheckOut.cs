/*
 * Holds one on/off setting on the Boleano base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using Tipos;

    public class GerarDavOsAutomaticamenteAoEfetuarCheckOut : Boleano
    {
        /// <summary>
        /// The base receives the flag plus fixed text stating that a DAV-OS is generated
        /// automatically at check-out.
        /// </summary>
        public GerarDavOsAutomaticamenteAoEfetuarCheckOut(bool valor)
            : base(valor, "Gerar DAV-OS automaticamente ao efetuar check-out")
        {
        }

        public GerarDavOsAutomaticamenteAoEfetuarCheckOut()
            : base()
        {
        }
    }
}
