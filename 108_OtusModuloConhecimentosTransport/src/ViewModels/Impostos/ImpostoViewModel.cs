/*
 * The root of the ICMS tax view models. It stores the situation code, resolves the matching
 * CSTICMS value, and supplies the validator used by the subclasses' required-amount checks. On
 * save it replaces the target's Imposto with a new ImpostoDto carrying only the code, so
 * subclasses call it before writing their own fields.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
	public class ImpostoViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
	{
	    /// <summary>
	    /// This field is static, so it holds the code of the most recently constructed tax view
	    /// model of any subclass. That is the code ValorMaiorQueZero checks.
	    /// </summary>
	    protected static int _cst;

        public ImpostoViewModel(ConhecimentoTransporteEletronicoDto dto, int cst) : base(dto)
        {
            _cst = cst;

            CodigoSituacaoTributaria = cst;
            CST = SituacaoTributariaValueObjectService.ObterPorCodigo(cst).ToCSTICMS();
        }

        public int CodigoSituacaoTributaria
        {
            get => GetProperty(() => CodigoSituacaoTributaria);
            set => SetProperty(() => CodigoSituacaoTributaria, value, () =>
            {
                Dto.Imposto.CodigoSituacaoTributaria = value;
            });
        }

        /// <summary>
        /// Passes any nonzero decimal, negative values included, and passes any value when the
        /// static code is 90 or 900. A null or a non-decimal value counts as zero. The empty
        /// message lets the attribute's own ErrorMessage be reported.
        /// </summary>
        public static ValidationResult ValorMaiorQueZero(object value, ValidationContext context)
        {
            if (((value as decimal?) ?? decimal.Zero) != decimal.Zero || _cst == 90 || _cst == 900)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(string.Empty);
        }

        public CSTICMS CST { get; protected set; }

		public override void ProjectedAsViewModel()
		{
		}

		public override void AtualizarDto<T>(ref T dto)
		{
            if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
            {
                return;
            }

            dtoConhecimentoTransporteEletronico.Imposto = new ImpostoDto
            {
                CodigoSituacaoTributaria = CodigoSituacaoTributaria
            };

			base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
		}
	}
}
