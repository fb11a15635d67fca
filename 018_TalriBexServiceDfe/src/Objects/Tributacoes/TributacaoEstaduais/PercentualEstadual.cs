/*
 * Groups the optional NaoContribuinte and Contribuinte settings under one state IBGE code. Either
 * side may be null from the start, or become null after its Remover method runs.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public class PercentualEstadual
    {
        public PercentualEstadual(int ufCodigoIbge, NaoContribuinte naoContribuinte, Contribuinte contribuinte)
        {
            UfCodigoIbge = ufCodigoIbge;
            NaoContribuinte = naoContribuinte;
            Contribuinte = contribuinte;
        }

        public bool CodigoInternoExistente(string codigo)
        {
            // Matches when either side carries the code, skipping a null side.
            return (NaoContribuinte.IsNotNull() && NaoContribuinte.CodigoInterno == codigo) ||
                (Contribuinte.IsNotNull() && Contribuinte.CodigoInterno == codigo);
        }

        /// <summary>
        /// The UF must match, and a side that is null on this object counts as a match whatever the
        /// argument holds. A null naoContribuinte argument passes a null Icms, which
        /// NaoContribuinte.PercentualExistente turns into false.
        /// </summary>
        public bool PercentualExistente(int ufCodigoIbge, NaoContribuinte naoContribuinte, Contribuinte contribuinte)
            => UfCodigoIbge == ufCodigoIbge
                && (NaoContribuinte?.PercentualExistente(naoContribuinte?.Icms) ?? true)
                && (Contribuinte?.PercentualExistente(contribuinte?.Icms) ?? true);

        public void RemoverPercentualNaoContribuinte()
            => NaoContribuinte = null;

        public void RemoverPercentualContribuinte()
            => Contribuinte = null;

        public int UfCodigoIbge { get; }
        public NaoContribuinte NaoContribuinte { get; private set; }
        public Contribuinte Contribuinte { get; private set; }
    }
}
