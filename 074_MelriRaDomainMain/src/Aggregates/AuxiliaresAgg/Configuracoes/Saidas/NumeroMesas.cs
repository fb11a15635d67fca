/*
 * Holds one integer setting on the Inteiro base, either from an explicit count with its fixed
 * label or from the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroMesas : Inteiro
    {
        public NumeroMesas(int valor) : base(valor, "Informe o número de mesas do restaurante")
        {
        }

        public NumeroMesas()
        {
            SetValorPadrao(this);
        }
    }
}
