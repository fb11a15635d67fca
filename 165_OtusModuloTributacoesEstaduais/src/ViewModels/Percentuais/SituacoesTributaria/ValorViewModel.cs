/*
 * A percentage field: a decimal value with a title that is valid when zero or more, shown as
 * percent text. It can run an optional action whenever the value changes. Subclasses override
 * Valor, Valid and Error to apply other rules.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class ValorViewModel : ViewModelValidationBase
    {
        public ValorViewModel(decimal valor, string titulo)
        {
            // No action is set yet during construction, so the OnAlterouValor?.Invoke in the
            // setter does nothing here.
            Valor = valor;
            Titulo = titulo;
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "O valor deve ser maior ou igual a zero.")]
        public virtual decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, () => OnAlterouValor?.Invoke()); }
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public Action OnAlterouValor { get; private set; }

        /// <summary>
        /// Holds a single action; each call replaces the previous one.
        /// </summary>
        public void SetarAcaoAoAlterouValor(Action acao)
        {
            OnAlterouValor = acao;
        }

        public override string Error => Valid ? "" : $"O campo '{Titulo}' deve ser maior ou igual a zero.";

        public override bool Valid => Valor >= 0;

        /// <summary>
        /// The N format uses the current culture's default decimals and separators. For example,
        /// 1234.5 becomes "1,234.50%" under en-US.
        /// </summary>
        public string Informacao => $"{Valor:N}%";
    }
}
