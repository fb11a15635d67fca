/*
 * Turns a list of TEF receipt lines into a message. Com1Via returns a new instance holding, in
 * their original order, every line of the list that is not blank.
 */
using System.Collections.Generic;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class TefMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        protected TefMensagemPromocional()
        {
        }

        protected TefMensagemPromocional(IEnumerable<string> linhas)
        {
            // A null list throws when enumerated. Blank entries are skipped by AdicionarLinha, so
            // the message may hold fewer lines than the list.
            foreach (var linha in linhas)
                AdicionarLinha(linha);
        }

        public static TefMensagemPromocional Criar()
        {
            return new TefMensagemPromocional();
        }

        /// <summary>
        /// Does not modify the instance it is called on; the returned object is the only one
        /// holding the lines.
        /// </summary>
        public TefMensagemPromocional Com1Via(IList<string> linhas)
        {
            return new TefMensagemPromocional(linhas);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 8;
    }
}
