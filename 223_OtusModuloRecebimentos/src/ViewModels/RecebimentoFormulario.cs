/*
 * Form for a receivable DTO that builds one RecebimentoViewModel over it and shows it in a single
 * receivables tab.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Recebimentos.ViewModels
{

    public class RecebimentoFormulario : FormularioEntity<RecebimentoDto>
    {

        private readonly RecebimentoViewModel _viewModel;
        public RecebimentoFormulario(RecebimentoDto dto) : base(dto)
        {
            _viewModel = new RecebimentoViewModel(Dto);
            AdicionarProjetarAbas(new IAbaViewModelBase[] {new RecebimentoAbaViewModel(_viewModel)});
        }

        /// <summary>
        /// The update screen reads this flag to ask for confirmation before deleting the boleto.
        /// </summary>
        public bool AlterouContaBoleto => _viewModel.AlterouContaBoleto;
    }
}
