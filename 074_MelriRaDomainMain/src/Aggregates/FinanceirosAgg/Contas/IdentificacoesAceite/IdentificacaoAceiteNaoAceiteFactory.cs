/*
 * Turns a numeric acceptance code into its object: 1 yields Aceite and 2 yields NaoAceite. Every
 * other value yields null instead of throwing, so the caller has to handle unknown codes.
 */
using MelriRa.Infrastructure.Crosscutting.Model.IdentificacoesAceite;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas.IdentificacoesAceite
{
    public class IdentificacaoAceiteNaoAceiteFactory
    {
        public virtual IdentificacaoAceiteNaoAceite Criar(int codigo)
        {
            IdentificacaoAceiteNaoAceite retorno;

            if (codigo == 1)
            {
                retorno = new Aceite();
            }
            else if (codigo == 2)
            {
                retorno = new NaoAceite();
            }
            else
            {
                retorno = null;
            }

            return retorno;
        }
    }
}
