/*
 * Emitter contract for electronic fiscal coupons. It cancels by access key, prints from a base
 * DTO, and gets or sets a CFeDto.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes;

namespace Otus.Modulo.PontoDeVendas.Interfaces
{
    public interface ICFeService : IEmissorService
    {
        void CancelarCupomFiscalEletronico(string movimentacaoChaveAcesso);
        void ImprimirCupomFiscalEletronico(CupomFiscalEletronico.CFeBaseDto dto);
        CupomFiscalEletronico.CFeDto ObterCFeDto();
        void SetarCFeDto(CupomFiscalEletronico.CFeDto cFeDto);
    }
}
