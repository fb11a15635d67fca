/*
 * Boolean setting derived from Boleano whose label concerns password-protecting PDFs shared by
 * e-mail and WhatsApp.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ProtegerPdfExportadoComSenha : Boleano
    {
        public ProtegerPdfExportadoComSenha(bool valor) : base(valor, "Proteger PDF com senha ao compartilhar por e-mail e WhatsApp")
        {
        }
        /// <summary>
        /// Starts the flag at false, so protection stays off unless built with true.
        /// </summary>
        public ProtegerPdfExportadoComSenha() : base(false, "Proteger PDF com senha ao compartilhar por e-mail e WhatsApp")
        {
        }
    }
}
