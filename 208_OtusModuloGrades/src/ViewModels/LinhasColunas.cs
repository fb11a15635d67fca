/*
 * Holds both sides of a pick list: LinhasColunasCadastradas holds plain DTOs, and
 * LinhasColunasSelecionadas holds the chosen entries wrapped as LinhaColunaViewModel. Handlers on
 * the selected list move DTOs between the two sides. An added entry takes its DTO out of the
 * registered list, and a removed entry puts it back. Commands add a DTO to the selection or remove
 * a selected entry, and Dispose detaches the handlers before it disposes both lists.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Grades;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

    public class LinhasColunas : ViewModelValidationBase
    {
        #region Constructors

        public LinhasColunas()
        {
            LinhasColunasCadastradas = new Lista<LinhaColunaDto>();
            LinhasColunasSelecionadas = new Lista<LinhaColunaViewModel>();
            // Each property change on the selected list is raised again as a change of
            // LinhasColunasSelecionadas itself, so bindings to this object see it.
            LinhasColunasSelecionadas.PropertyChanged += LinhasColunasSelecionadasOnPropertyChanged;
            LinhasColunasSelecionadas.AdicionouEvent += LinhasColunasSelecionadasOnAdicionouEvent;
            LinhasColunasSelecionadas.RemoveuEvent += LinhasColunasSelecionadasOnRemoveuEvent;
        }

        #endregion Constructors

        #region Properties

        private void LinhasColunasSelecionadasOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => LinhasColunasSelecionadas);
        }

        public Lista<LinhaColunaDto> LinhasColunasCadastradas { get; set; }

        [Valid]
        public Lista<LinhaColunaViewModel> LinhasColunasSelecionadas { get; set; }

        #endregion Properties

        #region Methods

        public void AdicionarLinhasColunasSelecionadas(IEnumerable<LinhaColunaDto> linhasColunasDtos)
        {
            // Each DTO gets a view model whose remove command calls back into
            // RemoverLinhaColunaSelecionada on this object.
            var dtos = linhasColunasDtos.ToListEmptyWhenNull();
            LinhasColunasSelecionadas.Adicionar(dtos.Select(ObterLinhaColunaViewModel));
        }

        private void LinhasColunasSelecionadasOnRemoveuEvent(object sender, LinhaColunaViewModel linhaColuna)
        {
            // Returns a removed entry's DTO to the registered list. For example, removing the
            // entry for X puts X back there.
            LinhasColunasCadastradas.Adicionar(linhaColuna.Dto);
        }

        private void LinhasColunasSelecionadasOnAdicionouEvent(object sender, LinhaColunaViewModel linhaColuna)
        {
            // Mirror of the remove handler: the DTO of a newly selected entry leaves the
            // registered list, so the same DTO does not sit on both sides.
            LinhasColunasCadastradas.Remover(linhaColuna.Dto);
        }

        public ICommand AdicionarLinhaColunaSelecionadaCommand
        {
            // A new command is built on each read. Its third argument turns on DevExpress's
            // command-manager requery of CanExecute.
            get { return new DelegateCommand<object>(AdicionarLinhaColunaSelecionada, PodeAdicionarLinhaColunaSelecionada, true); }
        }

        private bool PodeAdicionarLinhaColunaSelecionada(object obj)
        {
            // Null or any other type disables the add command, which lets
            // AdicionarLinhaColunaSelecionada cast without checking.
            return obj is LinhaColunaDto;
        }

        private void AdicionarLinhaColunaSelecionada(object obj)
        {
            LinhasColunasSelecionadas.Adicionar(ObterLinhaColunaViewModel((LinhaColunaDto) obj));
        }

        private LinhaColunaViewModel ObterLinhaColunaViewModel(LinhaColunaDto linhaColunaDto)
        {
            return new LinhaColunaViewModel(linhaColunaDto, RemoverLinhaColunaSelecionada);
        }

        public ICommand RemoverLinhaColunaSelecionadaCommand
        {
            get { return new DelegateCommand<object>(RemoverLinhaColunaSelecionada); }
        }

        private void RemoverLinhaColunaSelecionada(object obj)
        {
            // The as-cast turns a parameter of any other type into null before it reaches Remover.
            LinhasColunasSelecionadas.Remover(obj as LinhaColunaViewModel);
        }

        public override void Dispose()
        {
            // Detaches the three handlers attached in the constructor first, so the selected list
            // no longer references this object; it then disposes both lists and the base.
            LinhasColunasSelecionadas.PropertyChanged -= LinhasColunasSelecionadasOnPropertyChanged;
            LinhasColunasSelecionadas.AdicionouEvent -= LinhasColunasSelecionadasOnAdicionouEvent;
            LinhasColunasSelecionadas.RemoveuEvent -= LinhasColunasSelecionadasOnRemoveuEvent;
            LinhasColunasCadastradas.Dispose();
            LinhasColunasSelecionadas.Dispose();
            base.Dispose();
        }

        #endregion Methods
    }
}
