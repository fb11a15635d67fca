/*
 * A two-line free text message. ComLinha1 and ComLinha2 store their value on the current instance
 * and return a new instance built from both stored lines. In Criar().ComLinha1(a).ComLinha2(b),
 * the second call runs on the instance that already holds a, so the result has both lines.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Mensagem promocional no formato Texto Livre.
    /// </summary>
    public class TextoLivreMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private string _linha1;
        private string _linha2;

        protected TextoLivreMensagemPromocional()
        {
        }

        protected TextoLivreMensagemPromocional(string linha1, string linha2)
        {
            _linha1 = linha1;
            _linha2 = linha2;

            // Blank lines are skipped, so setting only linha2 yields a message with a single line.
            AdicionarLinha(linha1);
            AdicionarLinha(linha2);
        }

        public static TextoLivreMensagemPromocional Criar()
        {
            return new TextoLivreMensagemPromocional();
        }

        public TextoLivreMensagemPromocional ComLinha1(string linha1)
        {
            _linha1 = linha1;
            return new TextoLivreMensagemPromocional(_linha1, _linha2);
        }

        public TextoLivreMensagemPromocional ComLinha2(string linha2)
        {
            _linha2 = linha2;
            return new TextoLivreMensagemPromocional(_linha1, _linha2);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 11;
    }
}
