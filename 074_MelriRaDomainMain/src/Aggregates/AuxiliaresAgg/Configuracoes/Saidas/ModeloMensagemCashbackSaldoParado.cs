/*
 * Selecao setting choosing the template for idle cashback balance messages. A reference and its
 * description go to the base together with a fixed label, or the label alone.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
public class ModeloMensagemCashbackSaldoParado : Selecao
{
    public ModeloMensagemCashbackSaldoParado(string referencia, string descricaoReferencia) : base(referencia, descricaoReferencia, "Modelo de mensagem para saldo de cashback parado")
    {
    }

    public ModeloMensagemCashbackSaldoParado() : base("Modelo de mensagem para saldo de cashback parado")
    {
    }
}
