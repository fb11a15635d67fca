/*
 * Represents non-taxed IPI by keeping the CST passed in and, in Dto, returning a new IPIDto that
 * carries only the base class's enquadramento code and that CST.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;

namespace Otus.Modulo.TributacoesFederais.ViewModels.Ipi
{
    public class IPINaoTributadoViewModel : IPIViewModel
    {
        private readonly CSTIPIDto _cstIpiDto;
        public IPINaoTributadoViewModel(IPIDto ipiDto, CSTIPIDto cstIpiDto)
            : base(ipiDto)
        {            
            _cstIpiDto = cstIpiDto;
        }

        /// <summary>
        /// Only two fields are set here, so rate values in the ipiDto given to the constructor are
        /// not copied into the result.
        /// </summary>
        public override IPIDto Dto()
        {
            return new IPIDto
            {
                CodigoEnquadramentoIPI = CodigoEnquadramentoIPI, 
                CstIPI = _cstIpiDto
            };
        }
    }
}
