/*
 * Extends the generic ManifestacaoDestinatario write repository with a single parameterless call
 * that adds search information.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using Entradas.ManifestacoesDestinatario;
    using Infrastructure.Data.Core.Interfaces;

    public interface IManifestacaoDestinatarioRepositoryWrite : IRepositoryWrite<ManifestacaoDestinatario>
    {
        void AdicionarInformacoesPesquisaManifestacaoDestinario();
    }
}
