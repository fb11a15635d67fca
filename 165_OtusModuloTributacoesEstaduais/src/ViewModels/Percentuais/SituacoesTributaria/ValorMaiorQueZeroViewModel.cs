/*
 * A percentage field that must be strictly greater than zero, unless the situation code is 90 or
 * 900, where any value passes. It is always invalid without a situation. The rule feeds Valid,
 * Error, the column indexer and the CustomValidation method. Unlike ValorIgualOuMaiorQueZero, it
 * keeps its situation per instance.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.TributacoesEstaduais.ViewModels.Percentuais.SituacoesTributaria
{
    public class ValorMaiorQueZeroViewModel : ValorViewModel
    {
        private const string MensagemErro = "O valor deve ser maior que zero.";

        /// <summary>
        /// Per instance, so each field validates against its own situation.
        /// </summary>
        private readonly SituacaoTributariaDto _situacaoTributariaDto;

        public ValorMaiorQueZeroViewModel(SituacaoTributariaDto situacaoTributariaDto, decimal valor, string titulo)
            : base(valor, titulo)
        {
            // The base constructor has already assigned Valor while this field was still null.
            // ValidarValor returns false for null, so validity is recomputed here after the field
            // is set.
            _situacaoTributariaDto = situacaoTributariaDto;

            Valido = Valid;
        }

        [CustomValidation(typeof(ValorMaiorQueZeroViewModel), "Validar", ErrorMessage = "O valor deve ser maior que zero.")]
        public override decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, () => OnAlterouValor?.Invoke()); }
        }

        public override string Error => Valid ? "" : $"O campo '{Titulo}' deve ser maior que zero.";

        public override bool Valid => ValidarValor(Valor);

        public override string this[string propertyName]
        {
            get
            {
                // Only the "Valor" column gets this class's message. Every other property name
                // falls back to the base indexer.
                return (propertyName == "Valor" && !Valid) ? MensagemErro : base[propertyName];
            }
        }

        private bool ValidarValor(decimal valor)
        {
            if (HelperObject.IsNull(_situacaoTributariaDto))
                return false;

            // For example, 0 or -5 with code 20 is invalid, while 0 with code 900 passes.
            return valor > 0 || _situacaoTributariaDto.Codigo == 90 || _situacaoTributariaDto.Codigo == 900;
        }

        public static ValidationResult Validar(object value, ValidationContext context)
        {
            // When the validation context's instance is not this type, or the context is null, the
            // value is reported as valid.
            var model = context?.ObjectInstance as ValorMaiorQueZeroViewModel;

            if (HelperObject.IsNotNull(model) && !model.ValidarValor((decimal)value))
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }
    }
}
