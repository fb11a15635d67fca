/*
 * Contract for a referenced fiscal document that supplies only its report text through
 * InformacaoRelatorioToText.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados
{
    public interface IDocumentoFiscalReferenciado
    {
        string InformacaoRelatorioToText { get; }
    }
}
