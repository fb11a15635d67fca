/*
 * Guards saving an edited receivable. If the form reports a changed boleto account, the user must
 * confirm that the boleto will be deleted before the base save runs. After confirming, the user
 * also sees a notice about boletos already sent in a remittance file.
 */
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Recebimentos.ViewModels
{
    public class RecebimentoFichaAtualizarViewModel : FichaBaseAtualizar<RecebimentoDto, RecebimentoViewModel, IRecebimentoModuleService>
    {
        public RecebimentoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }


        protected override async Task Gravar()
        {
            // If the user declines, the base save is never called and nothing is written.
            if (ValidarContaBoleto())
            {
                await base.Gravar();
            }
        }

        private bool ValidarContaBoleto()
        {
            // Without an account change there is nothing to confirm, so saving goes ahead.
            if (!Formulario.To<RecebimentoFormulario>().AlterouContaBoleto)
            {
                return true;
            }

            var resultado = DialogoFactory.MostrarDialogoSimNao("Essa parcela possui boleto. A conta foi alterada e o boleto será excluído. Deseja continuar?");
            if (resultado == MessageBoxResult.Yes)
            {
                // This notice only informs the user and does not change the result.
                DialogoFactory.MostrarDialogoConfirma(
                    "Caso o boleto tenha sido remetido em arquivo de remessa o mesmo deve ser baixado manualmente através do portal do banco.");
            }

            return resultado == MessageBoxResult.Yes;

        }




    }
}
