/*
 * A plain List of ICarteira that adds nothing beyond an empty constructor.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Carteira
{
    public class Carteiras : List<ICarteira>
    {
        public Carteiras()
        {
        }
    }
}
