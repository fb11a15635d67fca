/*
 * Integer setting whose label states the value is in minutes; the constructor only passes value
 * and label to the base type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class IntervaloSincronizacaoScanntech : Inteiro
    {
        public IntervaloSincronizacaoScanntech(int valor)
            : base(valor, "Intervalo de tempo da sincronização (minutos)")
        {
        }

        public IntervaloSincronizacaoScanntech()
        {
        }
    }
}
