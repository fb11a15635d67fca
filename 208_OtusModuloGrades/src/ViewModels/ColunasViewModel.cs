/*
 * Columns side of the shared lines-and-columns editor: it reuses the LinhasColunasViewModel logic
 * with the label "Coluna". When it projects from the DTO, it preselects the columns that the
 * grade's items already use.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using System.Linq;
    using MelriRa.Application.Main.Dto.Cadastros.Grades;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

    public class ColunasViewModel : LinhasColunasViewModel
    {
        #region Constructors

        public ColunasViewModel(GradeDto dto)
            : base(dto, null)
        {
            LinhaColuna = "Coluna";
        }

        #endregion Constructors

        #region Properties

        [Valid(ErrorMessage = "Selecione as Colunas")]
        public override LinhasColunas LinhasColunas
        {
            get { return GetProperty(() => LinhasColunas); }
            set { SetProperty(() => LinhasColunas, value); }
        }

        #endregion Properties

        #region Methods

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Takes each distinct column description found in Dto.Itens, in first-seen order, and
            // maps it to the first Dto.LinhasColunas entry with an equal description. For example,
            // items whose columns are P, M, P yield the entries for P and then M.
            LinhasColunas.AdicionarLinhasColunasSelecionadas(Dto.Itens.Select(x => x.Coluna.Descricao).Distinct().Select(item => Dto.LinhasColunas.FirstOrDefault(x => x.Descricao.Equals(item))).ToList());
        }

        #endregion Methods
    }
}
