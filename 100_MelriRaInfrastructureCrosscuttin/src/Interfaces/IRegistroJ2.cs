/*
 * Read-only key of a fiscal note item: issuer CNPJ, issue date, item number, document type, note
 * number and series.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroJ2
    {
        string CNPJ { get; }
        DateTime DataEmissao { get;  }
        int NumeroItem { get;  }
        TipoDocumentoRegistroJ TipoDocumento { get; }
        long NumeroNotaFiscal { get;  }
        string SerieNotaFiscal { get;  }
    }
}
