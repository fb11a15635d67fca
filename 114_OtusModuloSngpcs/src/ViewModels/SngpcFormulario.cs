/*
 * Builds the SNGPC prescription form from a ReceitaDto: it always adds a prescription tab, and
 * adds a medications tab when the DTO already has items. When the prescription view model raises
 * its medications event, the medications tab is rebuilt from the new list.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class SngpcFormulario : FormularioEntity<ReceitaDto>
    {
        private readonly ReceitaViewModel _viewModel;

        public SngpcFormulario(ReceitaDto dto)
            : base(dto)
        {
            _viewModel = new ReceitaViewModel(Dto);
            _viewModel.SetouReceitaMedicamentosEvent += ViewModelOnSetouReceitaMedicamentosEvent;
            AdicionarProjetarAbas(new ReceitaAbaViewModel(_viewModel));

            if (Dto.Itens.Any())
                AdicionarProjetarAbas(new ReceitaMedicamentosAbaViewModel(new ReceitaMedicamentosViewModel(Dto.Itens)));
        }

        #region Privates

        #region Methods

        private void ViewModelOnSetouReceitaMedicamentosEvent(object sender, IEnumerable<ReceitaMedicamentoDto> receitaMedicamentoDtos)
        {
            // Removing the old tab before adding the new one keeps a single medications tab on
            // screen.
            RemoverAba(Abas.FirstOrDefault(x => (object)x is ReceitaMedicamentosAbaViewModel));
            AdicionarProjetarAbas(new ReceitaMedicamentosAbaViewModel(new ReceitaMedicamentosViewModel(receitaMedicamentoDtos)));
        }

        #endregion

        #endregion
    }
}
