/*
 * Editable view model for one segmentation type that copies Ativo and Descricao between the DTO
 * and its bindable properties. ProjectedAsViewModel fills the properties from the DTO, and
 * AtualizarDto writes them back before delegating to the base. It also supplies the list and form
 * titles, builds the form, and holds a selection flag that can be toggled.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.TiposSegmentacao.ViewModels
{
    public class TipoSegmentacaoViewModel : ViewModelAtivoBase<TipoSegmentacaoDto>, IViewModelPrincipal
    {
        public TipoSegmentacaoViewModel()
        {
        }

        public TipoSegmentacaoViewModel(TipoSegmentacaoDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// With AllowEmptyStrings false, validation fails for null, empty and whitespace-only
        /// values.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Only the two fields copied below reach the DTO here; anything else is left to the base
        /// implementation.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var resultado = (dto as TipoSegmentacaoDto);
            // A DTO of any other type is left untouched, and the base is not called.
            if (resultado == null)
                return;
            resultado.Ativo = Ativo;
            resultado.Descricao = Descricao;
            base.AtualizarDto(ref resultado);
        }

        public string ToTituloLista()
        {
            return "Tipos de segmentação";
        }

        public string ToTituloFicha()
        {
            return "Tipo de segmentação";
        }

        public IFormulario CriarFormulario()
        {
            return new TipoSegmentacaoFormulario(Dto);
        }

        #region IViewModelSelecao Members

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Flips the flag: false becomes true and true becomes false.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        #endregion


        private void ChangedPropertiesToDto()
        {
            Dto.Descricao = Descricao;
        }
    }
}
