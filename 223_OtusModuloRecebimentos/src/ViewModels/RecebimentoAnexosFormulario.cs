/*
 * Builds the attachments form for a receipt. The wrapped RecebimentoDto feeds a
 * RecebimentoAnexosViewModel, which the form shows as its single tab with a fixed title and
 * description.
 */
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    public class RecebimentoAnexosFormulario :
        FormularioEntity<RecebimentoDto>
    {
        public RecebimentoAnexosFormulario(RecebimentoDto recebimento)
            : base(recebimento)
        {
            AdicionarProjetarAbas(
              new RecebimentoAnexosAbaViewModel(new RecebimentoAnexosViewModel(Dto))
            );
        }
    }

    /// <summary>
    /// Tab wrapper that only supplies the header texts and passes the inner view model to the base.
    /// </summary>
    public class RecebimentoAnexosAbaViewModel : AbaPrincipalViewModelBase
    {
        public RecebimentoAnexosAbaViewModel(IViewModelPrincipal viewModel)
            : base("ANEXOS RECEBIMENTO", "Anexos do recebimento", viewModel) { }
    }
}
