/*
 * List screen for grades. It gives ListaReferencia the session, the add and update view names as
 * navigation targets, the service, and the sources for active and inactive entities.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.Grades;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using Infraestrutura.Interfaces;
    using Infraestrutura.ViewModels;
    using Infraestrutura.ViewModels.Options;
    using Views;

    public class GradeListaViewModel : ListaReferencia<GradeDto, GradeViewModel, IGradeModuleService, Grade>
    {
        #region Constructors

        /// <summary>
        /// typeof(...).Name yields the bare class name, which is the key that
        /// RegisterTypeForNavigation uses in GradeModulo, so the two must stay in step.
        /// </summary>
        public GradeListaViewModel(ISessao sessao, IWService service, IEntityAtivos<GradeDto, IGradeModuleService> ativos, IEntityInativos<GradeDto, IGradeModuleService> inativos)
            : base(sessao, typeof(GradeFichaAdicionarView).Name, typeof(GradeFichaAtualizarView).Name, service, ativos, inativos)
        {
        }

        #endregion Constructors
    }
}
