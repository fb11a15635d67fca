/*
 * NF-e environment; Producao is 1 and Homologacao 2, unlike AmbienteFarmaciaPopular's 0 and 1.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum AmbienteNfe
    {
        [Description("Produção")]
        Producao = 1,

        [Description("Homologação")]
        Homologacao = 2
    }
}
