/*
 * Holds one integer setting on the Inteiro base, created either with an explicit count and fixed
 * label or with the base default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class NumeroViasRecibo : Inteiro
    {
        public NumeroViasRecibo(int valor) : base(valor, "Número de vias à imprimir para Recibo (NFC-e, SAT e MF-e)")
        {
        }

        /// <summary>
        /// Passes itself to SetValorPadrao so the base can apply its default.
        /// </summary>
        public NumeroViasRecibo()
        {
            SetValorPadrao(this);
        }
    }
}
