/*
 * Generates an accounting export in this layout as a sequence of text lines built from
 * ParametrosArquivoContabilidade.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.QuestorContabil
{
    public interface IArquivoQuestorContabilService
    {
        IEnumerable<string> GerarArquivo(ParametrosArquivoContabilidade parametros);
    }
}
