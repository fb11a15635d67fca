/*
 * Fetches the TipoSegmentacaoOutrasInformacoes of a segmentation type, given its reference as a
 * string.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;

namespace MelriRa.Domain.Main.Interfaces
{
    public interface IOutrasInformacoesTipoSegmentacaoService
    {
        TipoSegmentacaoOutrasInformacoes ObterOutrasInformacoes(string tipoSegmentacaoReferencia);
    }
}
