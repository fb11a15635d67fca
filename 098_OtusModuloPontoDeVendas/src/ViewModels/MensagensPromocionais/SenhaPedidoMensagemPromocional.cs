using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Mensagem promocional que exibe a senha de solicitação do pedido. Mensagem request para lanchonetes e restaurantes.
    /// </summary>
    public class SenhaPedidoMensagemPromocional : MensagemPromocional, IMensagemPromocional
    {
        /// <summary>
        /// The instance from Criar has no lines, and ComSenha returns the filled instance.
        /// </summary>
        private SenhaPedidoMensagemPromocional() { }
        private SenhaPedidoMensagemPromocional(int senha)
        {
            Senha = senha;
            
            // The number is printed without padding, so 7 prints "* SENHA: 7 *".
            AdicionarLinha($"* SENHA: {Senha} *");
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 2;

        /// <summary>
        /// Senha da solicitação de preparação do pedido.
        /// </summary>
        public int Senha { get; private set; }

        public static SenhaPedidoMensagemPromocional Criar()
        {
            return new SenhaPedidoMensagemPromocional();
        }

        public SenhaPedidoMensagemPromocional ComSenha(int senha)
        {
            Senha = senha;
            return new SenhaPedidoMensagemPromocional(Senha);
        }
    }
}
