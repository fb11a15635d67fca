/*
 * Update form for a grade. All behaviour comes from FichaBaseAtualizar, closed over GradeDto,
 * GradeViewModel and IGradeModuleService, with the injected service handed straight to the base.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.Grades;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using Infraestrutura.ViewModels;

    public class GradeFichaAtualizarViewModel : FichaBaseAtualizar<GradeDto, GradeViewModel, IGradeModuleService>
    {
        #region Constructors

        public GradeFichaAtualizarViewModel(IWService service)
            : base(service)
        {
        }

        #endregion Constructors
    }
}
