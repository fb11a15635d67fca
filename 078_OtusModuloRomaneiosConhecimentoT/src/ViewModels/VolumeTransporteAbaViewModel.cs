/*
 * Defines the view models behind a volumes tab. VolumeTransporteAbaViewModel only supplies the
 * tab's title and subtitle to AbaAuxiliarViewModelBase together with the wrapped view model.
 * VolumeTransporteViewModel loads the DTO's volume rows and two print flags into bindable
 * properties in ProjectedAsViewModel. The user then fills VolumeAdicionar, adds it or removes rows
 * through two commands, and AtualizarDto writes the list and flags back. Volumes and
 * VolumeAdicionar are assigned only in ProjectedAsViewModel, so the commands and AtualizarDto rely
 * on it having run first.
 */
namespace Otus.Modulo.RomaneiosConhecimentoTransporteEletronico.ViewModels
{
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using System.Windows.Input;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using System.Windows;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Otus.Infraestrutura.ViewModels;

    public class VolumeTransporteAbaViewModel : AbaAuxiliarViewModelBase
    {
        public VolumeTransporteAbaViewModel(IViewModelDtoBase viewModel)
            : base("Volumes", "Volumes transportados", viewModel)
        {
        }
    }

    public class VolumeTransporteViewModel : ViewModelDtoBase<RomaneioConhecimentoTransporteEletronicoDto>
    {
        public VolumeTransporteViewModel(RomaneioConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
            // The remove command takes the row to delete as its command parameter, and its
            // CanExecute test is PodeRemover.
            this.RemoverVolumeCommand = new DevExpress.Mvvm.DelegateCommand<object>(this.Remover, this.PodeRemover);
            this.AdicionarVolumeCommand = new DevExpress.Mvvm.DelegateCommand(this.AdicionarVolume, this.PodeAdicionarVolume);
        }

        private bool PodeAdicionarVolume()
        {
            // Adding is allowed only when NenhumaPropriedadeNula returns true for the pending
            // entry.
            return this.VolumeAdicionar.NenhumaPropriedadeNula();
        }

        private void AdicionarVolume()
        {
            // Each field of the pending entry is copied into a new VolumeDto inside a new row DTO,
            // so the added row does not share the bound VolumeViewModel.
            this.Volumes.Adicionar(new VolumeRomaneioConhecimentoTransporteEletronicoDto()
            {
                Volume = new VolumeDto()
                {
                    Quantidade = this.VolumeAdicionar.Quantidade,
                    Especie = this.VolumeAdicionar.Especie,
                    Marca = this.VolumeAdicionar.Marca,
                    Numeracao = this.VolumeAdicionar.Numeracao,
                    PesoBruto = this.VolumeAdicionar.PesoBruto,
                    PesoLiquido = this.VolumeAdicionar.PesoLiquido,
                },
            });

            // Replacing the pending entry with a fresh instance resets the entry fields after each
            // add.
            this.VolumeAdicionar = new VolumeViewModel();
        }

        public VolumeViewModel VolumeAdicionar
        {
            get
            {
                return this.GetProperty(() => this.VolumeAdicionar);
            }

            set
            {
                this.SetProperty(() => this.VolumeAdicionar, value);
            }
        }

        private bool PodeRemover(object arg)
        {
            VolumeRomaneioConhecimentoTransporteEletronicoDto model = arg as VolumeRomaneioConhecimentoTransporteEletronicoDto;
            // The as cast yields null for a null or wrongly typed parameter, so the command stays
            // disabled unless a volume row is passed.
            return model.IsNotNull() && model.Is<VolumeRomaneioConhecimentoTransporteEletronicoDto>();
        }

        private void Remover(object obj)
        {
            VolumeRomaneioConhecimentoTransporteEletronicoDto romaneioLinha = obj as VolumeRomaneioConhecimentoTransporteEletronicoDto;
            this.Volumes.Remover(romaneioLinha);
        }

        public Lista<VolumeRomaneioConhecimentoTransporteEletronicoDto> Volumes
        {
            get
            {
                return this.GetProperty(() => this.Volumes);
            }

            set
            {
                this.SetProperty(() => this.Volumes, value);
            }
        }

        public bool ImprimirVolumes
        {
            get
            {
                return this.GetProperty(() => this.ImprimirVolumes);
            }

            set
            {
                this.SetProperty(() => this.ImprimirVolumes, value);
            }
        }

        public bool AgruparVolumesImpressao
        {
            get
            {
                return this.GetProperty(() => this.AgruparVolumesImpressao);
            }

            set
            {
                this.SetProperty(() => this.AgruparVolumesImpressao, value);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // A new list is built on every projection, so rows left over from a previous
            // projection are dropped before the DTO's volumes are loaded.
            this.Volumes = new Lista<VolumeRomaneioConhecimentoTransporteEletronicoDto>();
            this.Volumes.Adicionar(this.Dto.Volumes);

            this.ImprimirVolumes = this.Dto.ImprimirVolumes;
            this.AgruparVolumesImpressao = this.Dto.AgruparVolumesImpressao;
            this.VolumeAdicionar = new VolumeViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            RomaneioConhecimentoTransporteEletronicoDto model = dto as RomaneioConhecimentoTransporteEletronicoDto;

            // A null or wrongly typed DTO leaves everything unchanged and skips the base update as
            // well.
            if (model.IsNull())
            {
                return;
            }

            // The edited rows and both flags are written onto the DTO before the base applies its
            // own part of the update.
            model.Volumes = this.Volumes.Itens;
            model.ImprimirVolumes = this.ImprimirVolumes;
            model.AgruparVolumesImpressao = this.AgruparVolumesImpressao;

            // The base receives the local cast reference, so a reassignment inside the base
            // changes model, not the caller's dto.
            base.AtualizarDto(ref model);
        }

        public ICommand RemoverVolumeCommand { get; set; }
        public ICommand AdicionarVolumeCommand { get; set; }
    }
}
