/*
 * Decides whether a customer's receipts fit within their credit limit and, when they don't, lets
 * the sale continue only after the user confirms and holds the permission to exceed the limit. The
 * constructor shows the credit-limit view only for customers whose limit is positive. `Validar`
 * recomputes `SaldoLimiteCredito` from the receipts total, and that validated property is what the
 * view displays.
 */
using System.Windows;
using Otus.Infraestrutura.Models.DadosSistema;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Pagamentos
{
    public class LimiteCreditoViewModel : ViewModelValidationBase
    {
        public LimiteCreditoViewModel(PessoaDto pessoa)
        {
            Pessoa = pessoa;
            // A zero or negative limit means the customer has no credit limit, so the credit-limit
            // view stays collapsed.
            ExibirViewLimiteCredito = Pessoa.Cliente.LimiteCredito > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        public PessoaDto Pessoa
        {
            get { return GetProperty(() => Pessoa); }
            set { SetProperty(() => Pessoa, value); }
        }

        public Visibility ExibirViewLimiteCredito
        {
            get { return GetProperty(() => ExibirViewLimiteCredito); }
            set { SetProperty(() => ExibirViewLimiteCredito, value); }
        }

        /// <summary>
        /// Goes invalid with this message whenever `Validar` leaves a negative balance.
        /// </summary>
        [NaoPermitirValorMenorZero(ErrorMessage = "Limite de crédito ultrapassado")]
        public decimal SaldoLimiteCredito
        {
            get { return GetProperty(() => SaldoLimiteCredito); }
            set { SetProperty(() => SaldoLimiteCredito, value); }
        }

        /// <summary>
        /// Validar
        /// </summary>
        /// <param name="valorRecebimentos">Valor total dos recebimentos</param>
        public bool Validar(decimal valorRecebimentos)
        {
            // Example: limit 1000, stored balance 300, receipts 500 gives 300 - 500 = -200, which
            // fails validation and falls through to the dialog below. With no limit the balance is
            // forced to 0.
            SaldoLimiteCredito = Pessoa.Cliente.LimiteCredito > 0 ? Pessoa.Cliente.SaldoLimiteCredito - valorRecebimentos : 0m;

            // Passes without asking when the customer has no limit, or when the receipts fit
            // within the stored balance.
            if (Pessoa.Cliente.LimiteCredito <=0 || SaldoLimiteCredito >= 0)
            {
                return true;
            }

            // The dialog shows the customer's stored limit and balance, not the negative balance
            // computed above.
            var resultado = DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(
                "Limite: " + HelperDecimal.FormatarCampoValor(Pessoa.Cliente.LimiteCredito, 2) + System.Environment.NewLine +
                "Saldo: " + HelperDecimal.FormatarCampoValor(Pessoa.Cliente.SaldoLimiteCredito, 2), "Situação 2. Verifique!");

            if (resultado != MessageBoxResult.OK)
            {
                return false;
            }

            // After the user confirms, the result still depends on the user holding the permission
            // to exceed the credit limit.
            return AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirUltrapassarLimiteCredito>() != null;
        }
    }
}
