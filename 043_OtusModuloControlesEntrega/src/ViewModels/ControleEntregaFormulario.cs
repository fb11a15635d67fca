/*
 * Builds a two-tab form over one ControleEntregaDto: a main tab and an observation tab. Both wrap
 * view models built from the same DTO. When a movement is given, it is loaded into the main view
 * model, which then shows the record. Changes to the main view model's Observacao are pushed into
 * the observation tab.
 */
using System.ComponentModel;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ControlesEntrega.ViewModels
{
    public class ControleEntregaFormulario : FormularioEntity<ControleEntregaDto>
    {
        private ControleEntregaViewModel _viewModel;
        private ObservacaoControleEntregaAbaViewModel _viewModelObservacao;

        public ControleEntregaFormulario(ControleEntregaDto dto, MovimentacaoDto movimentacaoDto = null) : base(dto)
        {
            // CriarAbas has to run first, because it creates _viewModel, which the movement block
            // below uses.
            CriarAbas();

            if (movimentacaoDto.IsNotNull())
            {
                this._viewModel.SetarMovimentacao(movimentacaoDto);
                this._viewModel.AdicionarMovimentacaoEMostrarFicha();
            }

        }

        private void CriarAbas()
        {
            this._viewModel = new ControleEntregaViewModel(this.Dto);
            // This subscription is what connects the main tab's observation changes to the
            // observation tab.
            this._viewModel.PropertyChanged += this.ViewModelOnPropertyChanged;
            this._viewModelObservacao = new ObservacaoControleEntregaAbaViewModel(new ObservacaoControleEntregaViewModel(this.Dto));
            this.AdicionarProjetarAbas(
                new ControleEntregaAbaViewModel(this._viewModel), this._viewModelObservacao
                );
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName.Equals("Observacao"))
            {
                // The text is appended with +=, not assigned, so the observation tab gains the
                // main view model's current Observacao on each change; a null value appends
                // nothing.
                _viewModelObservacao.ViewModel.ToDo<ObservacaoControleEntregaViewModel>(x => x.Observacao += this._viewModel?.Observacao);
            }
        }
    }
}
