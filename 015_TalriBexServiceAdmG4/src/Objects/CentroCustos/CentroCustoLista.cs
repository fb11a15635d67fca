/*
 * Turns flat CenCusto records into a numbered hierarchy of up to three levels. A record's level is
 * the number of comma-separated parts in its Descricao. Its parent is the latest record of the
 * level above sharing the first two Codigo characters, and it gets a dotted position before
 * becoming a CentroCusto.
 */
using TalriBex.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.CentroCustos
{
    public class CentroCustoLista
    {
        /// <summary>
        /// Each call to AdicionarCentrosCustos appends to this list, and numbering restarts at 1
        /// because the level lists are local to each call.
        /// </summary>
        public CentroCustoLista()
        {
            CentrosCustos = new List<CentroCusto>();
        }

        public void AdicionarCentrosCustos(IEnumerable<CenCusto> custos)
        {
            var nivel1 = new List<Tuple<string, string, string, string>>();
            var nivel2 = new List<Tuple<string, string, string, string>>();
            var nivel3 = new List<Tuple<string, string, string, string>>();

            foreach (var custo in custos.OrderBy(c => c.Codigo))
            {
                var desmembramento = custo.Descricao.Split(',').Select(p => p).ToList();

                if (desmembramento.Count == 1)
                {
                    var ultimaPosicao = nivel1.LastOrDefault();

                    var codigoOrdenado = ultimaPosicao.IsNotNull() ? (ultimaPosicao?.Item2.ToInt() + 1).ToString() : "1";

                    nivel1.Add(new Tuple<string, string, string, string>(custo.Codigo, codigoOrdenado, custo.Nome, string.Empty));
                }

                // Example: Codigo 01 with Descricao A, 0101 with A,B and 0102 with A,C give
                // positions 1, 1.1 and 1.2, the last two with parent 1.
                if (desmembramento.Count == 2)
                {
                    var pai = nivel1.LastOrDefault(n => n.Item1.Substring(0, 2) == custo.Codigo.Substring(0, 2));
                    var ultimaPosicao = nivel2.LastOrDefault(n => n.Item4 == pai?.Item2);

                    // A record with no matching parent is skipped, and descriptions with four or
                    // more parts are never added.
                    if (pai == null)
                        continue;

                    // The next sibling number is the last segment of the latest sibling under the
                    // same parent plus one.
                    var codigoOrdenado = ultimaPosicao.IsNull() ? "1" : (ultimaPosicao?.Item2.Split('.')[1].ToInt() + 1).ToString();
                    var codigoOrdenadoConcatenado = $"{pai.Item2}.{codigoOrdenado}";

                    nivel2.Add(new Tuple<string, string, string, string>(custo.Codigo, codigoOrdenadoConcatenado, custo.Nome, pai.Item2));
                }

                if (desmembramento.Count == 3)
                {
                    var pai = nivel2.LastOrDefault(n => n.Item1.Substring(0, 2) == custo.Codigo.Substring(0, 2));
                    var ultimaPosicao = nivel3.LastOrDefault(n => n.Item4 == pai?.Item2);

                    if (pai == null)
                        continue;

                    var codigoOrdenado = ultimaPosicao.IsNull() ? "1" : (ultimaPosicao?.Item2.Split('.')[2].ToInt() + 1).ToString();
                    var codigoOrdenadoConcatenado = $"{pai.Item2}.{codigoOrdenado}";

                    nivel3.Add(new Tuple<string, string, string, string>(custo.Codigo, codigoOrdenadoConcatenado, custo.Nome, pai.Item2));
                }
            }

            var custosControle = new List<Tuple<string, string, string, string>>();

            custosControle.AddRange(nivel1);
            custosControle.AddRange(nivel2);
            custosControle.AddRange(nivel3);

            // Levels are merged and ordered by Codigo as a number; Item4 carries the parent
            // position, empty for first-level entries.
            foreach (var custo in custosControle.OrderBy(c => c.Item1.ToInt()))
                CentrosCustos.Add(new CentroCusto(custo.Item1.ToInt(), custo.Item2, custo.Item3, custo.Item4));
        }

        public IList<CentroCusto> CentrosCustos { get; }
    }
}
