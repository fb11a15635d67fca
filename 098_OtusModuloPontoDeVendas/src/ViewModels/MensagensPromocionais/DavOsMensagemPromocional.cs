using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Representa a mensagem promocional de DAV-OS.
    /// </summary>
    public class DavOsMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        /// <summary>
        /// Same construction as the DAV message, but with the "DAV-OS" prefix.
        /// </summary>
        private long _numero;

        protected DavOsMensagemPromocional()
        {
        }

        protected DavOsMensagemPromocional(long numero)
        {
            _numero = numero;

            // Padded to 13 digits, so 7 prints "DAV-OS 0000000000007".
            AdicionarLinha($"DAV-OS {_numero:0000000000000}");
        }

        public static DavOsMensagemPromocional Criar()
        {
            return new DavOsMensagemPromocional();
        }

        public DavOsMensagemPromocional ComNumero(long numero)
        {
            _numero = numero;

            return new DavOsMensagemPromocional(_numero);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 1;
    }
}
