/*
 * Converts raw Contas rows into PlanoConta entries and appends them to PlanosContas, which keeps
 * growing across calls. Rows are handled in string order of their dotted Conta, and each row's
 * segments give both its own reference and its parent's. After the rows are added, a top-level
 * default Receita or Despesa entry is appended when that type is absent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.PlanoContas
{
    public class PlanoContaLista
    {
        public PlanoContaLista()
        {
            PlanosContas = new List<PlanoConta>();
        }

        public void AdicionarPlanosContas(IEnumerable<Contas> contas)
        {
            // An empty input adds nothing, not even the default entries.
            if (!contas.Any()) return;

            // OrderBy compares whole strings, so '1.10' sorts before '1.2'.
            foreach (var conta in contas.OrderBy(c => c.Conta))
            {
                // Each segment goes through ToInt and the segments are rejoined; removing the last
                // one gives the parent, so '1.2.3' yields reference '1.2.3' with parent '1.2', and
                // '4' yields an empty parent.
                var codigos = conta.Conta.Split('.').Select(p => HelperExtensions.ToInt(p)).ToList();
                var codigoContaReferencia = string.Join(".", codigos);
                codigos.RemoveAt(codigos.Count - 1);
                var codigoMae = string.Join(".", codigos);

                var planoConta = new PlanoConta(conta.Codigo.ToInt(), codigoContaReferencia, conta.Descricao, ObterTipoPlanoConta(conta.Resultado), codigoMae);
                PlanosContas.Add(planoConta);
            }

            // Every added row is Receita or Despesa, so at most one of these defaults is added per
            // call; it takes the largest Codigo plus one and the largest one-character reference
            // plus one, so references 1, 2, 3 and top code 40 give code 41 and reference '4'.
            if (PlanosContas.All(p => p.TipoPlanoConta != TipoPlanoConta.Receita))
            {
                PlanosContas.Add(new PlanoConta(PlanosContas.Max(p=>p.Codigo) + 1, (PlanosContas.Where(p => p.CodigoContaReferencia.Length == 1).Max(p => p.CodigoContaReferencia.ToInt()) + 1).ToString(),"Receitas Padrão", TipoPlanoConta.Receita, string.Empty));
            }

            if (PlanosContas.All(p => p.TipoPlanoConta != TipoPlanoConta.Despesa))
            {
                PlanosContas.Add(new PlanoConta(PlanosContas.Max(p => p.Codigo) + 1, (PlanosContas.Where(p => p.CodigoContaReferencia.Length == 1).Max(p => p.CodigoContaReferencia.ToInt()) + 1).ToString(), "Despesas Padrão", TipoPlanoConta.Despesa, string.Empty));
            }
        }

        /// <summary>
        /// Only an exact match with Receita's description gives Receita; any other value maps to
        /// Despesa.
        /// </summary>
        private TipoPlanoConta ObterTipoPlanoConta(string resultado)
        {
            return resultado == TipoPlanoConta.Receita.GetDescriptionEnum() ? TipoPlanoConta.Receita : TipoPlanoConta.Despesa;
        }

        public List<PlanoConta> PlanosContas { get; }
    }
}
