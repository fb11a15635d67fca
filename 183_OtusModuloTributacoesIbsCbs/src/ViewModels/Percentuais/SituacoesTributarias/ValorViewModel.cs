/*
 * Wraps one titled decimal percentage for editing, with validation and an optional callback that
 * the Valor setter hands to SetProperty.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Resources;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias
{
    public class ValorViewModel : ViewModelValidationBase
    {
        public ValorViewModel(decimal valor, string titulo)
        {
            // OnAlterouValor is still null while the constructor sets Valor, so the initial value
            // never triggers a callback.
            Valor = valor;
            Titulo = titulo;
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "O valor deve ser maior ou igual a zero.")]
        public virtual decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, () => { OnAlterouValor?.Invoke(); }); }
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        /// <summary>
        /// Only SetarAcaoAoAlterouValor assigns this, and each call replaces the previous action.
        /// </summary>
        public Action OnAlterouValor { get; private set; }

        public void SetarAcaoAoAlterouValor(Action acao)
        {
            OnAlterouValor = acao;
        }

        public override string Error
        {
            get
            {
                return !Valid
                    ? string.Format("O campo '{0}' deve ser maior ou igual a zero.", Titulo)
                    : "";
            }
        }

        public override bool Valid => 
            Valor >= decimal.Zero;
        /// <summary>
        /// The N format uses the current culture with two decimals by default, so 12.5 becomes
        /// 12.50% under en-US and 12,50% under pt-BR.
        /// </summary>
        public string Informacao => $"{Valor:N}%";
    }
}
