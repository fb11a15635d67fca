/*
 * Holds the size-table step of the ad form together with the variation view model it receives,
 * refreshing Valido from Valid both when built and when projected.
 */
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    public class AnuncioMercadoLivreTabelaMedidasViewModel : ViewModelDtoBase<AnuncioDto>
    {
        public AnuncioMercadoLivreTabelaMedidasViewModel(AnuncioDto dto, AnuncioMercadoLivreVariacaoViewModel variacaoViewModel) : base(dto)
        {
            Variacao = variacaoViewModel;
            Valido = Valid;
        }

        public AnuncioMercadoLivreVariacaoViewModel Variacao { get; private set; }

        public override void ProjectedAsViewModel()
        {
            Valido = Valid;
        }
    }
}
