/*
 * Adds search-information fields to every stored ManifestacaoDestinatario by reading the whole
 * collection and saving each document back through the inherited Update.
 */
using System.Linq;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ManifestacaoDestinatarioRepositoryWrite : RepositoryWrite<ManifestacaoDestinatario>, IManifestacaoDestinatarioRepositoryWrite
    {
        #region Public Methods

        public void AdicionarInformacoesPesquisaManifestacaoDestinario()
        {
            var manifestacaoDestinarios = base.GetCollection<ManifestacaoDestinatario>().AsQueryable().ToEnumerable();

            foreach (var manifestacaoDestinario in manifestacaoDestinarios)
            {
                // Whatever AdicionarCamposNaInformacaoPesquisa returns is what gets written, with
                // one update per document.
                Update(manifestacaoDestinario.AdicionarCamposNaInformacaoPesquisa());
            }
        }
        #endregion
    }
}
