/*
 * A percentage field that may be negative only when the situation code is 90 or 900. For every
 * other code it must be zero or more, and with no situation it is always invalid. The rule is
 * reached through Valid and Error, and through the static method named in the CustomValidation
 * attribute.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class ValorIgualOuMaiorQueZero : ValorViewModel
    {
        /// <summary>
        /// Static, so the static Validar can reach it. Each constructor call replaces it for every
        /// instance, and the most recently built instance's situation decides validity for all of
        /// them.
        /// </summary>
        private static SituacaoTributariaDto _situacaoTributariaDto;

        public ValorIgualOuMaiorQueZero(SituacaoTributariaDto situacaoTributariaDto, decimal valor, string titulo)
            : base(valor, titulo)
        {
            _situacaoTributariaDto = situacaoTributariaDto;
        }

        /// <summary>
        /// This override replaces the base NaoPermitirValorMenorZero rule with the
        /// situation-dependent check below.
        /// </summary>
        [CustomValidation(typeof(ValorIgualOuMaiorQueZero), "Validar", ErrorMessage = "O valor deve ser maior ou igual a zero.")]
        public override decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, () => OnAlterouValor?.Invoke()); }
        }

        public override string Error => Valid ? "" : $"O campo '{Titulo}' deve ser maior ou igual a zero.";

        public override bool Valid => ValidarValor(Valor);

        private static bool ValidarValor(decimal valor)
        {
            if (HelperObject.IsNull(_situacaoTributariaDto))
                return false;

            // For example, -1 with code 90 or 900 is valid, -1 with code 20 is invalid, and 0 is
            // valid for any code.
            return valor >= 0 || _situacaoTributariaDto.Codigo == 90 || _situacaoTributariaDto.Codigo == 900;
        }

        public static ValidationResult Validar(object value, ValidationContext context)
        {
            // The value passed is Valor, so the cast to decimal holds. An invalid value yields a
            // result with an empty message.
            if (!ValidarValor((decimal)value))
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }
    }
}
