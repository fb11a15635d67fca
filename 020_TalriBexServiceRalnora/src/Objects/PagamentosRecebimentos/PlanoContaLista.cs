/*
 * Normalizes raw chart-of-accounts rows into a tree the same way CentroCustoLista does. Every
 * imported account is typed Neutra. After import, the method makes sure one revenue root and one
 * expense root exist, and adds each missing one after the highest one-character root code.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceRalnora.Types;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceRalnora.Objects.PagamentosRecebimentos
{
    public class PlanoContaLista
    {
        public PlanoContaLista()
        {
            PlanosContas = new List<PlanoConta>();
        }

        public void AdicionarPlanosContas(IEnumerable<PlaConta> contas)
        {
            // An empty input returns here, before the default revenue and expense accounts are
            // added.
            if (!contas.Any())
            {
                return;
            }

            var id = 0;

            foreach (var planoContaEntity in contas.Where(c => c.Descricao.IsNotNullOrEmpty()).OrderBy(c => c.Codigo))
            {
                var codigos = planoContaEntity.Codigo.Split('.').Where(p => p.RemoverEspacosEmBranco().IsNotNullOrEmpty()).Select(p => p.ToInt()).ToList();
                // Only zero segments are removed. "1.0.3" therefore becomes reference "1.3" with
                // parent "1".
                codigos = codigos.Where(codigo => codigo != 0).ToList();

                var codigoContaReferencia = string.Join(".", codigos);
                codigos.RemoveAt(codigos.Count - 1);

                var codigoMae = string.Join(".", codigos);

                // Skips an account whose parent code was not added earlier in this call or an
                // earlier one.
                if (codigoMae.IsNotNullOrEmpty() && PlanosContas.All(p => p.CodigoContaReferencia != codigoMae))
                {
                    continue;
                }

                PlanoConta planoConta = new(ref id, codigoContaReferencia, planoContaEntity.Descricao, TipoPlanoConta.Neutra, codigoMae, planoContaEntity.Codigo);

                PlanosContas.Add(planoConta);
            }

            // Only one-character reference codes count as roots. With roots "1", "2" and "3",
            // "Receitas Padrão" gets "4". With an empty list it gets "1".
            if (PlanosContas.All(p => p.TipoPlanoConta != TipoPlanoConta.Receita))
            {
                var maiorCodigoRaiz = PlanosContas.Any() ? PlanosContas.Where(p => p.CodigoContaReferencia.Length == 1).Select(p => p.CodigoContaReferencia.ToInt()).Max() + 1 : 1;

                PlanosContas.Add(new PlanoConta(ref id, maiorCodigoRaiz.ToString(), "Receitas Padrão", Types.TipoPlanoConta.Receita, string.Empty, string.Empty));
            }

            // This check runs after the revenue root may have been added, so in the example above
            // "Despesas Padrão" gets "5".
            if (PlanosContas.All(p => p.TipoPlanoConta != TipoPlanoConta.Despesa))
            {
                var maiorCodigoRaiz = PlanosContas.Any() ? PlanosContas.Where(p => p.CodigoContaReferencia.Length == 1).Select(p => p.CodigoContaReferencia.ToInt()).Max() + 1 : 1;

                PlanosContas.Add(new PlanoConta(ref id, maiorCodigoRaiz.ToString(), "Despesas Padrão", Types.TipoPlanoConta.Despesa, string.Empty, string.Empty));
            }
        }

        public List<PlanoConta> PlanosContas { get; }
    }
}
