/*
 * Groups three nested enums: a discount or surcharge kind, a document kind and a document's state.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Types
{
    public class EcfTipo
    {
        public enum DescontoAcrescimo
        {
            /// <summary>
            /// Nenhum is zero, so a default value selects no adjustment.
            /// </summary>
            Nenhum = 0,
            DescontoPercentual,
            DescontoValor,
            AcrescimoPercentual,
            AcrescimoValor
        }

        public enum Documento
        {
            Nenhum = 0,
            CupomFiscal,
            ComprovanteNaoFiscal,
            ComprovanteCreditoDebito,
            RelatorioGerencial
        }

        public enum EstadoDocumento
        {
            /// <summary>
            /// Fechado is zero, so an unset value reads as closed.
            /// </summary>
            Fechado = 0,
            Aberto,
            RegistroDeItem,
            Totalizacao,
            Pagamento,
            Finalizacao
        }
    }
}
