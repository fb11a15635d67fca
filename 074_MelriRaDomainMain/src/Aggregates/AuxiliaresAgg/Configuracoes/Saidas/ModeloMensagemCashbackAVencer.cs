/*
 * Selecao setting choosing the message template for cashback about to expire. It is built from a
 * reference plus its description, or with only the label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
public class ModeloMensagemCashbackAVencer : Selecao
{
    public ModeloMensagemCashbackAVencer(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para cashback a vencer")
    {
    }

    public ModeloMensagemCashbackAVencer() : base("Modelo de mensagem para cashback a vencer")
    {
    }
}
