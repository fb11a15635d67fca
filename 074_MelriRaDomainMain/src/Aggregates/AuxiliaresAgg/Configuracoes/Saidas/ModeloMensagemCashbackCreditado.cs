/*
 * Selecao setting for the message template used when cashback is credited. The full constructor
 * takes a reference and its display description along with the fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
public class ModeloMensagemCashbackCreditado : Selecao
{
    public ModeloMensagemCashbackCreditado(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para cashback creditado")
    {
    }

    public ModeloMensagemCashbackCreditado() : base("Modelo de mensagem para cashback creditado")
    {
    }
}
