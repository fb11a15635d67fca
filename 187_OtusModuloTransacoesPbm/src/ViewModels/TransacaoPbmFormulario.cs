/*
 * Form for a PBM transaction DTO. It builds a TransacaoPbmViewModel over the same DTO and
 * registers one tab bound to it. The screen's view model reaches that view model through
 * ViewModel.
 */
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TransacoesPbm.ViewModels
{
    public class TransacaoPbmFormulario : FormularioEntity<TransacaoPbmDto>
    {
        public TransacaoPbmFormulario(TransacaoPbmDto dto) : base(dto)
        {
            // ViewModel is assigned before the tab is built because the tab receives it.
            ViewModel = new TransacaoPbmViewModel(Dto);
            AdicionarProjetarAbas(new IAbaViewModelBase[] { new TransacaoPbmAbaViewModel(ViewModel) });
        }
        public TransacaoPbmViewModel ViewModel { get; protected set; }
    }
}
