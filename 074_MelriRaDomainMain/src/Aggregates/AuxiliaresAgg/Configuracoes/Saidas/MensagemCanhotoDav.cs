/*
 * Text setting that holds the message printed on the DAV detachable stub, built on Texto.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class MensagemCanhotoDav : Texto
    {
        public MensagemCanhotoDav(string valor) : base(valor, "Mensagem para canhoto destacável do impresso de DAV") { }

        /// <summary>
        /// Leaves setup to Texto.
        /// </summary>
        public MensagemCanhotoDav()
        {
        }
    }
}
