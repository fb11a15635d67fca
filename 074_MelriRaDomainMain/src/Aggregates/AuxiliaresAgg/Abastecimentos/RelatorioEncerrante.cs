/*
 * Builds a per-nozzle list of totalizer reading ranges: initial dispensings seed zero-length
 * entries, then current dispensings, in inclusion-date order, either extend the nozzle's latest
 * entry or start a new one. Relatorio renders the list as text lines under a header.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public class RelatorioEncerrante
    {
        private readonly IList<Encerrante> _encerrantes;

        public RelatorioEncerrante()
        {
        }

        public RelatorioEncerrante(IEnumerable<IAbastecimento> abastecimentosMovimentoAtual, IEnumerable<IAbastecimento> abastecimentosIniciais)
        {
            _encerrantes = new List<Encerrante>();

            foreach (var abastecimento in abastecimentosIniciais)
            {
                // Both bounds take the closing reading, so the seed spans no volume and only gives
                // the next dispensing a reading to continue from.
                _encerrantes.Add(new Encerrante(abastecimento.EncerranteFinal, abastecimento.EncerranteFinal,
                    abastecimento.NumeroDoBicoNoSoftware));
            }

            // Date order matters because each merge compares against the nozzle's most recently
            // added entry.
            foreach (var abastecimento in abastecimentosMovimentoAtual.OrderBy(x => x.DataInclusao))
            {
                OrdenarEncerranate(abastecimento);
            }
        }

        private void OrdenarEncerranate(IAbastecimento abastecimento)
        {
            if (!_encerrantes.Any(x => x.NumeroBico == abastecimento.NumeroDoBicoNoSoftware))
            {
                _encerrantes.Add(new Encerrante(abastecimento.EncerranteInicial, abastecimento.EncerranteFinal,
                        abastecimento.NumeroDoBicoNoSoftware));
                return;
            }

            // Absolute gap between the nozzle's latest closing reading and this opening reading,
            // so a backward jump also counts as a break.
            var diferenca = Math.Abs(_encerrantes.LastOrDefault(x => x.NumeroBico == abastecimento.NumeroDoBicoNoSoftware).EncerranteFinal -
                            abastecimento.EncerranteInicial);

            // Under 0.05 the readings count as continuous: last final 1000.00 and new initial
            // 1000.03 give 0.03, so the entry stretches to the new final; 1000.10 gives 0.10 and
            // opens a new entry.
            if (diferenca == 0 || diferenca < 0.05m)
            {
                _encerrantes.LastOrDefault(x => x.NumeroBico == abastecimento.NumeroDoBicoNoSoftware).EncerranteFinal =
                    abastecimento.EncerranteFinal;
                return;
            }

            _encerrantes.Add(new Encerrante(abastecimento.EncerranteInicial, abastecimento.EncerranteFinal,
                    abastecimento.NumeroDoBicoNoSoftware));
        }

        public virtual IEnumerable<string> Relatorio
        {
            get
            {
                var retorno = new List<string> { "CONTROLE DE ENCERRANTES" };

                if (_encerrantes.Any())
                {
                    // OrderBy is stable, so a nozzle with several entries keeps them in the order
                    // they were added.
                    retorno.AddRange(_encerrantes.OrderBy(x => x.NumeroBico).Select(x => x.ToString()));
                }
                else
                {
                    retorno.Add("Nenhum registro");
                }

                return retorno;
            }
        }
    }
}
