using System;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Asks the fiscal printer to open the voucher tied to a coupon payment.
    /// </summary>
    public class TefComandarEcfAbrirVinculadoEventArgs : EventArgs
    {
        public TefComandarEcfAbrirVinculadoEventArgs(string coo, string indiceEspeciePagamentoEcf, decimal valor)
        {
            Coo = coo;
            IndiceEspeciePagamentoEcf = indiceEspeciePagamentoEcf;
            Valor = valor;
        }

        public string Coo { get; }

        public string IndiceEspeciePagamentoEcf { get; }

        public decimal Valor { get; }

        /// <summary>
        /// What the host did: above 0 done, 0 failed; -1 (the start) when no one handled it.
        /// </summary>
        public int Resultado { get; set; } = -1;
    }
}
