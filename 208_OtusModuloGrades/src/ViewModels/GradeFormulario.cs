/*
 * Builds the tabbed grade form from one GradeDto. It creates the main, lines, columns and preview
 * view models over that same DTO and adds one tab for each. The lines and columns editors notify
 * each other when an entry is registered. Each change to either editor's selected list is pushed
 * to the preview, and Dispose detaches those preview handlers again.
 */
namespace Otus.Modulo.Grades.ViewModels
{
    using MelriRa.Application.Main.Dto.Cadastros.Grades;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class GradeFormulario : FormularioEntity<GradeDto>
    {
        #region Fields

        private readonly LinhasViewModel _linhas;
        private readonly ColunasViewModel _colunas;
        private readonly VisualizacaoViewModel _visualizacao;

        #endregion Fields

        #region Constructors

        public GradeFormulario(GradeDto dto)
            : base(dto)
        {
            var gradeViewModel = new GradeViewModel(Dto);
            _linhas = new LinhasViewModel(Dto);
            _colunas = new ColunasViewModel(Dto);
            _visualizacao = new VisualizacaoViewModel(Dto);

            // Cross-wiring: a registration raised by one editor reaches the other editor's
            // handler, and the reverse holds too.
            _linhas.CadastrouLinhaColuna += _colunas.SetarLinhaColunaCadastradaEvent;
            _colunas.CadastrouLinhaColuna += _linhas.SetarLinhaColunaCadastradaEvent;

            // The preview receives line and column selection changes through separate handlers, so
            // it can tell which axis changed.
            _linhas.LinhasColunas.LinhasColunasSelecionadas.AlterouEvent += _visualizacao.SetarLinhasParaVisualizacaoEvent;
            _colunas.LinhasColunas.LinhasColunasSelecionadas.AlterouEvent += _visualizacao.SetarColunasParaVisualizacaoEvent;

            AdicionarProjetarAbas(new GradeAbaViewModel(gradeViewModel), new LinhasAbaViewModel(_linhas), new ColunasAbaViewModel(_colunas),
                new VisualizacaoAbaViewModel(_visualizacao));

            _linhas.AjustarGrade();
            _colunas.AjustarGrade();
        }

        #endregion Constructors

        #region Methods

        public override void Dispose()
        {
            // Removes the two preview subscriptions made in the constructor, so the selected lists
            // stop holding references to the preview view model.
            _linhas.LinhasColunas.LinhasColunasSelecionadas.AlterouEvent -= _visualizacao.SetarLinhasParaVisualizacaoEvent;
            _colunas.LinhasColunas.LinhasColunasSelecionadas.AlterouEvent -= _visualizacao.SetarColunasParaVisualizacaoEvent;
            base.Dispose();
        }

        #endregion Methods
    }
}
