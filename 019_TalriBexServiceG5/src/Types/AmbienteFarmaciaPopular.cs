/*
 * Farmácia Popular environment, with Producao at 0 and Homologacao at 1.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum AmbienteFarmaciaPopular
    {
        [Description("Produção")]
        Producao = 0,

        [Description("Homologação")]
        Homologacao = 1
    }
}
