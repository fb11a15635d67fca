/*
 * Edits the volume list of a movement. Quantidade, Especie, Marca, Numeracao and the weights act
 * as an entry form: AdicionarVolumeCommand copies them into a new VolumeDto, appends it to Volumes
 * and clears the form, while RemoverVolumeCommand removes the item passed to it. TemItens follows
 * whether the list has entries through its AlterouEvent. ProjectedAsViewModel loads Dto.Volumes
 * and AtualizarDto writes the list back, while Totalizar fills the weight fields from the
 * movement's items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Reports;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes
{
    public class VolumesViewModel : ViewModelDtoBase<MovimentacaoDto>
    {

        public VolumesViewModel(MovimentacaoDto dto)
            : base(dto)
        {
            // An empty list exists from construction so the commands have a target; projection
            // replaces it and only then attaches AlterouEvent.
            Volumes = new Lista<VolumeDto>();
            AdicionarVolumeCommand = new DelegateCommand(AdicionarVolume);
            RemoverVolumeCommand = new DelegateCommand<object>(RemoverVolume);
        }

        private void AdicionarVolume()
        {
            // For example, Quantidade 3, Especie "CX", PesoBruto 15 produce a volume with those
            // values, and the form then resets.
            var volume = new VolumeDto
            {
                Quantidade = Quantidade,
                Marca = Marca,
                Numeracao = Numeracao,
                Especie = Especie,
                PesoBruto = PesoBruto,
                PesoLiquido = PesoLiquido
            };

            Volumes.Adicionar(volume);
            // The reset also zeroes PesoBruto and PesoLiquido, including values Totalizar filled
            // in.
            InicializarPropriedades();
        }

        private void InicializarPropriedades()
        {
            Quantidade = 0;
            Marca = string.Empty;
            Numeracao = string.Empty;
            Especie = string.Empty;
            PesoBruto = decimal.Zero;
            PesoLiquido = decimal.Zero;
        }

        private void RemoverVolume(object obj)
        {
            // Any parameter that is not a VolumeDto becomes null through the cast.
            Volumes.Remover(obj as VolumeDto);
        }

        public bool TemItens
        {
            get { return GetProperty(() => TemItens); }
            set { SetProperty(() => TemItens, value); }
        }

        public Lista<VolumeDto> Volumes
        {
            get { return GetProperty(() => Volumes); }
            set { SetProperty(() => Volumes, value); }
        }

        public int Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public string Especie
        {
            get { return GetProperty(() => Especie); }
            set { SetProperty(() => Especie, value); }
        }

        public string Marca
        {
            get { return GetProperty(() => Marca); }
            set { SetProperty(() => Marca, value); }
        }

        public string Numeracao
        {
            get { return GetProperty(() => Numeracao); }
            set { SetProperty(() => Numeracao, value); }
        }

        public decimal PesoBruto
        {
            get { return GetProperty(() => PesoBruto); }
            set { SetProperty(() => PesoBruto, value); }
        }

        public decimal PesoLiquido
        {
            get { return GetProperty(() => PesoLiquido); }
            set { SetProperty(() => PesoLiquido, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Replaces the constructor's list, so TemItens tracks list changes only after this has
            // run; its first value comes from Dto.Volumes.
            Volumes = new Lista<VolumeDto>();
            Volumes.Adicionar(Dto.Volumes);
            Volumes.PosicionarNoPrimeiro();

            Volumes.AlterouEvent += VolumesOnAlterouEvent;
            TemItens = Dto.Volumes.Any();

            // Ends projection with the weight fields prefilled from the item totals.
            Totalizar();
        }

        private void VolumesOnAlterouEvent(object sender, IEnumerable<VolumeDto> volumeDtos)
        {
            TemItens = volumeDtos.Any();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;

            // Returns when the input is not a MovimentacaoDto, and no base update runs in either
            // case.
            if (movimentacaoDto.IsNull())
                return;

            movimentacaoDto.Volumes = Volumes.Itens;
        }

        public void Totalizar()
        {
            // Sums over the movement's items, not the volumes. For example, items with
            // TotalPesoBruto 10.5 and 4.5 give PesoBruto 15.0, and no items give zero.
            PesoBruto = Dto.Itens.Sum(x => x.TotalPesoBruto);
            PesoLiquido = Dto.Itens.Sum(x => x.TotalPesoLiquido);
        }

        /// <summary>
        /// Both commands are assigned in the constructor and remain settable.
        /// </summary>
        public ICommand AdicionarVolumeCommand { get; set; }

        public ICommand RemoverVolumeCommand { get; set; }

        public override void Dispose()
        {
            Volumes.Dispose();
            Volumes.AlterouEvent -= VolumesOnAlterouEvent;
            base.Dispose();
        }
    }
}
