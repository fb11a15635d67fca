/*
 * Presents a posologia DTO through a required Descricao field, which each set writes back to Dto,
 * plus a Selecionado flag used for list selection. ProjectedAsViewModel fills the field from Dto,
 * AtualizarDto copies it into a DTO it is given, and CriarFormulario builds the posologia form.
 */
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.Posologia
{
    public class PosologiaViewModel : ViewModelDtoBase<PosologiaDto>, IViewModelPrincipal, IViewModelTitulo, IViewModelSelecao
    {
        /// <summary>
        /// Não utilizar este construtor.
        /// </summary>
        public PosologiaViewModel()
        {
        }

        public PosologiaViewModel(PosologiaDto dto) : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, () => { Dto.Descricao = Descricao; }); }
        }

        public IFormulario CriarFormulario()
        {
            return new PosologiaFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            PosologiaDto a = dto as PosologiaDto;

            // A null dto or any other DTO type leaves dto unchanged and skips the base update.
            if (a == null) return;

            a.Descricao = Descricao;

            base.AtualizarDto(ref a);
        }

        public string ToTituloLista()
        {
            return "Posologias";
        }

        public string ToTituloFicha()
        {
            return "Posologia";
        }

        /// <summary>
        /// Selecionado exists only on the view model: it is never loaded from or copied into the
        /// DTO.
        /// </summary>
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Selecionar()
        {
            // Toggles the flag, so two calls restore it: false becomes true, then false again.
            Selecionado = !Selecionado;
        }
    }
}
