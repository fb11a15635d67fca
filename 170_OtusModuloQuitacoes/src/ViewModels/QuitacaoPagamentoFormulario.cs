/*
 * A form over a QuitacaoDto whose constructor adds one tab wrapping a QuitacaoPagamentoViewModel
 * built from the form's Dto.
 */
namespace Otus.Modulo.Quitacoes.ViewModels
{
    using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class QuitacaoPagamentoFormulario : FormularioEntity<QuitacaoDto>
    {
        public QuitacaoPagamentoFormulario(QuitacaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new QuitacaoAbaViewModel(new QuitacaoPagamentoViewModel(Dto)));
        }
    }
}
