/*
 * Works out how much of a customer's credit limit would remain after a set of receipts and decides
 * whether a sale may go ahead. The constructor only shows the credit-limit view when the customer
 * has a positive limit. Validar stores the projected remaining balance in SaldoLimiteCredito,
 * where a validation attribute checks it. When the balance would go negative it asks the user to
 * confirm. It then accepts only if the user confirms and holds the permission to exceed the limit.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models.DadosSistema;
using System;
using static System.Environment;
using System.Linq.Expressions;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos
{
    public class LimiteCreditoViewModel : ViewModelValidationBase
    {
        #region Construtores
        public LimiteCreditoViewModel(PessoaDto pessoa)
        {
            Pessoa = pessoa;
            // A limit of zero or less means the customer has no credit limit, so the view stays
            // collapsed.
            ExibirViewLimiteCredito = Pessoa.Cliente.LimiteCredito > decimal.Zero ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        #region Propriedades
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

        [NaoPermitirValorMenorZero(ErrorMessage = "Limite de crédito ultrapassado")]
        public decimal SaldoLimiteCredito
        {
            get { return GetProperty(() => SaldoLimiteCredito); }
            set { SetProperty(() => SaldoLimiteCredito, value); }
        }
        #endregion  

        #region Métodos Públicos
        public bool Validar(decimal valorRecebimentos)
        {
            // Example: limit 1000, current balance 300, receipts 500 gives -200, which is below
            // zero and leads to the dialog; with no limit the balance is set to zero so no error
            // shows.
            SaldoLimiteCredito = Pessoa.Cliente.LimiteCredito > decimal.Zero 
                ? Pessoa.Cliente.SaldoLimiteCredito - valorRecebimentos 
                : decimal.Zero;

            // Returns without a dialog when there is no limit or enough balance remains.
            if (Pessoa.Cliente.LimiteCredito <= decimal.Zero || SaldoLimiteCredito >= decimal.Zero)
                return true;
            
            // The dialog shows the stored balance from before these receipts, not the projected
            // one.
            var resultado =
                DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(
                    $"Limite: {HelperDecimal.FormatarCampoValor(Pessoa.Cliente.LimiteCredito, 2, 0)}" + NewLine +
                    $"Saldo: {HelperDecimal.FormatarCampoValor(Pessoa.Cliente.SaldoLimiteCredito, 2, 0)}",
                    "Situação 2. Verifique!");

            if (resultado != MessageBoxResult.OK)
                return false;

            // Passes only when the permission lookup returns a non-null result.
            return AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirUltrapassarLimiteCredito>() != null;
        }
        #endregion
    }
}
