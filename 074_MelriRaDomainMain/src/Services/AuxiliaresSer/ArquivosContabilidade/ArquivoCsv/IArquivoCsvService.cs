/*
 * Generates the accounting export in CSV form as text lines built from
 * ParametrosArquivoContabilidade.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.ArquivoCsv
{
    public interface IArquivoCsvService
    {
        IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros);
    }
}
