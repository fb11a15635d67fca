/*
 * Boolean setting derived from Boleano whose label concerns enabling item segmentation in quotes.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class UtilizarFuncionalidadeSegmentacaoItensOrcamento : Boleano
    {
        public UtilizarFuncionalidadeSegmentacaoItensOrcamento(bool valor) : base(valor, "Utilizar funcionalidade de segmentação dos itens no Orçamento")
        {
        }

        /// <summary>
        /// Starts the flag at false, so segmentation stays off unless the other constructor
        /// receives true.
        /// </summary>
        public UtilizarFuncionalidadeSegmentacaoItensOrcamento() : base(false, "Utilizar funcionalidade de segmentação dos itens no Orçamento")
        {
        }
    }
}
