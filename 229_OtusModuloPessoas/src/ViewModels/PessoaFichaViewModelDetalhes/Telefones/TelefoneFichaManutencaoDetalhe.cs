/*
 * Edits one phone entry: it holds the type combo, the number, the contact, and a FixoViewModel or
 * MovelViewModel that is picked by the selected type. ProjectedAsViewModel must run before
 * AtualizarDto or Dispose, because it creates TiposTelefone and ViewModel, which those methods
 * use. Each change of the selected type rebuilds ViewModel over the same TelefoneDto. AtualizarDto
 * writes the type, number and contact back into a Telefone, then lets ViewModel write its own
 * fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.FixosMoveis;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones
{
    public class TelefoneFichaManutencaoDetalhe : FichaManutencaoDetalheBase<Telefone>
    {
        private readonly IEnumerable<TipoTelefone> _tiposTelefonesDisponiveis;
        public TelefoneFichaManutencaoDetalhe(Telefone baseDto, IEnumerable<TipoTelefone> tiposTelefonesDisponiveis) : base(baseDto)
        {
            _tiposTelefonesDisponiveis = tiposTelefonesDisponiveis;
        }

        public TipoTelefoneComboBoxViewModel TiposTelefone
        {
            get { return GetProperty(() => TiposTelefone); }
            set { SetProperty(() => TiposTelefone, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Número' é obrigatório.")]
        public string Numero
        {
            get { return GetProperty(() => Numero); }
            set { SetProperty(() => Numero, value); }
        }

        public string Contato
        {
            get { return GetProperty(() => Contato); }
            set { SetProperty(() => Contato, value); }
        }

		public ViewModelDtoBase<TelefoneDto> ViewModel
		{
			get { return GetProperty(() => ViewModel); }
			set { SetProperty(() => ViewModel, value); }
		}

		public override void ProjectedAsViewModel()
        {
            TiposTelefone = new TipoTelefoneComboBoxViewModel(Dto, _tiposTelefonesDisponiveis);
		    TiposTelefone.AlterouItemSelecionadoEvent += TiposTelefoneOnAlterouItemSelecionadoEvent;
            // The handler is called here by hand so that ViewModel is set for the type already
            // selected, before any change is raised.
            TiposTelefoneOnAlterouItemSelecionadoEvent(this, TiposTelefone.ItemSelecionado);
			Numero = Dto.TelefoneDto.Numero;
		    Contato = Dto.TelefoneDto.Contato;
        }

        private void TiposTelefoneOnAlterouItemSelecionadoEvent(object sender, TipoTelefone tipoTelefone)
        {
            // Principal, Comercial, Fax and Residencial do not derive from Movel, so they get
            // FixoViewModel. Celular, Cotacao and WhatsApp get MovelViewModel.
            ViewModel = !tipoTelefone.Is<Movel>() ? new FixoViewModel(Dto.TelefoneDto) : new MovelViewModel(Dto.TelefoneDto);
            ViewModel.ProjectedAsViewModel();
		}

        public override void AtualizarDto<T>(ref T dto)
        {
            // When dto is not a Telefone, the cast yields null and nothing is written.
            var telefone = dto as Telefone;
            if (telefone.IsNull())
                return;

            telefone.TipoTelefone = TiposTelefone.ItemSelecionado;
            telefone.TelefoneDto.Numero = Numero;
            telefone.TelefoneDto.Contato = Contato;
            // A ref argument must be a variable and cannot be a property, so TelefoneDto is first
            // copied into a local.
            var telefoneDto = telefone.TelefoneDto;
            ViewModel.AtualizarDto(ref telefoneDto);
            base.AtualizarDto(ref telefone);
        }

        public override void Dispose()
        {
            // The handler is detached before the combo is disposed, so the combo keeps no
            // reference back to this entry.
            TiposTelefone.AlterouItemSelecionadoEvent -= TiposTelefoneOnAlterouItemSelecionadoEvent;
            TiposTelefone.Dispose();
            base.Dispose();
        }
    }
}
