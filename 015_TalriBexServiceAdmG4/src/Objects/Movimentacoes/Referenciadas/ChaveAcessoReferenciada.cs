/*
 * A Referenciada that carries one ChaveAcesso string, set once in the constructor.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Referenciadas
{
    public class ChaveAcessoReferenciada : Referenciada
    {
        public ChaveAcessoReferenciada(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;
        }

        public string ChaveAcesso { get; }
    }
}
