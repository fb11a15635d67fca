/*
 * An editable form for a percentual. It builds its single tab over a new view model that wraps the
 * same Dto. When the incoming model is a NaoContribuinteReformaTributariaViewModel, the new model
 * is one too, so its required Informacao rule still applies.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels
{
    public class PercentualReformaTributariaFormulario : FormularioEditavel<PercentualReformaTributariaViewModel>
    {
        public PercentualReformaTributariaFormulario(PercentualReformaTributariaViewModel viewModel)
            : base(viewModel)
        {
            PercentualReformaTributariaViewModel equipamentoGeradorViewModel;

            // The type test keeps the subtype. Without it, the non-contributor case would lose its
            // validation.
            if (viewModel is NaoContribuinteReformaTributariaViewModel)
            {
                equipamentoGeradorViewModel = new NaoContribuinteReformaTributariaViewModel(viewModel.Dto);
            }
            else
            {
                equipamentoGeradorViewModel = new PercentualReformaTributariaViewModel(viewModel.Dto);
            }

            this.AdicionarProjetarAbas
            (
                new PercentualReformaTributariaAbaViewModel(equipamentoGeradorViewModel)
            );
        }
    }
}
