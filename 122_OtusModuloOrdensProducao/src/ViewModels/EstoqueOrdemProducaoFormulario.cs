/*
 * Form used to finish a production order: it wraps the DTO in an EstoqueOrdemProducaoViewModel
 * that creates raw materials, shows it on one tab, and offers a save check on quantities.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Linq;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class EstoqueOrdemProducaoFormulario : FormularioEntity<OrdemProducaoDto>
    {
        private readonly EstoqueOrdemProducaoViewModel _viewModel;

        public EstoqueOrdemProducaoFormulario(OrdemProducaoDto dto) : base(dto)
        {
            _viewModel = new EstoqueOrdemProducaoViewModel(Dto, true);

            AdicionarProjetarAbas(new EstoqueOrdemProducaoAbaViewModel(_viewModel, "Matérias-primas"));
        }

        public bool PodeGravar()
        {
            // All returns true for an empty list, so an order with no raw materials saves without
            // asking; otherwise a single zero quantity triggers a yes/no question.
            if (_viewModel.MateriaPrimaViewModel.Itens.Itens.All(x => x.Quantidade != decimal.Zero))
            {
                return true;
            }

            return DialogoFactory.MostrarDialogoSimNao("Existem matérias-primas sem quantidade informada. Deseja continuar?") == System.Windows.MessageBoxResult.Yes;
        }
    }
}
