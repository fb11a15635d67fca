/*
 * Holds a yes/no setting on the Boleano base, labelled to use 40-column printouts for the lodging
 * printouts.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class UsarImpresso40ColunasHospedagens : Tipos.Boleano
    {
        public UsarImpresso40ColunasHospedagens(bool valor) : base(valor, "Usar impresso 40 colunas para impressos da hospedagem") { }

        public UsarImpresso40ColunasHospedagens() { }
    }
}
