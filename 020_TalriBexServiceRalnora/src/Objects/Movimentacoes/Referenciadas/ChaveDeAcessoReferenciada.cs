/*
 * Referenciada variant carrying only an access-key string, which is fixed by the constructor.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes.Referenciadas
{
    public class ChaveDeAcessoReferenciada : Referenciada
    {
        public ChaveDeAcessoReferenciada(string chaveDeAcesso)
        {
            ChaveDeAcesso = chaveDeAcesso;
        }

        public string ChaveDeAcesso { get; }
    }
}
