/*
 * Result of sending a sale. It exposes the issued document, timestamp, access key, total value,
 * CNPJ or CPF string and QR-code signature next to the shared return fields. Its shape matches the
 * cancel-last-sale result, except that the document is a sale rather than a cancellation.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using static System.DateTime;
using static System.Decimal;
using static System.Int32;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces
{
    public interface ISatEnviarDadosVendaRetorno : ISatRetornoDefault
    {
        string CodigoCccc { get; }
        CFeDto CupomFiscalEletronico { get; }
        DateTime DataHora { get; }
        string ChaveAcessoCFeSat { get; }
        decimal ValorTotalCFeSat { get; }
        string CnpjCpfCfe { get; }
        string AssinaturaQrcode { get; }
        ISatEnviarDadosVendaRetorno ComRetorno(IntPtr retorno);
        ISatEnviarDadosVendaRetorno ComRetorno(string retorno);
    }
}
