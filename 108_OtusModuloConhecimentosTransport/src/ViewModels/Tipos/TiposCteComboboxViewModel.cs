/*
 * Holds the two CT-e type options in a list and preselects one from the DTO's IsCteOutrosServicos
 * flag. It keeps one inner view model built for the chosen type. CriarViewModel first disposes and
 * unsubscribes the previous inner view model, then creates a new one from the type's ViewModel
 * property, passing the shared DTO to its constructor. The inner view model's six events are
 * re-raised with this object as sender, so listeners subscribe once and survive type changes.
 * Projection, DTO updates, validity and pendencies are delegated to the current inner view model.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.ConhecimentosTransporteEletronico.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Tipos
{
    public class TiposCteComboboxViewModel : Lista<TipoCte>
    {
        /// <summary>
        /// The same DTO instance is handed to every inner view model created here, so all of them
        /// read from and write into one object.
        /// </summary>
        private readonly ConhecimentoTransporteEletronicoDto _dto;

        public event EventHandler AlterouTomador;
        public event EventHandler AlterouTipoCTe;
        public event EventHandler AlterouTipoServico;
        public event EventHandler AlterouPropriedade;
        public event EventHandler AlterouCfop;
        public event EventHandler InformouTomador;

        public TiposCteComboboxViewModel(ConhecimentoTransporteEletronicoDto dto)
        {
            _dto = dto;

            // Items are added without moving the selection, so the explicit Posicionar below
            // decides which item starts selected.
            AdicionarSemPosicionar(new List<TipoCte>
            {
                new ConhecimentoTransporteEletronico(),
                new ConhecimentoTransporteEletronicoOutrosServicos()
            });

            //Se Cte Outro Serviços, posiciona o tipo "Cte Outro Serviços" como item padrão
            if (dto.IsCteOutrosServicos)
            {
                Posicionar(x => x is ConhecimentoTransporteEletronicoOutrosServicos);
            }
            else //Posiciona o tipo CTe como item padrão
            {
                Posicionar(x => x is ConhecimentoTransporteEletronico);
            }
        }

        public IConhecimentoTransporteEletronicoViewModel ViewModel { get => GetProperty(() => ViewModel); set => SetProperty(() => ViewModel, value); }

        /// <summary>
        /// The chosen type must have a public constructor taking this DTO and must implement
        /// IConhecimentoTransporteEletronicoViewModel. Otherwise Activator throws, or the cast
        /// throws.
        /// </summary>
        public void CriarViewModel(TipoCte itemSelecionado)
        {
            // Runs before ViewModel is replaced so that the old instance is disposed and its
            // handlers are detached. Without this, the old instance would keep forwarding events
            // into this object.
            DisposeViewModel();
            ViewModel = (IConhecimentoTransporteEletronicoViewModel)Activator.CreateInstance(itemSelecionado.ViewModel, _dto);
            ViewModel.AlterouTomador += ViewModelOnAlterouTomador;
            ViewModel.AlterouTipoCTe += ViewModelOnAlterouTipoCTe;
            ViewModel.AlterouTipoServico += ViewModelOnAlterouTipoServico;
            ViewModel.AlterouPropriedade += ViewModelOnAlterouPropriedade;
            ViewModel.AlterouCfop += ViewModelOnAlterouCfop;
            ViewModel.InformouTomador += ViewModelOnInformouTomador;
        }

        /// <summary>
        /// ViewModel is not null-checked here, so this call requires that CriarViewModel has
        /// already run.
        /// </summary>
        public void ProjectedAsViewModel()
        {
            ViewModel.ProjectedAsViewModel();
        }

        /// <summary>
        /// Does nothing while no inner view model exists. The ref lets the inner view model write
        /// into the caller's DTO variable.
        /// </summary>
        public void AtualizarDto(ref ConhecimentoTransporteEletronicoDto dto)
        {
            ViewModel?.AtualizarDto(ref dto);
        }

        /// <summary>
        /// Each forwarding handler discards the inner sender and args and re-raises with this
        /// object as sender and EventArgs.Empty.
        /// </summary>
        private void ViewModelOnAlterouTomador(object sender, EventArgs eventArgs)
        {
            AlterouTomador?.Invoke(this, EventArgs.Empty);
        }

        private void ViewModelOnAlterouTipoServico(object sender, EventArgs eventArgs)
        {
            AlterouTipoServico?.Invoke(this, EventArgs.Empty);
        }

        private void ViewModelOnAlterouTipoCTe(object sender, EventArgs eventArgs)
        {
            AlterouTipoCTe?.Invoke(this, EventArgs.Empty);
        }

        private void ViewModelOnAlterouPropriedade(object sender, EventArgs eventArgs)
        {
            AlterouPropriedade?.Invoke(this, EventArgs.Empty);
        }

        private void ViewModelOnAlterouCfop(object sender, EventArgs eventArgs)
        {
            AlterouCfop?.Invoke(this, EventArgs.Empty);
        }

        private void ViewModelOnInformouTomador(object sender, EventArgs eventArgs)
        {
            InformouTomador?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// ViewModel is null until the first CriarViewModel, for example when Dispose runs before
        /// any type was chosen.
        /// </summary>
        private void DisposeViewModel()
        {
            if (ViewModel == null)
            {
                return;
            }

            ViewModel.Dispose();
            // Detaches the same method references attached in CriarViewModel, so each subscription
            // is removed exactly.
            ViewModel.AlterouTomador -= ViewModelOnAlterouTomador;
            ViewModel.AlterouTipoCTe -= ViewModelOnAlterouTipoCTe;
            ViewModel.AlterouTipoServico -= ViewModelOnAlterouTipoServico;
            ViewModel.AlterouPropriedade -= ViewModelOnAlterouPropriedade;
            ViewModel.AlterouCfop -= ViewModelOnAlterouCfop;
            ViewModel.InformouTomador -= ViewModelOnInformouTomador;
        }

        /// <summary>
        /// With no inner view model, the selector counts as valid and reports an empty pendency
        /// array.
        /// </summary>
        public override bool Valido => ViewModel?.Valido ?? true;

        public override string[] Pendencies => ViewModel?.Pendencies ?? new string[0];

        /// <summary>
        /// The inner view model is released before the list's own cleanup.
        /// </summary>
        public override void Dispose()
        {
            DisposeViewModel();
            base.Dispose();
        }
    }
}
