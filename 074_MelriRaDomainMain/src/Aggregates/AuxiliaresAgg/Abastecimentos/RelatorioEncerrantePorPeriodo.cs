/*
 * Sums up each nozzle's movement over a period: dispensings are grouped by nozzle and each group
 * becomes one Encerrante from its earliest opening reading to its latest closing reading.
 * Relatorio renders these as text, and Encerrantes exposes the same entries.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public class RelatorioEncerrantePorPeriodo
    {
        private readonly IList<Encerrante> _encerrantes;

        public RelatorioEncerrantePorPeriodo()
        {
        }

        public RelatorioEncerrantePorPeriodo(IEnumerable<IAbastecimento> abastecimentosDoPeriodo)
        {
            _encerrantes = new List<Encerrante>();

            foreach (var abastecimentos in abastecimentosDoPeriodo.GroupBy(x => x.NumeroDoBicoNoSoftware))
            {
                // A GroupBy group always holds at least one item, so after date ordering
                // FirstOrDefault is the earliest dispensing and LastOrDefault the latest.
                var itens = abastecimentos.OrderBy(x => x.DataInclusao).ToListEmptyWhenNull();

                _encerrantes.Add(new Encerrante(itens.FirstOrDefault().EncerranteInicial,
                    itens.LastOrDefault().EncerranteFinal, abastecimentos.Key));
            }
        }

        public virtual IEnumerable<string> Relatorio
        {
            get
            {
                // An empty period yields no lines at all, not even the header.
                if (!_encerrantes.Any())
                {
                    return Enumerable.Empty<string>();
                }

                var retorno = new List<string> { "VOLUME ABASTECIDO NO PERÍODO" };

                retorno.AddRange(_encerrantes.OrderBy(x => x.NumeroBico).Select(x => x.ToString()));

                return retorno;
            }
        }

        public virtual IEnumerable<Encerrante> Encerrantes
        {
            get
            {
                return _encerrantes.Any() ? _encerrantes : Enumerable.Empty<Encerrante>();
            }
        }
    }
}
