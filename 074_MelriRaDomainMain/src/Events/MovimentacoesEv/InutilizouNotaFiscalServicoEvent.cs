/*
 * Event typed on MovimentacaoBaseDto from the Application layer rather than on a domain entity; it
 * forwards a given DTO to EntityEvent or is built empty.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace MelriRa.Domain.Main.Events.MovimentacoesEv
{
    public class InutilizouNotaFiscalServicoEvent : EntityEvent<MovimentacaoBaseDto>
    {
        public InutilizouNotaFiscalServicoEvent(MovimentacaoBaseDto entity)
            : base(entity)
        {

        }

        public InutilizouNotaFiscalServicoEvent() : base()
        {

        }
    }
}
