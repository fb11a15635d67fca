/*
 * Adds the transport vehicle to the carrier-and-volumes view model. A vehicle is either picked
 * from the selected carrier's vehicles or typed by hand as plate, ANTT and UF. The Veiculos list
 * always gets a placeholder whose Placa is "Nenhum". Selecting the placeholder shows the manual
 * fields, and AtualizarDto uses the selection and the typed plate to decide which vehicle ends up
 * in the Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Transportes
{
    public class TransporteVolumesVeiculoViewModel : TransporteVolumesViewModel
    {
        public TransporteVolumesVeiculoViewModel(MovimentacaoDto dto)
            : base(dto)
        {
        }

        public ISelecaoCommandParameter UfCommandParameter
        {
            // A new parameter object on each read; it opens the "UFListaView" selection and
            // assigns the chosen UF to Uf.
            get { return new SelecaoCommandParameter<UFDto>("UFListaView", uf => Uf = uf, true); }
        }

        public Lista<VeiculoDto> Veiculos
        {
            get { return GetProperty(() => Veiculos); }
            set { SetProperty(() => Veiculos, value); }
        }

        public UFDto Uf
        {
            get { return GetProperty(() => Uf); }
            // SiglaUf is derived from Uf, so it is notified whenever Uf changes.
            set { SetProperty(() => Uf, value, () => RaisePropertyChanged(() => SiglaUf)); }
        }

        public string Antt
        {
            get { return GetProperty(() => Antt); }
            set { SetProperty(() => Antt, value); }
        }

        public string Placa
        {
            get { return GetProperty(() => Placa); }
            set { SetProperty(() => Placa, value); }
        }

        public string SiglaUf
        {
            get
            {
                // Empty when no UF is set or when it is the UFDtoNull placeholder object.
                if (Uf.IsNotNull() && Uf.IsNot<UFDtoNull>())
                    return Uf.Sigla;

                return string.Empty;
            }
        }

        protected override void CallbackSetPessoa(PessoaDto pessoaDto)
        {
            base.CallbackSetPessoa(pessoaDto);

            // Adds the chosen carrier's vehicles to the list that already holds the placeholder,
            // then moves the selection to the first item.
            Veiculos.Adicionar(pessoaDto.Veiculos);
            Veiculos.PosicionarNoPrimeiro();
        }

        public override void ProjectedAsViewModel()
        {
            Uf = Dto.Veiculo.Uf;
            Antt = Dto.Veiculo.Antt;
            Placa = Dto.Veiculo.Placa.RemoverPontoBarraHifen();

            // Veiculos is rebuilt on each projection. The handler is attached before the
            // placeholder is added, so any selection change the add produces already updates
            // CamposVeiculoVisivel.
            Veiculos = new Lista<VeiculoDto>();

            Veiculos.AlterouItemSelecionadoEvent += VeiculosOnAlterouItemSelecionadoEvent;
            Veiculos.Adicionar(new VeiculoDto { Placa = "Nenhum" });

            // Runs after Veiculos exists, because the base builds the carrier child whose
            // callback, CallbackSetPessoa, adds to Veiculos.
            base.ProjectedAsViewModel();
        }

        private void VeiculosOnAlterouItemSelecionadoEvent(object sender, VeiculoDto veiculoDto)
        {
            // The manual vehicle fields are shown only while the "Nenhum" placeholder is selected.
            CamposVeiculoVisivel = veiculoDto.Placa == "Nenhum";
        }

        public bool CamposVeiculoVisivel
        {
            get { return GetProperty(() => CamposVeiculoVisivel); }
            set { SetProperty(() => CamposVeiculoVisivel, value); }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoDto = dto as MovimentacaoDto;
            if (movimentacaoDto.IsNull())
                return;

            // Three cases. With the placeholder selected and a blank plate, the Dto gets a
            // VeiculoDtoNull. With the placeholder and a typed plate such as "ABC1234", it gets a
            // new VeiculoDto built from Antt, Uf and Placa. With a real vehicle selected, it gets
            // that list item. Veiculos must have a selected item.
            if (Veiculos.ItemSelecionado.Placa == "Nenhum"
                && string.IsNullOrWhiteSpace(Placa))
                movimentacaoDto.Veiculo = new VeiculoDtoNull();
            else if (Veiculos.ItemSelecionado.Placa == "Nenhum"
                && !string.IsNullOrWhiteSpace(Placa))
                movimentacaoDto.Veiculo = new VeiculoDto
                {
                    Antt = Antt,
                    Uf = Uf,
                    Placa = Placa
                };
            else if (Veiculos.ItemSelecionado.Placa != "Nenhum")
                movimentacaoDto.Veiculo = Veiculos.ItemSelecionado;

            // The base then writes the volumes and the carrier.
            base.AtualizarDto(ref movimentacaoDto);
        }

        public override void Dispose()
        {
            Veiculos.AlterouItemSelecionadoEvent -= VeiculosOnAlterouItemSelecionadoEvent;
            Veiculos.Dispose();
            base.Dispose();
        }
    }
}
