/*
 * Default percentage-based IPI option. TipoIPIComboBoxViewModel picks it whenever the CST is null,
 * the CSTIPIDtoNull object, or not of the 'outras' kind. It holds the CST it was given and edits
 * the rate and the base-of-calculation rate. Dto() returns all three in a new IPIDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Adapter;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class PercentualIPIViewModel : TipoIPI
    {
        private readonly CSTIPIDto _cstIpiDto;

        public PercentualIPIViewModel(CSTIPIDto cstIpiDto, decimal percentual, decimal percentualBaseCalculo)
        {
            _cstIpiDto = cstIpiDto;
            // Values are set through the change-tracked properties rather than fields, so they
            // land in the base-class store that the getters read.
            Percentual = percentual;
            PercentualBaseCalculo = percentualBaseCalculo;
        }

        public string Descricao
        {
            get { return "Percentual"; }
        }

        /// <summary>
        /// Going by its name and message, this rule rejects zero as well as negatives, so an option
        /// built with 0 reports a pendency until a rate is entered.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Percentual' deve ser maior que zero")]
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

        /// <summary>
        /// The CST stored at construction is returned unchanged alongside the current rates.
        /// </summary>
        public override IPIDto Dto()
        {
            return new IPIDto
            {
                CstIPI = _cstIpiDto,
                Percentual = Percentual,
                PercentualBaseCalculo = PercentualBaseCalculo
            };
        }
    }
}
