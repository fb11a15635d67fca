/*
 * Result of cancelling the last sale. Next to the shared return fields it exposes the cancelled
 * document, timestamp, access key, total, CNPJ or CPF string and QR-code signature. It mirrors the
 * sale result field for field, except that its document is a cancellation.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.DateTime;
using static System.Decimal;
using static System.Int32;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatCancelarUltimaVendaRetorno : ISatRetornoDefault
    {
        string CodigoCccc { get; }
        CFeCancDto CupomFiscalEletronicoCancelado { get; }
        DateTime DataHora { get; }
        string ChaveAcessoCFeSat { get; }
        decimal ValorTotalCFeSat { get; }
        string CnpjCpfCfe { get; }
        string AssinaturaQrcode { get; }
        ISatCancelarUltimaVendaRetorno ComRetorno(IntPtr retorno);
        ISatCancelarUltimaVendaRetorno ComRetorno(string retorno);
    }
}
