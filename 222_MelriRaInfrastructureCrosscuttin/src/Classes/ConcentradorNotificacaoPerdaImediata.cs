using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    /// <summary>
    /// Classe de notificação de perda de comunicação imediata
    /// Utiliza quando todos os bicos perdem comunicação
    /// </summary>
    public class ConcentradorNotificacaoPerdaImediata : ConcentradorNotificacao
    {
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="bico">Bico que perdeu a comunicação</param>
        public ConcentradorNotificacaoPerdaImediata(IBico bico) : base(SituacaoComunicacaoConcentrador.Perda, bico.DataHoraPerdaComunicacao, bico.Encerrante, bico.NumeroNoSoftware, bico.IdBico)
        {
            // Marked as already notified because a total loss is reported immediately, so no
            // delayed ten-minute alert should follow for this nozzle.
            NotificouPerda = true;
        }
    }
}
