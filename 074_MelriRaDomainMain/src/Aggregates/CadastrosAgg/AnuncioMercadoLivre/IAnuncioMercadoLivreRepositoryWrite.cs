/*
 * Write contract for Anuncio with one extra parameterless call that rebuilds Anuncio search
 * information.
 */
using MelriRa.Domain.Main.Aggregates.MercadosLivresAgg;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AnuncioMercadoLivre
{
    public interface IAnuncioMercadoLivreRepositoryWrite : IRepositoryWrite<Anuncio>
    {
        void RecriarInformacoesPesquisaAnuncio();
    }
}
