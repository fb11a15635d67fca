using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Mensagem promocional que representa o número de Pre-venda.
    /// </summary>
    public class PreVendaMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        /// <summary>
        /// Pre-sale number line, built through Criar followed by ComNumero.
        /// </summary>
        private long _numero;

        protected PreVendaMensagemPromocional()
        {
        }

        protected PreVendaMensagemPromocional(long numero)
        {
            _numero = numero;

            // Padded to ten digits, so 5 prints "PV 0000000005".
            AdicionarLinha($"PV {_numero:0000000000}");
        }

        public static PreVendaMensagemPromocional Criar()
        {
            return new PreVendaMensagemPromocional();
        }

        public PreVendaMensagemPromocional ComNumero(long numero)
        {
            _numero = numero;

            return new PreVendaMensagemPromocional(_numero);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 1;
    }
}
