/*
 * Holds the store ID as a text setting. The parameterless constructor starts with empty text under
 * the same label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood
{
    public class MerchantId : Texto
    {
        public MerchantId(string valor) : base(valor, "ID da loja")
        {
        }
        public MerchantId() : base("", "ID da loja")
        {
        }
    }
}
