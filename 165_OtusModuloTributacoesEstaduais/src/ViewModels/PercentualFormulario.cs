/*
 * Opens a percentage record for editing in a single tab. The tab gets a new view-model of the same
 * concrete type as the one passed in, built from its regime and DTO. Any type other than the two
 * subclasses checked falls back to a plain PercentualViewModel.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels
{
    public class PercentualFormulario : FormularioEditavel<PercentualViewModel>
    {
        public PercentualFormulario(PercentualViewModel viewModel) : base(viewModel)
        {
            PercentualViewModel viewModelAba;
            if (viewModel is NaoContribuinteInterestadualViewModel)
            {
                viewModelAba = new NaoContribuinteInterestadualViewModel(viewModel.RegimeTributarioDto,
                    viewModel.Dto);
            }
            else if (viewModel is NaoContribuinteViewModel)
            {
                viewModelAba = new NaoContribuinteViewModel(viewModel.RegimeTributarioDto, viewModel.Dto);
            }
            else
            {
                viewModelAba = new PercentualViewModel(viewModel.RegimeTributarioDto, viewModel.Dto);
            }

            AdicionarProjetarAbas(new PercentualAbaViewModel(viewModelAba));
        }
    }
}
