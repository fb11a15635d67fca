/*
 * Plain data holder for a cheque's bank code, amount, payee, city and date, exposed through the
 * cheque interface, with no validation.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfCheque : Interfaces.IEcfCheque
    {
        public int CodigoBanco { get; set; }

        public decimal Valor { get; set; }

        public string Favorecido { get; set; }

        public string Cidade { get; set; }

        public DateTime Data { get; set; }
    }
}
