/*
 * Read contract that finds a company's SequenciaMovimentacao by MongoDB ObjectId and picks the
 * kind either by a SequenciaMovimentacao subtype T or by a TipoSequenciaMovimentacao value.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public interface ISequenciaMovimentacaoRepositoryRead : IRepositoryRead<SequenciaMovimentacao>
    {
        SequenciaMovimentacao ObterPorEmpresa<T>(ObjectId empresaReferencia) where T : SequenciaMovimentacao;
        SequenciaMovimentacao ObterPorEmpresa(TipoSequenciaMovimentacao tipoSequenciaMovimentacao, ObjectId empresaReferencia);
    }
}
