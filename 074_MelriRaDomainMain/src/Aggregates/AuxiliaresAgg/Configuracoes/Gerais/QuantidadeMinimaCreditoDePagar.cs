/*
 * Declares an integer setting whose value goes to the Inteiro base, together with a label about
 * the minimum credit count that raises an alert.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class QuantidadeMinimaCreditoDePagar : Inteiro
    {
        public QuantidadeMinimaCreditoDePagar(int valor) : base(valor, "Quantidade mínima de créditos para gerar alerta") { }
        public QuantidadeMinimaCreditoDePagar() { }
    }
}
