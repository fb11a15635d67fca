/*
 * Defines a text setting labelled as the footer message for the table/account check; the string
 * constructor passes the value and that label to the Texto base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MensagemRodapeConferenciaMesaConta : Texto
    {
        public MensagemRodapeConferenciaMesaConta(string valor)
            : base(valor, "Mensagem para rodapé da conferência de mesa/conta cliente")
        {
        }

        /// <summary>
        /// The parameterless constructor passes no label here and starts both Valor and
        /// ValorPadraoDeFabrica as empty strings.
        /// </summary>
        public MensagemRodapeConferenciaMesaConta()
        {
            Valor = "";
            ValorPadraoDeFabrica = "";
        }
    }
}
