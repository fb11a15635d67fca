/*
 * Edits the list of loading municipalities of a manifest DTO. ProjectedAsViewModel must run first:
 * it creates Municipios from Dto.MunicipiosCarregamento, subscribes to its change event and sets
 * TemItens. A municipality picked through MunicipioCommandParameter lands in Municipio.
 * AdicionarCommand appends it and resets the slot, and RemoverCommand drops the MunicipioDto it
 * receives. AtualizarDto writes the current items back into the manifest DTO before the base
 * update runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels
{
    public class CarregamentoViewModel : ViewModelDtoBase<ManifestoEletronicoDocumentoFiscalDto>
    {
        #region Construtor

        public CarregamentoViewModel(ManifestoEletronicoDocumentoFiscalDto dto) : base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
		}

        private bool PodeAdicionar()
		{
            // Blocks adding while the slot is null or holds the MunicipioDtoNull placeholder that
            // Adicionar leaves after each add.
            return Municipio.IsNotNull() && Municipio.IsNot<MunicipioDtoNull>();
		}

        private void Adicionar()
		{
            Municipios.Adicionar(Municipio);
            // Resetting to the placeholder disables AdicionarCommand until another municipality is
            // picked, so one pick cannot be added twice.
            Municipio = new MunicipioDtoNull();
		}

		private bool PodeRemover(object obj)
		{
			return obj.IsNotNull() && obj is MunicipioDto;
		}

		private void Remover(object obj)
		{
            Municipios.Remover(obj as MunicipioDto);
        }

        #endregion

        #region Propriedades


        public SelecaoCommandParameter<MunicipioDto> MunicipioCommandParameter
		{
			get
			{
				// A new parameter is built on each read; its callback only stores the chosen
				// municipality, and adding it to the list is left to AdicionarCommand.
				return new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView",
                    municipio =>
					{
                        Municipio = municipio;
					}, true);
			}
        }


        public MunicipioDto Municipio
        {
            get => GetProperty(() => Municipio);
            set => SetProperty(() => Municipio, value);
        }

        [Valid]
		public Lista<MunicipioDto> Municipios { get; set;}

		#endregion

		#region Métodos

		public override void ProjectedAsViewModel()
		{
			Municipios = new Lista<MunicipioDto>();
			Municipios.AlterouEvent += MunicipiosOnAlterouEvent;
            Municipios.Adicionar(Dto.MunicipiosCarregamento);
            Municipios.PosicionarNoPrimeiro();

			// The initial value comes from the DTO's list; after that, the change handler keeps it
			// current.
			TemItens = Dto.MunicipiosCarregamento.Any();
		}


        public override void AtualizarDto<T>(ref T dto)
		{
            var manifestoEletronicoDocumentoFiscal = dto as ManifestoEletronicoDocumentoFiscalDto;

			if (manifestoEletronicoDocumentoFiscal.IsNull())
				return;

            // A new List is built from the items, so later edits to Municipios do not reach the
            // DTO's list.
            manifestoEletronicoDocumentoFiscal.MunicipiosCarregamento = new List<MunicipioDto>(Municipios.Itens);

            base.AtualizarDto(ref manifestoEletronicoDocumentoFiscal);
        }

		private void MunicipiosOnAlterouEvent(object sender, IEnumerable<MunicipioDto> municipioDtos)
        {
            // Recomputes TemItens from the changed items and raises a change for Valido, so
            // anything bound to validity re-evaluates after each add or remove.
            TemItens = municipioDtos.Any();
			RaisePropertyChanged(() => Valido);
		}

		public bool TemItens
		{
            get => GetProperty(() => TemItens);
            set => SetProperty(() => TemItens, value);
        }

		#endregion

		#region Comandos

		public ICommand AdicionarCommand { get; set; }

		public ICommand RemoverCommand { get; set; }

        #endregion

		#region Destrutor

		public override void Dispose()
		{
            // Municipios is disposed before the base, which relies on ProjectedAsViewModel having
            // created it.
            Municipios.Dispose();
			base.Dispose();
		}

        #endregion
	}
}
