/*
 * Event object that carries a sequence of commission reference strings; the sequence is stored as
 * given and can be replaced through the public setter.
 */
using System;
using System.Collections.Generic;

namespace Otus.Infraestrutura.Events
{
    public class GravouParcelaPagamentoComissoesEvent
    {
        public GravouParcelaPagamentoComissoesEvent(IEnumerable<string> comissoesReferencias)
        {
            ComissoesReferencias = comissoesReferencias;
        }

        public IEnumerable<String> ComissoesReferencias
        {
            get;
            set;
        }
    }
}
