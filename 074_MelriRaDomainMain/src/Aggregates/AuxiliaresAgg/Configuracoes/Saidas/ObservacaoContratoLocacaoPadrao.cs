/*
 * Selection setting choosing the default observation for rental DAV-OS; unlike the
 * message-template settings, neither constructor turns on the HTML editor.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ObservacaoContratoLocacaoPadrao : MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Selecao
    {
        public ObservacaoContratoLocacaoPadrao(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Observação padrão para DAV-OS locação")
        {
        }

        public ObservacaoContratoLocacaoPadrao()
        {
        }
    }
}
