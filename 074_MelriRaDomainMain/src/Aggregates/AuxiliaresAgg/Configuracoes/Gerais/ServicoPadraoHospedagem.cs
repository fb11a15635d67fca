/*
 * Selection setting for a default lodging service, built from a reference, its description and the
 * fixed label "Serviço padrão".
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class ServicoPadraoHospedagem : Selecao
    {
        public ServicoPadraoHospedagem(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Serviço padrão") { }

        public ServicoPadraoHospedagem() : base()
        {
        }
    }
}
