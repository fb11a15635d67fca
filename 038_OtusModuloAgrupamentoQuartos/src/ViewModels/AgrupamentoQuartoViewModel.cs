/*
 * Wraps an AgrupamentoQuartoDto as a bindable list row and form source. ProjectedAsViewModel
 * copies the Dto's values into the DevExpress-backed properties and works out CheckVisivel.
 * AtualizarDto writes them back into a target Dto. Descricao is also pushed into Dto on every
 * change. CriarFormulario opens the detail form with the service passed to the third constructor.
 */
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.AgrupamentoQuartos.ViewModels
{
    using System.ComponentModel.DataAnnotations;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Otus.Infraestrutura.Models.DadosSistema;

    public class AgrupamentoQuartoViewModel : ViewModelAtivoBase<AgrupamentoQuartoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Only the constructor that takes a service sets this; the other two leave it null.
        /// </summary>
        public readonly IWService _service;

        public AgrupamentoQuartoViewModel()
        {
        }
        public AgrupamentoQuartoViewModel(AgrupamentoQuartoDto dto) : base(dto)
        {
        }

        public AgrupamentoQuartoViewModel(AgrupamentoQuartoDto dto, IWService service) : base(dto)
        {
            _service = service;
        }

        public bool CheckVisivel
        {
            get { return GetProperty(() => CheckVisivel); }
            set { SetProperty(() => CheckVisivel, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // SetProperty runs AtualizarDescricaoDto only when the value actually changes, so
            // Dto.Descricao follows edits even before AtualizarDto is called.
            set { SetProperty(() => Descricao, value, AtualizarDescricaoDto); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;

            // True only if at least one of the login, password or hotel code in the general
            // settings is non-empty and the Dto has a room portal code. For example, a login set
            // but an empty CodigoQuartoPortalHunit gives false.
            CheckVisivel = (!HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.LoginHunit.Valor) || !HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.SenhaHunit.Valor) || !HelperString.IsNullOrEmpty(ConfiguracaoDto.Geral.CodigoHotelHunit.Valor)) && !HelperString.IsNullOrEmpty(Dto.CodigoQuartoPortalHunit);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var agrupamentoQuartoDto = dto as AgrupamentoQuartoDto;
            // A null dto, or one of another type, leaves the target untouched and skips the base
            // update.
            if (agrupamentoQuartoDto == null)
            {
                return;
            }

            agrupamentoQuartoDto.Ativo = Ativo;
            agrupamentoQuartoDto.Descricao = Descricao;
            // The base update runs after Ativo and Descricao are copied.
            base.AtualizarDto(ref dto);
        }

        public string ToTituloLista()
        {
            return "Agrupamento de quartos";
        }

        public string ToTituloFicha()
        {
            return "Agrupamento de quarto";
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Each call flips the selection, so two calls restore the original state.
            Selecionado = !Selecionado;
        }

        public IFormulario CriarFormulario()
        {
            // The form gets the shared Dto and _service, which is null unless the service
            // constructor was used.
            return new AgrupamentoQuartoFormulario(Dto, new AgrupamentoQuartoFichaAtualizarViewModel(_service));
        }

        private void AtualizarDescricaoDto()
        {
            Dto.Descricao = Descricao;
        }
    }
}
