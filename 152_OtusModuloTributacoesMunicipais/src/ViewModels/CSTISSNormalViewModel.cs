/*
 * View model for a normally taxed ISS situation. It adds Percentual and PercentualBaseCalculo on
 * top of CSTISSViewModel, validates them through attributes and copies them into the ISS DTO. The
 * Retido and Substituto view models derive from it and inherit both fields, their validation and
 * the Dto override.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.Xpf.Editors.Helpers;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class CSTISSNormalViewModel : CSTISSViewModel
    {
        /// <summary>
        /// Static because the CustomValidation method below is static and gets no instance. It
        /// holds the code of the most recently constructed instance of this class or its
        /// subclasses, so validating any instance uses that last code.
        /// </summary>
        private static int _codigoCST;

        public CSTISSNormalViewModel(CSTISSDto cstIssDto, decimal aliquotaCsll = 0, decimal aliquotaInss = 0, decimal aliquotaCpp = 0, decimal percentual = 0, decimal percentualBaseCalculo = 0, IndicadorExigibilidade indicadorExigibilidade = IndicadorExigibilidade.SemSuspensao, bool indicadorIncentivoFiscal = false, TipoTributacaoIss tipoTributacaoIss = TipoTributacaoIss.NaoIncide, NaturezaTributacaoIss naturezaTributacaoIss = NaturezaTributacaoIss.Tributacao, bool abaterValorCsllDoTotalLiquido = true, string numeroProcesso = null, decimal percentualSimplesNacional = 0, bool truncarValorImposto = false, decimal percentualIrrf = 0m, decimal valorDispensaIrrf = 0, bool abaterValorIrrfDoTotalLiquido = false, TipoImunidade tipoImunidade = TipoImunidade.Desconhecido)
            : base(cstIssDto, aliquotaCsll, aliquotaInss, aliquotaCpp, indicadorExigibilidade, indicadorIncentivoFiscal, tipoTributacaoIss, naturezaTributacaoIss, abaterValorCsllDoTotalLiquido, numeroProcesso, percentualSimplesNacional, truncarValorImposto, percentualIrrf, valorDispensaIrrf, abaterValorIrrfDoTotalLiquido, tipoImunidade)
        {
            Percentual = percentual;
            PercentualBaseCalculo = percentualBaseCalculo;
            _codigoCST = cstIssDto.Codigo;
        }

        [CustomValidation(typeof(CSTISSNormalViewModel), "ValidarPercentual", ErrorMessage = "O 'Percentual' deve ser maior que zero")]
        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Percentual da base de cálculo' deve ser maior que zero")]
        public decimal PercentualBaseCalculo
        {
            get { return GetProperty(() => PercentualBaseCalculo); }
            set { SetProperty(() => PercentualBaseCalculo, value); }
        }

        public override ISSDto Dto()
        {
            // Starts from the base DTO and adds the two percentages, so subclasses that call
            // base.Dto() receive them already set.
            ISSDto dto = base.Dto();

            dto.Percentual = Percentual;
            dto.PercentualBaseCalculo = PercentualBaseCalculo;

            return dto;
        }

        /// <summary>
        /// Passes when the last stored CST code is 2, 3, 9 or 14, whatever the value; otherwise the
        /// value must convert to a decimal greater than zero. For example, with code 1 a Percentual
        /// of 0 fails and 5 passes, while with code 9 a Percentual of 0 passes.
        /// </summary>
        public static ValidationResult ValidarPercentual(object value, ValidationContext context)
        {
            if (!_codigoCST.In(2, 3, 9, 14) && !(ObjectToDecimalConverter.TryConvertToDecimal(value) > 0))
                return new ValidationResult(string.Empty);

            return ValidationResult.Success;
        }

    }
}
