/*
 * Holds the chosen numbering sequence for lodgings as a reference and its description, on the
 * SelecaoSequenciaMovimentacao base.
 */
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class SequenciaHospedagem : Tipos.SelecaoSequenciaMovimentacao
    {
        public SequenciaHospedagem(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para hospedagem") { }

        public SequenciaHospedagem() { }
    }
}
