/*
 * Single-method contract that receives a ConsumidorLocal through IndicarConsumidor.
 */
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IPainelIndicaConsumidor
    {
        void IndicarConsumidor(ConsumidorLocal consumidor);
    }
}
