/*
 * Turns one free-form observation string into a receipt line. ComObservacao stores the text and
 * returns a new instance that holds it.
 */
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    public class ObservacaoMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        private string _observacao;

        protected ObservacaoMensagemPromocional()
        {
        }

        protected ObservacaoMensagemPromocional(string observacao)
        {
            _observacao = observacao;
            // AdicionarLinha drops null, empty or whitespace text, so a blank observation yields a
            // message with no lines.
            AdicionarLinha(observacao);
        }

        public static ObservacaoMensagemPromocional Criar()
        {
            return new ObservacaoMensagemPromocional();
        }

        public ObservacaoMensagemPromocional ComObservacao(string observacao)
        {
            _observacao = observacao;
            return new ObservacaoMensagemPromocional(_observacao);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 99;
    }
}
