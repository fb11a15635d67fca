/*
 * Declares an auxiliary general-information tab whose subtitle is not a fixed text but is read
 * from the given view model's Subtitulo when it is built.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Abas
{
    public class InformacoesGeraisAbaViewModel : AbaAuxiliarViewModelBase
    {
        public InformacoesGeraisAbaViewModel(MovimentacoesReferenciadaViewModel viewModel)
            : base("INFORMAÇÕES GERAIS", viewModel.Subtitulo, viewModel)
        {

        }
    }
}
