/*
 * Variant of ValorViewModel whose Valor override carries a CustomValidation attribute pointing at
 * Validar on this type, and whose Error text asks for a value greater than zero. The getter and
 * setter repeat the base's GetProperty/SetProperty pattern.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias
{
    public class ValorMaiorQueZeroViewModel : ValorViewModel
    {
        public ValorMaiorQueZeroViewModel(decimal valor, string titulo) : base(valor, titulo)
        {
        }

        [CustomValidation(typeof(ValorMaiorQueZeroViewModel), nameof(Validar), ErrorMessage =
            "O valor deve ser maior que zero.")]
        public override decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, () => { OnAlterouValor?.Invoke(); }); }
        }

        public override string Error
        {
            get
            {
                // Error depends on the inherited Valid: with Valor -1 and title % Redução, it
                // returns O campo '% Redução' deve ser maior que zero.
                return !Valid
                    ? string.Format("O campo '{0}' deve ser maior que zero.", Titulo)
                    : "";
            }
        }
    }
}
