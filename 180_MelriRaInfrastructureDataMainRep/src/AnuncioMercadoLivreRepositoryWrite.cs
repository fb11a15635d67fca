/*
 * Rebuilds the search information of every stored Anuncio by reading the whole collection into
 * memory and writing each document back through the inherited Update.
 */
using System.Linq;
using MongoDB.Driver;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AnuncioMercadoLivre;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.MercadosLivresAgg;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class AnuncioMercadoLivreRepositoryWrite : RepositoryWrite<Anuncio>, IAnuncioMercadoLivreRepositoryWrite
    {
        #region Public Methods

        public void RecriarInformacoesPesquisaAnuncio()
        {
            var anuncios = base.GetCollection<Anuncio>().AsQueryable().ToEnumerable();
            foreach (var anuncio in anuncios)
            {
                // The value returned by RecriarInformacoesPesquisa is what gets persisted, and
                // each document costs one separate write.
                Update(anuncio.RecriarInformacoesPesquisa());
            }
        }

        #endregion
    }
}
