using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeImagensAbaViewModel(IViewModelDtoBase viewModel) :
    AbaAuxiliarViewModelBase("Mídia", "Imagens e vídeo", viewModel);
