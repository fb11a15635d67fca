/*
 * Wholesale tab: puts the given view model in the auxiliary tab base, titled "Atacado" with the
 * subtitle "Preço diferenciado".
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AnunciosShopee.ViewModels;

public class AnuncioShopeeAtacadoAbaViewModel(IViewModelDtoBase viewModel) :
    AbaAuxiliarViewModelBase("Atacado", "Preço diferenciado", viewModel);
