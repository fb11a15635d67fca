/*
 * Preview of a grid: it shows the grid's description and keeps the row and column view models
 * handed over through the two Setar...Event handlers. When AtualizarDto runs, it crosses every row
 * with every column and adds the resulting items to the GradeDto. Validation always passes.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Grades.ViewModels
{
    public class VisualizacaoViewModel : ViewModelDtoBase<GradeDto>
    {
        public VisualizacaoViewModel(GradeDto dto)
            : base(dto)
        {
            Linhas = new List<LinhaColunaViewModel>();
            Colunas = new List<LinhaColunaViewModel>();
        }

        #region Descricao
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }
        #endregion

        /// <summary>
        /// Does nothing unless dto is a GradeDto, because of the null-conditional call.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            (dto as GradeDto)?.AdicionarItens(MontarGrade());
        }

        public IEnumerable<LinhaColunaViewModel> Linhas { get; protected set; }
        public IEnumerable<LinhaColunaViewModel> Colunas { get; protected set; }

        public void SetarLinhasParaVisualizacaoEvent(object sender, IEnumerable<LinhaColunaViewModel> linhasDeGradeSelecionadas)
        {
            Linhas = linhasDeGradeSelecionadas;
        }

        public void SetarColunasParaVisualizacaoEvent(object sender, IEnumerable<LinhaColunaViewModel> linhasDeGradeSelecionadas)
        {
            Colunas = linhasDeGradeSelecionadas;
        }

        private IEnumerable<ItemDto> MontarGrade()
        {
            List<ItemDto> itemDtoes = new List<ItemDto>();
            // Both start as empty lists, so null appears only if a handler passed null; then an
            // empty ItemDtoNull list is returned.
            if (Linhas == null || Colunas == null)
            {
                return new List<ItemDtoNull>();
            }

            // Row-major cross product: 2 rows by 3 columns give 6 items, L1C1, L1C2, L1C3, L2C1,
            // L2C2, L2C3; an empty side gives none.
            foreach (var linha in Linhas)
            {
                itemDtoes.AddRange(Colunas.Select(coluna => new ItemDto() { Linha = linha.Dto, Coluna = coluna.Dto }));
            }
            return itemDtoes;
        }

        public override bool Valido => true;

        public override void ProjectedAsViewModel()
        {
            Descricao = Dto.Descricao;
        }
    }
}
