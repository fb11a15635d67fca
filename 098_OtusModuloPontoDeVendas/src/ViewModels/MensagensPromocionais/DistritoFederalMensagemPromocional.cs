using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais
{
    /// <summary>
    /// Fixed two-line consumer-protection notice. It is marked for bold printing through
    /// IMensagemPromocionalNegrito.
    /// </summary>
    public class DistritoFederalMensagemPromocional : MensagemPromocional, IMensagemPromocionalNegrito, IMensagemPromocional
    {
        public DistritoFederalMensagemPromocional()
        {
            AdicionarLinha("PROCON - Telefone 151");
            AdicionarLinha("SCS Qd 8 - Ed. Venâncio 2000 Bloco B-60, Sl 240");
        }

        /// <summary>
        /// Índice de controle de posição de ordenação da mensagem promocional em relação as demais.
        /// </summary>
        public int Indice => 6;

        public static DistritoFederalMensagemPromocional Criar()
        {
            return new DistritoFederalMensagemPromocional();
        }
    }
}
