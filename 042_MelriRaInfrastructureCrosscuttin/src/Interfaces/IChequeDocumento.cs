/*
 * Fields of one cheque; the drivers format and cut them before sending, for example CodigoBanco
 * padded to three digits.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces
{
    public interface IChequeDocumento
    {
        long CodigoBanco { get; set; }
        decimal Valor { get;set; }
        string Favorecido { get; set; }
        string Cidade { get; set; }
        DateTime Data { get; set; }
        string Mensagem { get; set; }
    }
}
