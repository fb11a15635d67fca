/*
 * Sets up a combo box setting that allows only one selection, emits as DAV, and keeps both
 * transfer and printing disabled from construction.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class TipoAgendamento : ComboBox
    {
        public TipoAgendamento()
        {
            this.MultiSelect = false;
            this.Emitir = new Emitir(EmitirTipos.DAV);
            this.Transferir = new Transferir(TransferirTipos.Disabled);
            this.Impressao = new Impressao(ImpressaoTipos.Disabled);
        }
    }
}
