/*
 * Turns raw cost-center rows into a tree of CentroCusto entries keyed by normalized dotted codes.
 * Rows are visited in code order, so a parent row is normally added before its children. A child
 * whose parent is not already in the list is dropped. Ids are numbered from 1 on each call.
 */
using TalriBex.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class CentroCustoLista
    {
        public CentroCustoLista()
        {
            CentroCustos = new List<CentroCusto>();
        }

        public void AdicionarCentrosCustos(IEnumerable<CtoCusto> centrosCustos)
        {
            // An empty input leaves the list untouched.
            if (!centrosCustos.Any())
            {
                return;
            }

            var id = 0;

            foreach (var centroCusto in centrosCustos.Where(c => c.Descricao.IsNotNullOrEmpty()).OrderBy(c => c.Codigo))
            {
                // Blank segments are discarded and the rest are parsed to integers. For example,
                // "01.02.00" becomes [1, 2, 0], then [1, 2] once the zeros are removed, giving
                // reference "1.2" and parent "1".
                var codigos = centroCusto.Codigo.Split('.').Where(p => p.RemoverEspacosEmBranco().IsNotNullOrEmpty()).Select(p => p.ToInt()).ToList();
                codigos = codigos.Except(codigos.Where(c => c == 0)).ToList();

                var codigoContaReferencia = string.Join(".", codigos);
                codigos.RemoveAt(codigos.Count - 1);

                var codigoMae = string.Join(".", codigos);

                // A root has an empty parent code, so it is always kept.
                if (codigoMae.IsNotNullOrEmpty() && CentroCustos.All(p => p.CodigoContaReferencia != codigoMae))
                {
                    continue;
                }

                CentroCusto centroCustoMae = new(ref id, codigoContaReferencia, centroCusto.Descricao, codigoMae, centroCusto.Codigo);

                CentroCustos.Add(centroCustoMae);
            }
        }

        public List<CentroCusto> CentroCustos { get; }
    }
}
