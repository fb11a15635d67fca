/*
 * Holds a credit or debit receipt's payment type, installment count and document number as plain
 * settable properties with no checks.
 */
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfComprovanteCreditoDebito : IEcfComprovanteCreditoDebito
    {
       
        public IEcfEspeciePagamento EspeciePagamento { get; set; }

       
        public int NumeroParcelas { get; set; }

        public int Documento { get; set; }
    }
}
