/*
 * Sets up a single-selection combo box setting with its emit option fixed to DAV and its transfer
 * and print options disabled, matching the scheduling type setting.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class TipoLivroMovimentacaoCombustivel : ComboBox
    {
        public TipoLivroMovimentacaoCombustivel()
        {
            this.MultiSelect = false;
            this.Emitir = new Emitir(EmitirTipos.DAV);
            this.Transferir = new Transferir(TransferirTipos.Disabled);
            this.Impressao = new Impressao(ImpressaoTipos.Disabled);
        }
    }
}
