/*
 * Row editor of the grid: it sets the label to "Linha", passes no search delegate, and on
 * projection marks as selected the rows already used by the grid's items.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.Grades.ViewModels
{
    public class LinhasViewModel : LinhasColunasViewModel
    {
        public LinhasViewModel(GradeDto dto)
            : base(dto, null)
        {
            LinhaColuna = "Linha";
        }

        [Valid(ErrorMessage = "Selecione as Linhas")]
        public override LinhasColunas LinhasColunas
        {
            get { return GetProperty(() => LinhasColunas); }
            set { SetProperty(() => LinhasColunas, value); }
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            // Distinct row descriptions of the items, so items on rows A, A, B give A and B, are
            // each mapped to the first matching DTO, or to null if none matches.
            LinhasColunas.AdicionarLinhasColunasSelecionadas(Dto.Itens.Select(x => x.Linha.Descricao).Distinct().Select((item) => Dto.LinhasColunas.FirstOrDefault(x => x.Descricao.Equals(item))).ToList());
        }
    }
}
