/*
 * Defines the contract the hosting module uses to write room card data for a stay period and read
 * a card back, both calls taking the hotel password.
 */
#region Usings

using MelriRa.Infrastructure.Crosscutting.LeitorCartao.Classes;

#endregion

namespace Otus.Modulo.Hospedagens.Interfaces
{
    public interface ILeitorCartaoService
    {
        void EnviarInformacaoCartao(string senhaHotel, int numeroCartaoQuarto, string numeroQuarto, int quantidadeCartoes,
            int guestSn, System.DateTime dataInicial, System.DateTime dataFinal, string pubDoor);

        RetornoLeituraCartao LerCartao(string senhaHotel);
    }
}
