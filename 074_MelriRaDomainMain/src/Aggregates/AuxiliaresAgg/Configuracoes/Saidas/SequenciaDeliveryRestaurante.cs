/*
 * Holds one sequence choice on the SelecaoSequenciaMovimentacao base, built from a reference, its
 * description and a fixed label, or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SequenciaDeliveryRestaurante : SelecaoSequenciaMovimentacao
    {
        public SequenciaDeliveryRestaurante(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Sequência de numeração para entregas (Delivery) lançadas pelo módulo Restaurante")
        {
        }

        /// <summary>
        /// Passes itself to the inherited SetValorPadrao to apply the default.
        /// </summary>
        public SequenciaDeliveryRestaurante()
        {
            SetValorPadrao(this);
        }
    }
}
