/*
 * Contract generating PAF-NFC-e record files for a date range; ids defaults to null and completo
 * to false.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using System;
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface IRegistrosPafNfceService
    {
        void GerarArquivoRegistrosPafNfce(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> ids = null,
                                         bool completo = false);
    }
}
