/*
 * Builds per-state ICMS tax entries from two inputs: ICMS rule records (Icm) and stock items
 * (Estoque). For each usable rule, the stock items whose tax situation code matches are grouped by
 * that code and their Piva value. Each group becomes one TributacaoEstadual, carrying a sequential
 * number, the rule's CFOP and St, an Interno/Externo pair of percentages for each qualifying
 * state, and the Registro of every item in the group. The regime of the company selected in
 * InformacaoPadrao decides whether the code is read from Csosn or Cst. All the work runs once in
 * the constructor, and the result is read through TributacoesEstaduais.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.IxdeTor.Objects
{
    public class TributacaoEstadualLista
    {
        /// <summary>
        /// Filled once by the constructor with a List that holds only the groups that produced at
        /// least one state percentage.
        /// </summary>
        public IEnumerable<TributacaoEstadual> TributacoesEstaduais { get; }

        public TributacaoEstadualLista(IEnumerable<Icm> icms, IEnumerable<Estoque> estoques)
        {
            TributacoesEstaduais = GerarTributacoesEstaduais(icms, estoques);
        }

        /// <summary>
        /// A stock item can fall into groups under several rules when those rules share the same
        /// Csosn or Cst, so the same Registro may appear in more than one entry.
        /// </summary>
        private IEnumerable<TributacaoEstadual> GerarTributacoesEstaduais(IEnumerable<Icm> icms, IEnumerable<Estoque> estoques)
        {
            var listaTributacoesEstaduais = new List<TributacaoEstadual>();
            // Sequential number given to each entry, starting at 1 and shared across all rules. It
            // advances only after a group passes both checks below, so dropped groups leave no gap
            // in the numbering.
            var cont = 0;

            // Rules missing Nome, St or Cfop are ignored entirely and produce no entries.
            foreach (var icm in icms.Where(i => i.Nome.IsNotNullOrEmpty() && i.St.IsNotNullOrEmpty() && i.Cfop.IsNotNullOrEmpty()))
            {
                // Under Simples Nacional, items are matched on Csosn, and otherwise on Cst.
                // Matching is exact string equality with the rule's field, while
                // RemoverCaracteresInvalidos only serves to drop items whose code is blank after
                // cleaning. Grouping by code and Piva splits items that share a code but differ in
                // Piva: three items with Cst "10" and Piva 30, 30 and 40 give two groups, one with
                // two Registros and one with one.
                var estoquesCalculoTributacoesEstaduais = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == (int) TipoRegimeTributario.SimplesNacional
                                                            ? estoques.Where(e => e.Csosn == icm.Csosn && e.Csosn.RemoverCaracteresInvalidos().IsNotNullOrEmpty())
                                                                      .GroupBy(i => new { Codigo = i.Csosn, Percentual = i.Piva }).ToList()
                                                            : estoques.Where(e => e.Cst == icm.Cst && e.Cst.RemoverCaracteresInvalidos().IsNotNullOrEmpty())
                                                                      .GroupBy(i => new { Codigo = i.Cst, Percentual = i.Piva }).ToList();

                foreach (var estoque in estoquesCalculoTributacoesEstaduais)
                {
                    if (estoque.Key.Codigo.IsNullOrEmpty() && estoque.Key.Codigo.All(char.IsDigit) == false)
                        continue;

                    // The group's Piva is passed as the MVA, so every state percentage built for
                    // this group shares the same MVA and the same tax situation code.
                    var percentuaisEstaduais = GerarPercentuaisEstaduais(estoque.Key.Codigo.ToInt(), estoque.Key.Percentual.ToDecimal(), icm);

                    // An empty result means either that no state passed the rate check or that the
                    // MVA check rejected the code. The group is then dropped without using up a
                    // number.
                    if (percentuaisEstaduais.Any() == false)
                        continue;

                    cont++;

                    // The Registro of every item in the group is converted with ToInt and kept
                    // with the entry.
                    var tributacaoEstadual = new TributacaoEstadual(cont, icm.Cfop.IsNotNullOrEmpty() ? icm.Cfop.ToInt() : 5102, icm.St, percentuaisEstaduais, estoque.Select(e => e.Registro.ToInt()).ToList());

                    listaTributacoesEstaduais.Add(tributacaoEstadual);
                }
            }

            return listaTributacoesEstaduais;
        }

        /// <summary>
        /// Rejects a percentage only when its code is one of 10, 30, 70, 201, 202 or 203 and its
        /// MVA is zero; any other code, or a non-zero MVA, passes. For example, code 70 with MVA 0
        /// fails, code 70 with MVA 35 passes, and code 0 with MVA 0 passes.
        /// </summary>
        private bool ValidarPercentual(PercentualEstadual percentualEstadual)
        {
            var codigosSituacaoExigemMva = new int[] { 10, 30, 70, 201, 202, 203 };
            return codigosSituacaoExigemMva.Contains(percentualEstadual.CodigoSituacaoTributaria) && percentualEstadual.Mva == 0 ? false : true;
        }

        /// <summary>
        /// Codes in the list are always allowed, even at a zero rate; any other code needs the
        /// state's rate to be above zero. For example, code 40 at rate 0 is allowed, code 0 at rate
        /// 0 is skipped, and code 0 at rate 18 is allowed.
        /// </summary>
        private bool PodeGerarPercentual(double percentual, int codigoSituacaoTributaria)
        {
            var isCodigoSituacaoPermitido = new int[] { 30, 40, 41, 50, 60, 90, 102, 103, 203, 300, 400, 500, 900 };
            return isCodigoSituacaoPermitido.Contains(codigoSituacaoTributaria) ? true : percentual.ToDecimal() > 0;
        }

        /// <summary>
        /// Always builds an Interno and an Externo entry with identical code, base, rate and MVA,
        /// storing a base of 0 as 100. For example, base 0 and rate 18 give two entries with base
        /// 100 and rate 18. The state is identified by the key of the first entry that
        /// InformacaoPadrao.Ufs holds for the abbreviation.
        /// </summary>
        private IEnumerable<PercentualEstadual> GerarPercentuaisEstaduaisPorTipoCalculo(string ufSigla, int codigoSituacaoTributaria, decimal percentualBaseDeCalculo, decimal percentual, decimal mva)
        {
            var percentualEstadualInterno = new PercentualEstadual(InformacaoPadrao.Ufs[ufSigla].First().Key, TipoCalculo.Interno, codigoSituacaoTributaria, percentualBaseDeCalculo == 0 ? 100 : percentualBaseDeCalculo, percentual, mva);
            var percentualEstadualExterno = new PercentualEstadual(InformacaoPadrao.Ufs[ufSigla].First().Key, TipoCalculo.Externo, codigoSituacaoTributaria, percentualBaseDeCalculo == 0 ? 100 : percentualBaseDeCalculo, percentual, mva);

            // Only the Interno entry is checked, which is enough because both entries share the
            // code and MVA the check reads, so a state contributes two entries or none.
            return ValidarPercentual(percentualEstadualInterno) ? new List<PercentualEstadual>() { percentualEstadualInterno, percentualEstadualExterno } : Enumerable.Empty<PercentualEstadual>();
        }

        /// <summary>
        /// Checks the 27 states in a fixed order. Each state uses its own rate field from the rule,
        /// together with the rule's shared Base and the same code and MVA, so the result holds up
        /// to 54 entries: two per accepted state, in that order. Because the MVA check depends only
        /// on the code and MVA, it either keeps every state that passed the rate check or rejects
        /// all of them.
        /// </summary>
        private IEnumerable<PercentualEstadual> GerarPercentuaisEstaduais(int codigoSituacaoTributaria, decimal mva, Icm icm)
        {
            var listaPercentuaisEstaduais = new List<PercentualEstadual>();

            // Every block repeats this pattern: the state's raw rate goes to the rate check, and
            // the same rate converted to decimal becomes the stored percentage.
            if (PodeGerarPercentual(icm.Am_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("AM", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Am_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Ac_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("AC", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Ac_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Al_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("AL", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Al_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Ap_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("AP", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Ap_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Ba_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("BA", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Ba_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Ce_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("CE", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Ce_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Df_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("DF", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Df_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Es_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("ES", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Es_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Go_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("GO", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Go_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Ma_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("MA", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Ma_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Mg_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("MG", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Mg_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Mt_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("MT", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Mt_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Ms_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("MS", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Ms_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Pa_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("PA", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Pa_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Pb_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("PB", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Pb_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Pe_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("PE", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Pe_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Pi_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("PI", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Pi_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Pr_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("PR", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Pr_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Rj_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("RJ", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Rj_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Rn_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("RN", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Rn_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Ro_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("RO", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Ro_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Rr_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("RR", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Rr_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Rs_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("RS", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Rs_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Sc_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("SC", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Sc_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Se_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("SE", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Se_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.Sp_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("SP", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.Sp_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            if (PodeGerarPercentual(icm.To_, codigoSituacaoTributaria))
            {
                var pe = GerarPercentuaisEstaduaisPorTipoCalculo("TO", codigoSituacaoTributaria, icm.Base.ToDecimal(), icm.To_.ToDecimal(), mva);
                listaPercentuaisEstaduais.AddRange(pe);
            }

            // Empty when no state qualified, in which case the caller skips the group.
            return listaPercentuaisEstaduais;
        }
    }
}
