/*
 * Presents one transport document DTO both as a list row and as an editable record, handing the
 * choice of document type to a combobox view model that owns a child view model for each type. The
 * DTO constructor builds that combobox and its first child. ProjectedAsViewModel then subscribes
 * to selection changes, and each change rebuilds and projects the child and raises
 * AlterouTipoCteEvent. Valido and Pendencies are read from the combobox and its child, and
 * AtualizarDto lets the combobox write into the DTO before the base does.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ConhecimentosTransporteEletronico.Helpers;
using Otus.Modulo.ConhecimentosTransporteEletronico.Services;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Tipos;
using Otus.Modulo.ConhecimentosTransporteEletronico.Views;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels
{
    public class ConhecimentoTransporteEletronicoViewModel : ViewModelAtivoBase<ConhecimentoTransporteEletronicoDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelSelecao
    {
        /// <summary>
        /// Raised once with the current type when ProjectedAsViewModel runs, and again on each
        /// later selection change.
        /// </summary>
        public event EventHandler<TipoCte> AlterouTipoCteEvent;

        /// <summary>
        /// Holds the subscription to the combobox selection stream that ProjectedAsViewModel makes;
        /// Dispose releases it.
        /// </summary>
        private IDisposable _disposable;

        public ConhecimentoTransporteEletronicoViewModel()
        {
        }

        public ConhecimentoTransporteEletronicoViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
            TiposCte = new TiposCteComboboxViewModel(Dto);
            // Builds the child for the starting type, so Valido has something to read before any
            // selection change.
            TiposCte.CriarViewModel(TiposCte.ItemSelecionado);

            // Any property change in the combobox re-raises Valido, so bindings on it are
            // evaluated again.
            TiposCte.AlterouPropriedade += TiposCteOnAlterouPropriedade;
        }

        private void TiposCteOnAlterouPropriedade(object sender, EventArgs eventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        public TiposCteComboboxViewModel TiposCte
        {
            get { return GetProperty(() => TiposCte); }
            set { SetProperty(() => TiposCte, value); }
        }

        public string NomeTomador
        {
            get { return GetProperty(() => NomeTomador); }
            set { SetProperty(() => NomeTomador, value); }
        }

        /// <summary>
        /// The type selector is editable only while Dto.IsTransient() is true.
        /// </summary>
        public bool PodeAlterarTipoCte => Dto.IsTransient();

        public override void ProjectedAsListaViewModel()
        {
            // The list projection fills only NomeTomador; the combobox is projected in
            // ProjectedAsViewModel.
            NomeTomador = Dto.ObterTomador().Nome;
        }

        public override void ProjectedAsViewModel()
        {
            TiposCte.ProjectedAsViewModel();
            _disposable = TiposCte.WhenAlterouItemSelecionado.Subscribe(TiposCteWhenAlterouItemSelecionado);

            // Raising the event for the starting selection lets listeners match the type before
            // the user changes anything.
            OnAlterouTipoCteEvent(TiposCte.ItemSelecionado);
        }

        private void TiposCteWhenAlterouItemSelecionado(TipoCte itemSelecionado)
        {
            // The handler is detached while CriarViewModel swaps the child, so the rebuild raises
            // no Valido notifications, and is attached again afterwards.
            TiposCte.AlterouPropriedade -= TiposCteOnAlterouPropriedade;
            TiposCte.CriarViewModel(itemSelecionado);
            TiposCte.AlterouPropriedade += TiposCteOnAlterouPropriedade;

            ((IViewModelBase)TiposCte.ViewModel).ProjectedAsViewModel();

            OnAlterouTipoCteEvent(itemSelecionado);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ConhecimentoTransporteEletronicoDto converteDto))
            {
                return;
            }

            // The combobox writes its type-specific values first, then the base applies its own.
            TiposCte.AtualizarDto(ref converteDto);

            base.AtualizarDto(ref converteDto);
        }

        public IFormulario CriarFormulario()
        {
            // Defaults go into the DTO before the form is built, so the form opens with them.
            PreencherPlanoContaECentroCustoSaidaLocal(Dto);

            return new ConhecimentoTransporteEletronicoFormulario(Dto);
        }

        private void PreencherPlanoContaECentroCustoSaidaLocal(ConhecimentoTransporteEletronicoDto dto)
        {
            // A record that is not transient keeps its own plan and cost centre; only transient
            // ones get the system's local-exit defaults.
            if (!dto.IsTransient())
            {
                return;
            }

            dto.PlanoConta = DadosSistema.ObterPlanoContaSaidaLocal();
            dto.CentroCusto = DadosSistema.ObterCentroCustoSaidaLocal();
        }

        public string ToTituloLista()
        {
            return "Conhecimentos de transporte eletrônico";
        }

        public string ToTituloFicha()
        {
            return "Conhecimento de transporte eletrônico";
        }

        public override string[] Pendencies => TiposCte?.Pendencies;

        /// <summary>
        /// With no combobox or no child, the record counts as valid.
        /// </summary>
        public override bool Valido => TiposCte?.ViewModel?.Valido ?? true;

        public override void Dispose()
        {
            // Detaches the handler and the subscription before disposing the combobox they point
            // at.
            TiposCte.AlterouPropriedade -= TiposCteOnAlterouPropriedade;
            _disposable?.Dispose();
            TiposCte?.Dispose();

            base.Dispose();
        }

        protected virtual void OnAlterouTipoCteEvent(TipoCte e)
        {
            AlterouTipoCteEvent?.Invoke(this, e);
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Each call flips the selection, so two calls return it to where it was.
            Selecionado = !Selecionado;
        }
    }
}
