/*
 * Defines an auxiliary tab for output conversion factors, with fixed title and subtitle strings
 * and its content taken from the view model handed to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServico;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.FatorConversaoSaida
{
	public class FatorConversaoSaidaAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// Adds nothing of its own: the wrapped view model goes straight to
        /// AbaAuxiliarViewModelBase, so any change in tab behavior belongs there.
        /// </summary>
        public FatorConversaoSaidaAbaViewModel(IViewModelDtoBase viewModel) : base("FATOR SAÍDA", "Fator de conversão", viewModel)
        {
        }
    }
}
