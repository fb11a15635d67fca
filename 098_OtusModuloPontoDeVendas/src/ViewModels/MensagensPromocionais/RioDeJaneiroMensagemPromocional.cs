using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Fixed consumer-protection notice for the state, printed in bold through
    /// IMensagemPromocionalNegrito.
    /// </summary>
    public class RioDeJaneiroMensagemPromocional : MensagemPromocional, IMensagemPromocionalNegrito, IMensagemPromocional
    {
        public RioDeJaneiroMensagemPromocional()
        {
            AdicionarLinha("PROCON - Rua da Ajuda 5 - RJ - (21) 151");
            AdicionarLinha("ALERJ - R 1º de Março s/n - RJ - (21) 2588-1418");
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 6;

        public static RioDeJaneiroMensagemPromocional Criar()
        {
            return new RioDeJaneiroMensagemPromocional();
        }
    }
}
