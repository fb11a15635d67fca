/*
 * View model for the totals and tax sections of a CTRC movement, backed by the MovimentacaoCtrcDto
 * passed to the constructor. ProjectedAsViewModel builds the ICMS, IBS/CBS, PIS and COFINS child
 * view models on that same DTO and copies the DTO's totals into its own properties. A property
 * change in any child is re-raised here as a change of all four child properties. AtualizarDto
 * asks each child to write into the target DTO, then writes the totals. Dispose detaches the
 * handlers added during projection.
 */
using System.ComponentModel;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcTotaisViewModel : ViewModelDtoBase<MovimentacaoCtrcDto>
    {
        public MovimentacaoCtrcTotaisViewModel(MovimentacaoCtrcDto dto) : base(dto)
        {
        }

        public decimal TotalIsento
        {
            get { return GetProperty(() => TotalIsento); }
            set { SetProperty(() => TotalIsento, value); }
        }

        public decimal TotalOutras
        {
            get { return GetProperty(() => TotalOutras); }
            set { SetProperty(() => TotalOutras, value); }
        }

        public decimal TotalServico
        {
            get { return GetProperty(() => TotalServico); }
            set { SetProperty(() => TotalServico, value); }
        }

        public decimal TotalDesconto
        {
            get { return GetProperty(() => TotalDesconto); }
            set { SetProperty(() => TotalDesconto, value); }
        }

        public decimal TotalItens
        {
            get { return GetProperty(() => TotalItens); }
            set { SetProperty(() => TotalItens, value); }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set
            {
                // When the value changes, the callback also copies it straight into Dto.Total. The
                // bound DTO therefore tracks Total without waiting for AtualizarDto.
                SetProperty(() => Total, value,
                    () =>
                    {
                        Dto.Total = Total;
                    });
            }
        }

        #region Impostos

        [Valid]
        public MovimentacaoCtrcDadosIcmsViewModel IcmsViewModel
        {
            get { return GetProperty(() => IcmsViewModel); }
            set { SetProperty(() => IcmsViewModel, value); }
        }

        public MovimentacaoCtrcDadosIbsCbsViewModel IbsCbsViewModel
        {
            get { return GetProperty(() => IbsCbsViewModel); }
            set { SetProperty(() => IbsCbsViewModel, value); }
        }


        [Valid]
        public MovimentacaoCtrcDadosPisViewModel PisViewModel
        {
            get { return GetProperty(() => PisViewModel); }
            set { SetProperty(() => PisViewModel, value); }
        }

        [Valid]
        public MovimentacaoCtrcDadosCofinsViewModel CofinsViewModel
        {
            get { return GetProperty(() => CofinsViewModel); }
            set { SetProperty(() => CofinsViewModel, value); }
        }

        #endregion

        public override void ProjectedAsViewModel()
        {


            // All four children receive the same Dto instance, so each of them reads from and may
            // write to one shared object.
            IcmsViewModel = new MovimentacaoCtrcDadosIcmsViewModel(Dto);
            IbsCbsViewModel = new MovimentacaoCtrcDadosIbsCbsViewModel(Dto);
            PisViewModel = new MovimentacaoCtrcDadosPisViewModel(Dto);
            CofinsViewModel = new MovimentacaoCtrcDadosCofinsViewModel(Dto);

            // The handlers are attached before the children project. Any property change a child
            // raises during its own ProjectedAsViewModel is therefore already relayed to this view
            // model.
            IcmsViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            IbsCbsViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            PisViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            CofinsViewModel.PropertyChanged += ViewModelOnPropertyChanged;

            IcmsViewModel.ProjectedAsViewModel();
            IbsCbsViewModel.ProjectedAsViewModel();
            PisViewModel.ProjectedAsViewModel();
            CofinsViewModel.ProjectedAsViewModel();

            // The totals are read only after the children have projected. Assigning Total also
            // runs its setter callback, which writes the same value back to Dto.Total.
            TotalIsento = Dto.TotalIsento;
            TotalOutras = Dto.TotalOutras;
            TotalServico = Dto.TotalServico;
            TotalDesconto = Dto.TotalDesconto;
            TotalItens = Dto.TotalItens;
            Total = Dto.Total;

        }

        /// <summary>
        /// The sender and property name are ignored. A change in any one child re-raises all four
        /// properties, so bindings on every tax section re-read their child view model.
        /// </summary>
        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => IcmsViewModel);
            RaisePropertyChanged(() => IbsCbsViewModel);
            RaisePropertyChanged(() => PisViewModel);
            RaisePropertyChanged(() => CofinsViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoCtrcDto = dto as MovimentacaoCtrcDto;
            if (movimentacaoCtrcDto.IsNull())
                return;

            // Each child writes its tax data into the same DTO first. The totals are assigned
            // afterwards, so they take the values of this view model's properties even if a child
            // set those DTO fields.
            IcmsViewModel.AtualizarDto(ref movimentacaoCtrcDto);
            IbsCbsViewModel.AtualizarDto(ref movimentacaoCtrcDto);
            PisViewModel.AtualizarDto(ref movimentacaoCtrcDto);
            CofinsViewModel.AtualizarDto(ref movimentacaoCtrcDto);
            movimentacaoCtrcDto.TotalIsento = TotalIsento;
            movimentacaoCtrcDto.TotalOutras = TotalOutras;
            movimentacaoCtrcDto.TotalServico = TotalServico;
            movimentacaoCtrcDto.TotalDesconto = TotalDesconto;
            movimentacaoCtrcDto.TotalItens = TotalItens;
            movimentacaoCtrcDto.Total = Total;

            // The base update runs last, after the children and the totals have written into the
            // DTO.
            base.AtualizarDto(ref movimentacaoCtrcDto);

        }

        public override void Dispose()
        {
            // These remove the handlers attached in ProjectedAsViewModel, so the children no
            // longer hold references to this instance through their PropertyChanged events.
            IcmsViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            IbsCbsViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            PisViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            CofinsViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            base.Dispose();
        }
    }
}
