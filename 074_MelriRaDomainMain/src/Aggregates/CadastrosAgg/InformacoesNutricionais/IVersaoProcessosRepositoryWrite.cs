/*
 * Write contract for VersaoProcessos that reads the current long process-version sequence and
 * stores a new last value.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais
{
    public interface IVersaoProcessosRepositoryWrite : IRepositoryWrite<VersaoProcessos>
    {
        long ObterSequenciaVersaoProcessos();
        void AtualizarSequenciaVersaoProcessos(long ultimo);
    }
}
