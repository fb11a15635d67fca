/*
 * Holds the cheque data handed to ImprimirCheque, starting with a zero code and value and empty
 * texts.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes
{
    public class ChequeDocumento : IChequeDocumento
    {
        public ChequeDocumento()
        {
            CodigoBanco = 0;
            Valor = 0;
            Favorecido = string.Empty;
            Cidade = string.Empty;
            // Data takes the clock at the moment the object is built, not the moment it is
            // printed.
            Data = DateTime.Now;
            Mensagem = string.Empty;
        }

        public long CodigoBanco { get; set; }
        public decimal Valor { get; set; }
        public string Favorecido { get; set; }
        public string Cidade { get; set; }
        public DateTime Data { get; set; }
        public string Mensagem { get; set; }
    }
}
