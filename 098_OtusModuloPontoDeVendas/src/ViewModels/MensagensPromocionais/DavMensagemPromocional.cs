using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Mensagem promocional que representa o número do Dav.
    /// </summary>
    public class DavMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        /// <summary>
        /// Builder pattern: Criar gives an empty message, and ComNumero returns a new instance with
        /// the printed line.
        /// </summary>
        private long _numero;

        protected DavMensagemPromocional()
        {
        }

        protected DavMensagemPromocional(long numero)
        {
            _numero = numero;

            // Padded to 13 digits, so 123 prints "DAV 0000000000123".
            AdicionarLinha($"DAV {_numero:0000000000000}");
        }

        public static DavMensagemPromocional Criar()
        {
            return new DavMensagemPromocional();
        }

        public DavMensagemPromocional ComNumero(long numero)
        {
            _numero = numero;

            return new DavMensagemPromocional(_numero);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 1;
    }
}
