/*
 * Produces one "NF:" receipt line for a manual note number. Criar gives an empty instance, and
 * ComNumero returns a new instance that holds the line.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class NotaManualMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private int _numero;

        protected NotaManualMensagemPromocional()
        {
        }

        protected NotaManualMensagemPromocional(int numero)
        {
            _numero = numero;

            // The 000000 format pads to at least six digits, so 42 prints "NF: 000042". Numbers
            // with more digits print whole.
            AdicionarLinha($"NF: {numero:000000}");
        }

        public static NotaManualMensagemPromocional Criar()
        {
            return new NotaManualMensagemPromocional();
        }

        public NotaManualMensagemPromocional ComNumero(int numero)
        {
            _numero = numero;

            return new NotaManualMensagemPromocional(_numero);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 4;
    }
}
