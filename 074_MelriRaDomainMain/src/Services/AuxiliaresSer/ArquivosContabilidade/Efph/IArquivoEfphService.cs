/*
 * Generates an accounting export in this layout as text lines built from
 * ParametrosArquivoContabilidade.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph
{
    public interface IArquivoEfphService
    {
        IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros);
    }
}
