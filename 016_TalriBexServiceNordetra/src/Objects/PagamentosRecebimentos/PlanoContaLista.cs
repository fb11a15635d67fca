/*
 * Builds the chart of accounts from source rows in code order, normalizing each dotted code and
 * keeping only entries whose parent was already added. It then appends default revenue and expense
 * roots. Imported entries are all typed Neutra, so both defaults are appended whenever the input
 * is not empty.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceNordetra.Types;

namespace TalriBex.ServiceNordetra.Objects.PagamentosRecebimentos
{
    public class PlanoContaLista
    {
        public PlanoContaLista()
        {
            PlanosContas = new List<PlanoConta>();
        }

        public void AdicionarPlanosContas(IEnumerable<Tb_Plano_Contas> contas)
        {
            // Empty input returns at once, leaving the list without even the default roots.
            if (!contas.Any())
            {
                return;
            }
            var id = 0;
            // Rows with a blank description are skipped. Sorting by the raw code string puts
            // parents before children, which the parent check below depends on.
            foreach (var conta in contas.Where(c => c.Descricao.IsNotNullOrEmpty()).OrderBy(c => c.Cod_Conta))
            {
                // Each part is trimmed of blanks and parsed to int, which drops leading zeros. For
                // "01.002.", the parts are [1, 2], so the code is "1.2" and, after the last part
                // is removed, the parent is "1".
                var codigos = conta.Cod_Conta.Split('.').Where(p => p.RemoverEspacosEmBranco().IsNotNullOrEmpty()).Select(p => p.ToInt()).ToList();
                var codigoAtual = string.Join(".", codigos);
                codigos.RemoveAt(codigos.Count - 1);
                var codigoMae = string.Join(".", codigos);
                // An entry whose parent was not added earlier is dropped, and so are its
                // descendants, in turn. Top-level codes have an empty parent and always pass.
                if (codigoMae.IsNotNullOrEmpty() && PlanosContas.All(p => p.CodigoContaReferencia != codigoMae))
                {
                    continue;
                }
                // Active means the status contains "A" anywhere. The SPED code becomes the
                // accounting code, and the source id is kept for settlement matching.
                var planoConta = new PlanoConta(ref id, conta.Status.Contains("A"), codigoAtual, conta.Descricao, TipoPlanoConta.Neutra, codigoMae, conta.Cod_Sped, conta.IdCtaPla);
                PlanosContas.Add(planoConta);
            }
            if (PlanosContas.All(p => p.TipoPlanoConta != TipoPlanoConta.Receita))
            {
                // The new root code is the highest one-character top-level code plus one. With
                // roots "1", "2", "3", the revenue default gets "4". The expense default then sees
                // "4" and gets "5".
                PlanosContas.Add(new PlanoConta(ref id, true, (PlanosContas.Where(p => p.CodigoContaReferencia.Length == 1).Select(p => p.CodigoContaReferencia.ToInt()).Max() + 1).ToString(), "Receitas Padrão", TipoPlanoConta.Receita, string.Empty, string.Empty, 0));
            }
            if (PlanosContas.All(p => p.TipoPlanoConta != TipoPlanoConta.Despesa))
            {
                PlanosContas.Add(new PlanoConta(ref id, true, (PlanosContas.Where(p => p.CodigoContaReferencia.Length == 1).Select(p => p.CodigoContaReferencia.ToInt()).Max() + 1).ToString(), "Despesas Padrão", TipoPlanoConta.Despesa, string.Empty, string.Empty, 0));
            }
        }

        public List<PlanoConta> PlanosContas { get; }
    }
}
