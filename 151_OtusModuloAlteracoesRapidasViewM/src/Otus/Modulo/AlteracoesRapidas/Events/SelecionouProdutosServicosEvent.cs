/*
 * An event carrying the Ids of selected products/services. The constructor stores the given
 * sequence reference without copying it.
 */
using System.Collections.Generic;

namespace Otus.Modulo.AlteracoesRapidas.Events
{
    public class SelecionouProdutosServicosEvent
    {
         public SelecionouProdutosServicosEvent(IEnumerable<string> ids)
        {
             Ids = ids;
        }

         public IEnumerable<string> Ids { get; set; }
    }
}
