/*
 * Controls whether the pickup group is generated. Turning GerarGrupoF on creates a
 * DadosRetiradaViewModel over the same Dto; turning it off detaches and disposes that child.
 * Validity and pendencies come from the child, and each child change schedules a delayed
 * revalidation. AtualizarDto writes either a fresh DadosRetiradaDto or the null object, then lets
 * the child fill in its own fields.
 */
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida
{
    public class NotaFiscalEletronicaSaidaRetiradaViewModel : ViewModelDtoBase<DadosRetiradaDto>
    {
        public NotaFiscalEletronicaSaidaRetiradaViewModel(DadosRetiradaDto dto) : base(dto)
        {
        }

        public bool GerarGrupoF
        {
            get { return GetProperty(() => GerarGrupoF); }
            set { SetProperty(() => GerarGrupoF, value, AlterouGerarGrupoF); }
        }

        private void AlterouGerarGrupoF()
        {
            if (GerarGrupoF)
            {
                CriarViewModel();
                return;
            }

            // Turning the flag off expects the child to exist.
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            ViewModel.Dispose();
            ViewModel = null;
        }

        public DadosRetiradaViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            GerarGrupoF = Dto.GerarGrupoF;
            // The validity state is announced so the form refreshes after loading, even if the
            // flag did not change.
            RaisePropertiesChanged(() => Valid, () => Pendencies);
        }

        private void CriarViewModel()
        {
            ViewModel = new DadosRetiradaViewModel(Dto);
            ViewModel.ProjectedAsViewModel();
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
            ForcarValidarFicha();
        }

        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            ForcarValidarFicha();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            // When off, the null object replaces any pickup data. When on, a fresh dto carrying
            // only the flag is written first, and the child then adds its fields.
            movimentacaoDto.DadosRetirada = GerarGrupoF ? new DadosRetiradaDto { GerarGrupoF = GerarGrupoF } : (DadosRetiradaDto)new DadosRetiradaDtoNull();
            ViewModel?.AtualizarDto(ref movimentacaoDto);

            base.AtualizarDto(ref movimentacaoDto);
        }

        public override void Dispose()
        {
            ViewModel?.Dispose();
            base.Dispose();
        }

        private void ForcarValidarFicha()
        {
            // Waits through DormirAsync(100) before announcing Valid and Pendencies, so the
            // child's change has settled by the time they are read.
            DormirAsync(100, o => RaisePropertiesChanged(() => Valid, () => Pendencies));
        }

        /// <summary>
        /// With no child, as when the group is off, the sheet counts as valid.
        /// </summary>
        public override bool Valid => ViewModel?.Valid ?? true;

        public override string[] Pendencies
        {
            get
            {
                // Off gives an empty array; on but with no child gives null.
                if (!GerarGrupoF)
                    return new string[0];

                return ViewModel?.Pendencies;
            }
        }
    }
}
