using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Representa a mensagem promocional com o nome do Operador.
    /// </summary>
    public class OperadorMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        /// <summary>
        /// Operator line. A blank name still prints, because the "Operador: " prefix keeps the line
        /// from being blank.
        /// </summary>
        private string _operador;

        protected OperadorMensagemPromocional()
        {
        }

        protected OperadorMensagemPromocional(string operador)
        {
            _operador = operador;

            AdicionarLinha($"Operador: {operador}");
        }

        public static OperadorMensagemPromocional Criar()
        {
            return new OperadorMensagemPromocional();
        }

        public OperadorMensagemPromocional ComOperador(string operador)
        {
            _operador = operador;
            return new OperadorMensagemPromocional(_operador);
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 10;
    }
}
