/*
 * A form over a QuitacaoDto whose constructor adds one tab wrapping a QuitacaoRecebimentoViewModel
 * built from the form's Dto.
 */
namespace Otus.Modulo.Quitacoes.ViewModels
{
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class QuitacaoRecebimentoFormulario : FormularioEntity<QuitacaoDto>
    {
        public QuitacaoRecebimentoFormulario(QuitacaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new QuitacaoAbaViewModel(new QuitacaoRecebimentoViewModel(Dto)));
        }
    }
}
