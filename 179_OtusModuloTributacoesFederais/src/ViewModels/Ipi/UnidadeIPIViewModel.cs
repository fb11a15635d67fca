/*
 * Represents the per-unit IPI taxation option. It keeps the CST supplied at construction and a
 * unit value held through the base class's GetProperty/SetProperty. Dto() combines the two into an
 * IPIDto. A validation attribute requires the unit value to be above zero.
 */
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class UnidadeIPIViewModel : TipoIPI
    {
        readonly CSTIPIDto _cstIpiDto;
        public UnidadeIPIViewModel(CSTIPIDto cstIpiDto, decimal valorUnidade)
        {
            _cstIpiDto = cstIpiDto;
            ValorUnidade = valorUnidade;
        }
        public string Descricao { get { return "Unidade"; } }
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Valor da unidade' deve ser maior que zero")]
        public decimal ValorUnidade
        {
            get { return GetProperty(() => ValorUnidade); }
            set { SetProperty(() => ValorUnidade, value); }
        }

        /// <summary>
        /// Each call builds a new IPIDto from the stored CST and the current unit value.
        /// </summary>
        public override IPIDto Dto()
        {
            var dto = new IPIDto
            {
                CstIPI = _cstIpiDto
            };
            ((TributacaoBaseDto)dto).ValorUnidade = ValorUnidade;
            return dto;
        }
    }
}
