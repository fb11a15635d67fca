/*
 * View model for a grade's active flag and description, kept in step with its GradeDto. Projection
 * reads both values from the DTO, AtualizarDto writes both back, and every change to the
 * description is also copied into the DTO at once. It also supplies the list and form titles and
 * builds the tabbed GradeFormulario.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using System.ComponentModel.DataAnnotations;
    using MelriRa.Application.Main.Dto.Cadastros.Grades;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.ViewModels;

    public class GradeViewModel : ViewModelAtivoBase<GradeDto>, IViewModelPrincipal
    {
        #region Constructors

        public GradeViewModel()
        {
        }

        public GradeViewModel(GradeDto dto) : base(dto)
        {
        }

        #endregion Constructors

        #region Properties

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            // The callback runs after a changed value is stored, so Dto.Descricao is current even
            // before AtualizarDto is called.
            set { SetProperty(() => Descricao, value, AtualizarDescricaoDto); }
        }

        #endregion Properties

        #region Methods

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var gradeDto = dto as GradeDto;
            // A DTO of any other type, or null, is left untouched.
            if (gradeDto == null) return;

            gradeDto.Ativo = Ativo;
            gradeDto.Descricao = Descricao;

            // The base update runs after the grade fields are written, with the same DTO.
            base.AtualizarDto(ref gradeDto);
        }

        public string ToTituloLista()
        {
            return "Grades";
        }

        public string ToTituloFicha()
        {
            return "Grade";
        }

        public IFormulario CriarFormulario()
        {
            // Each call builds a new form over this view model's DTO.
            return new GradeFormulario(Dto);
        }

        private void AtualizarDescricaoDto()
        {
            Dto.Descricao = Descricao;
        }

        #endregion Methods
    }
}
