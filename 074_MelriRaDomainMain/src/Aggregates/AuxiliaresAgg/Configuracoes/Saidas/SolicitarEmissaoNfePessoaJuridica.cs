/*
 * Boolean setting derived from Boleano whose label concerns prompting for NF-e issuance when a
 * legal entity is given.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarEmissaoNfePessoaJuridica : Boleano
    {
        public SolicitarEmissaoNfePessoaJuridica(bool valor) : base(valor, "Solicitar emissão de NF-e quando indicado pessoa jurídica") { }
        /// <summary>
        /// Starts the flag at false when no value is given.
        /// </summary>
        public SolicitarEmissaoNfePessoaJuridica() : base(false, "Solicitar emissão de NF-e quando indicado pessoa jurídica") { }
    }
}
