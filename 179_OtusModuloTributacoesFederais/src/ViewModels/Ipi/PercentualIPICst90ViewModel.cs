/*
 * Percentage-based IPI option that TipoIPIComboBoxViewModel picks when the CST is of the 'outras'
 * kind. It keeps the CST it was built with and edits a rate and a base-of-calculation rate. It
 * packs all three into a new IPIDto. It matches PercentualIPIViewModel except for the validation
 * attribute on the two rates.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Adapter;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class PercentualIPICst90ViewModel : TipoIPI
    {
        /// <summary>
        /// The CST is fixed for the object's lifetime and is only copied into each DTO. Nothing
        /// here edits it.
        /// </summary>
        private readonly CSTIPIDto _cstIpiDto;

        public PercentualIPICst90ViewModel(CSTIPIDto cstIpiDto, decimal percentual, decimal percentualBaseCalculo)
        {
            _cstIpiDto = cstIpiDto;
            Percentual = percentual;
            PercentualBaseCalculo = percentualBaseCalculo;
        }

        public string Descricao
        {
            get { return "Percentual"; }
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "O 'Percentual' deve ser maior que zero")]
        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "O 'Percentual da base de cálculo' deve ser maior que zero")]
        public decimal PercentualBaseCalculo
        {
            get { return GetProperty(() => PercentualBaseCalculo); }
            set { SetProperty(() => PercentualBaseCalculo, value); }
        }

        /// <summary>
        /// A new DTO is built on each call from the current values, so edits made after a call do
        /// not show up in an earlier result.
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
