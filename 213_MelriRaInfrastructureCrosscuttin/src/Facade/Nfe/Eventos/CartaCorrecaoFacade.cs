/*
 * Holds the data of a correction letter request. The values are set once in the constructor and
 * are read afterwards through ICartaCorrecaoFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class CartaCorrecaoFacade : ICartaCorrecaoFacade
    {
        public CartaCorrecaoFacade(int idLoteCce, string chaveAcesso, int sequencia, string mensagemCorrecao)
        {
            // The integer lot id is kept as text with no padding: ToString turns 42 into "42" and
            // -7 into "-7".
            IdLoteCce = idLoteCce.ToString();
            ChaveAcesso = chaveAcesso;
            Sequencia = sequencia;
            MensagemCorrecao = mensagemCorrecao;
        }

        public string IdLoteCce { get; protected set; }

        public string ChaveAcesso { get; protected set; }

        public int Sequencia { get; protected set; }

        public string MensagemCorrecao { get; protected set; }
    }
}
