/*
 * Situations of a table or tab, each given an explicit value from 0 to 19 with no aliases.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The situation of a table or tab.
    /// </summary>
    public enum SituacaoMesaConta
    {
        Aberta = 0,
        Fechada = 1,
        Bloqueada = 2,
        Emitida = 3,
        Reservada = 4,
        Finalizado = 5,
        NOVO = 6,
        /// <summary>
        /// Finalizada (7) and Finalizado (5) are separate values, as are Aberta (0) and Aberto (9),
        /// so a check must name the exact member.
        /// </summary>
        Finalizada = 7,
        NaoConsumo = 8,
        Aberto = 9,
        SemConsumo = 10,
        NenhumaImpressao = 11,
        AbertaPedido = 12,
        AbertaConsumo = 13,
        FechadaPendenteImpressaoComprovanteFiscal = 14,
        FechadaPendenteImpressaoComprovanteFiscalNaoFiscal = 15,
        Faturada = 16,
        Livre = 17,
        Normal = 18,
        Cancelada = 19
    }
}
