/*
 * Declares the ComboBox setting AutoatendimentoRestaurante exposes as its scale finalization type;
 * construction only sets Self.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes {
    public class TipoFinalizacaoAutoatendimentoBalanca : ComboBox {
        public TipoFinalizacaoAutoatendimentoBalanca(): base() {
            this.Self = this;
        }
    }
}
