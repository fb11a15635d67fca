/*
 * Import tab: puts the given principal view model in the main tab base, with "Importar" as both
 * title and subtitle.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeImportarAbaViewModel(IViewModelPrincipal viewModel) :
    AbaPrincipalViewModelBase("Importar", "Importar", viewModel);
