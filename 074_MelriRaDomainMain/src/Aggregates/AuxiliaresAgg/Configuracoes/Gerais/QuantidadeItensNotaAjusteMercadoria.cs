/*
 * Integer setting capping how many items one stock-adjustment invoice may hold; this class stores
 * the cap and does not apply it.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class QuantidadeItensNotaAjusteMercadoria : Inteiro
    {
        public QuantidadeItensNotaAjusteMercadoria(int valor)
            : base(valor,
                "Quantidade máxima de itens por nota fiscal de ajuste de estoque")
        {
        }

        public QuantidadeItensNotaAjusteMercadoria()
        {
        }
    }
}
