using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Mensagem promocional que exibe que o pedido pode ser solicitado em auto atendimento e informa a senha para isto.
    /// </summary>
    public class AutoAtendimentoPedidoMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        /// <summary>
        /// The parameterless instance has no lines. Only the instance returned by
        /// ComSenhaAutoAtendimento holds printable text.
        /// </summary>
        private AutoAtendimentoPedidoMensagemPromocional() { }
        private AutoAtendimentoPedidoMensagemPromocional(long senhaAutoAtendimento)
        {
            SenhaAutoAtendimento = senhaAutoAtendimento;
            
            AdicionarLinha($"* AUTOATENDIMENTO: {SenhaAutoAtendimento} *");
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 99;

        /// <summary>
        /// Senha de autoatendimento para solicitação do pedido.
        /// </summary>
        public long SenhaAutoAtendimento { get; private set; }

        public static AutoAtendimentoPedidoMensagemPromocional Criar()
        {
            return new AutoAtendimentoPedidoMensagemPromocional();
        }

        /// <summary>
        /// Returns a new message with the printed line. The instance it is called on remains
        /// without lines.
        /// </summary>
        public AutoAtendimentoPedidoMensagemPromocional ComSenhaAutoAtendimento(long senhaAutoAtendimento)
        {
            SenhaAutoAtendimento = senhaAutoAtendimento;
            return new AutoAtendimentoPedidoMensagemPromocional(SenhaAutoAtendimento);
        }
    }
}
