/*
 * Presents a dose DTO to the UI through one required Descricao field. ProjectedAsViewModel loads
 * the field from Dto, AtualizarDto copies it into a DTO it is given, and CriarFormulario builds a
 * DoseFormulario over the same Dto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.Dose
{
    public class DoseViewModel : ViewModelDtoBase<DoseDto>, IViewModelPrincipal, IViewModelTitulo
    {
        /// <summary>
        /// Não utilizar este construtor.
        /// </summary>
        public DoseViewModel()
        {
        }

        public DoseViewModel(DoseDto dto) : base(dto)
        {
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The lambda passed to SetProperty copies the current value into Dto.Descricao, so the
            // wrapped DTO follows edits without waiting for AtualizarDto.
            set { SetProperty(() => Descricao, value, () => { Dto.Descricao = Descricao; }); }
        }

        public IFormulario CriarFormulario()
        {
            return new DoseFormulario(Dto);
        }

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            DoseDto a = dto as DoseDto;

            // The as cast yields null for a null dto or for any other DTO type, so such input is
            // left untouched and the base update is skipped.
            if (a == null) return;

            a.Descricao = Descricao;

            base.AtualizarDto(ref a);
        }

        public string ToTituloLista()
        {
            return "Doses";
        }

        public string ToTituloFicha()
        {
            return "Dose";
        }
    }
}
