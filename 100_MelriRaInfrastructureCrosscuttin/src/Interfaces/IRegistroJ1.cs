/*
 * Read-only header of a fiscal note: issuer CNPJ, issue date, document type, note number and
 * series. No setters are declared.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroJ1
    {
        string CNPJ { get;  }
        DateTime DataEmissao { get;  }
        TipoDocumentoRegistroJ TipoDocumento { get;  }
        long NumeroNotaFiscal { get;  }
        string SerieNotaFiscal { get;  }
    }
}
