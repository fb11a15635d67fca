/*
 * Variant of ValorViewModel that re-declares Valor only to attach a CustomValidation attribute
 * naming this type's Validar method; storage and the OnAlterouValor callback keep the base's
 * pattern.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias
{
    public class ValorIgualOuMaiorQueZero : ValorViewModel
    {
        public ValorIgualOuMaiorQueZero(decimal valor, string titulo) : base(valor, titulo)
        {
        }

        [CustomValidation(typeof(ValorIgualOuMaiorQueZero), nameof(Validar), ErrorMessage =
            "O valor deve ser maior ou igual a zero.")]
        public override decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, () => { OnAlterouValor?.Invoke(); }); }
        }

        public override string Error
        {
            get
            {
                // Uses the inherited Valid, Valor >= 0: -0.01 gives the titled message, while 0
                // gives an empty string.
                return !Valid
                    ? string.Format("O campo '{0}' deve ser maior ou igual a zero.", Titulo)
                    : "";
            }
        }
    }
}
