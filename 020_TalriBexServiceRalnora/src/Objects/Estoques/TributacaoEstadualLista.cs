/*
 * Turns ICMS records and stock items into a list of state tax settings, built once in the
 * constructor and exposed read-only. For each ICMS record, stock items with the same trimmed Elo
 * are grouped by their St code, and each group with a numeric code gets one TributacaoEstadual.
 * Its per-state entries come from walking every state. PodeGerarPercentual decides whether the
 * state's rate is used, GerarPercentuaisEstaduaisPorTipoCalculo makes an insertion and a retention
 * entry, and ValidarPercentual discards both when a code that needs MVA has none. Groups that end
 * with no entries are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class TributacaoEstadualLista
    {
        /// <summary>
        /// All the work happens here, so building the object enumerates both inputs. The estoques
        /// query is filtered again for every ICMS record, so a lazy query behind it runs once per
        /// record.
        /// </summary>
        public TributacaoEstadualLista(IEnumerable<TriIcms> icms, IEnumerable<Estoque> estoques)
        {
            TributacoesEstaduais = GerarTributacoesEstaduais(icms, estoques);
        }

        /// <summary>
        /// Filled once from the constructor and never replaced; the value is the List built in
        /// GerarTributacoesEstaduais.
        /// </summary>
        public IEnumerable<TributacaoEstadual> TributacoesEstaduais { get; }

        /// <summary>
        /// Output order follows the ICMS order. Within a record it follows the order in which each
        /// St value first appears among the matching items, since GroupBy keeps first-occurrence
        /// order.
        /// </summary>
        private IEnumerable<TributacaoEstadual> GerarTributacoesEstaduais(IEnumerable<TriIcms> icms, IEnumerable<Estoque> estoques)
        {
            var lista = new List<TributacaoEstadual>();

            // Shared across all records and groups and raised only when a group yields entries, so
            // ids run 1, 2, 3 in list order with no gaps.
            var id = 0;

            // Records with an empty description or Elo are ignored and produce no settings.
            foreach (var icm in icms.Where(i => i.Descricao.IsNotNullOrEmpty() && i.Elo.IsNotNullOrEmpty()))
            {
                // The filter tests St after RemoverCaracteresInvalidos, but the grouping key is
                // the raw St, so items whose codes differ only in such characters fall into
                // separate groups.
                foreach (var grupo in estoques.Where(e =>
                                                        e.Elo.IsNotNullOrEmpty() &&
                                                        e.Elo.Trim() == icm.Elo.Trim() &&
                                                        e.St.RemoverCaracteresInvalidos().IsNotNullOrEmpty()).GroupBy(i => i.St))
                {
                    // The empty check comes first because All returns true on an empty string. A
                    // key that still holds a non-digit, such as the space in " 60", is dropped
                    // here, which keeps ToInt on a digits-only string.
                    if (!grupo.Key.IsNullOrEmpty() && grupo.Key.All(char.IsDigit))
                    {
                        // The same numeric code drives both the rate gate and the MVA check for
                        // every state.
                        var percentuaisEstaduais = GerarPercentuaisEstaduais(grupo.Key.ToInt(), icm);

                        // A group with no accepted state entry is left out and does not use up an
                        // id.
                        if (percentuaisEstaduais.Any())
                        {
                            id += 1;

                            // When the cleaned Cfop is empty the value 5102 is used instead. The
                            // Codigo of every item in the group is collected into the setting.
                            var estadual = new TributacaoEstadual(id, grupo.Key.ToInt(),
                                                                  icm.Cfop.RetirarCaracterEspecial().IsNotNullOrEmpty()
                                                                      ? icm.Cfop.RetirarCaracterEspecial().ToInt()
                                                                      : 5102, icm.Elo, percentuaisEstaduais,
                                                                  grupo.Select(e => e.Codigo).ToList());
                            lista.Add(estadual);
                        }
                    }
                }
            }

            // Empty when no record matched any numeric St group.
            return lista;
        }

        /// <summary>
        /// Only codes 10, 30, 70, 201, 202 and 203 are checked, and for them an MVA of zero rejects
        /// the entry; every other code passes. Example: code 70 with Mva 0 returns false, and code
        /// 60 with Mva 0 returns true.
        /// </summary>
        private bool ValidarPercentual(PercentualEstadual percentualEstadual)
        {
            var codigoSituacaoTributaria = percentualEstadual.CodigoSituacaoTributaria;

            if (codigoSituacaoTributaria == 10 || codigoSituacaoTributaria == 30 || codigoSituacaoTributaria == 70 ||
                codigoSituacaoTributaria == 201 || codigoSituacaoTributaria == 202 || codigoSituacaoTributaria == 203)
            {
                if (percentualEstadual.Mva == decimal.Zero)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The listed codes accept a state even when its rate is zero or negative; any other code
        /// needs a rate above zero after ToDecimal. Example: code 40 with rate 0 returns true, code
        /// 20 with rate 0 returns false, and code 20 with rate 12 returns true. Codes 30 and 203
        /// pass here but can still be rejected later in ValidarPercentual for a zero MVA.
        /// </summary>
        private bool PodeGerarPercentual(double percentual, int codigoSituacaoTributaria)
        {
            switch (codigoSituacaoTributaria)
            {
                case 30:
                case 40:
                case 41:
                case 50:
                case 60:
                case 90:
                case 102:
                case 103:
                case 203:
                case 300:
                case 400:
                case 500:
                case 900:
                    return true;
            }

            return percentual.ToDecimal() > decimal.Zero;
        }

        /// <summary>
        /// Produces both calculation types for one state with identical values, so the pair is
        /// returned together or not at all. The state key is the Key of the first element in
        /// InformacaoPadrao.Ufs for the given sigla.
        /// </summary>
        private IEnumerable<PercentualEstadual> GerarPercentuaisEstaduaisPorTipoCalculo(string ufSigla, int codigoSituacaoTributaria, decimal percentualBaseDeCalculo, decimal percentual, decimal mva, decimal percentualInterno)
        {
            // A base of zero becomes 100 and any other base is kept, so 0 gives 100 and 60 gives
            // 60. Only the TipoCalculo differs from the next line.
            var percentualInsercao = new PercentualEstadual(InformacaoPadrao.Ufs[ufSigla].FirstOrDefault().Key, TipoCalculo.Insercao, codigoSituacaoTributaria, percentualBaseDeCalculo == decimal.Zero ? 100 : percentualBaseDeCalculo, percentual, mva, percentualInterno);
            var percentualRetencao = new PercentualEstadual(InformacaoPadrao.Ufs[ufSigla].FirstOrDefault().Key, TipoCalculo.Retencao, codigoSituacaoTributaria, percentualBaseDeCalculo == decimal.Zero ? 100 : percentualBaseDeCalculo, percentual, mva, percentualInterno);

            // Only the insertion entry is validated, which covers the retention one since both
            // carry the same code and MVA.
            if (ValidarPercentual(percentualInsercao))
            {
                return new List<PercentualEstadual> { percentualInsercao, percentualRetencao };
            }

            return Enumerable.Empty<PercentualEstadual>();
        }

        /// <summary>
        /// Checks the 27 states in a fixed order and concatenates their pairs, so the result holds
        /// 0 to 54 entries, always an even count. Every state shares icms.Base and
        /// icms.Substituicao, which is passed as the MVA. The rate and internal rate come from that
        /// state's own fields, such as Am and AmI for AM.
        /// </summary>
        private IEnumerable<PercentualEstadual> GerarPercentuaisEstaduais(int codigoSituacaoTributaria, TriIcms icms)
        {
            var lista = new List<PercentualEstadual>();

            // Each block below repeats this pattern for one state. A state adds nothing when its
            // rate fails the gate or its pair fails validation.
            if (PodeGerarPercentual(icms.Am, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("AM", codigoSituacaoTributaria, icms.Base.ToDecimal(), icms.Am.ToDecimal(), icms.Substituicao.ToDecimal(), icms.AmI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Ac, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("AC", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Ac.ToDecimal(), icms.Substituicao.ToDecimal(), icms.AcI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Al, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("AL", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Al.ToDecimal(), icms.Substituicao.ToDecimal(), icms.AlI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Ap, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("AP", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Ap.ToDecimal(), icms.Substituicao.ToDecimal(), icms.ApI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Ba, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("BA", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Ba.ToDecimal(), icms.Substituicao.ToDecimal(), icms.BaI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Ce, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("CE", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Ce.ToDecimal(), icms.Substituicao.ToDecimal(), icms.CeI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Df, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("DF", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Df.ToDecimal(), icms.Substituicao.ToDecimal(), icms.DfI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Es, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("ES", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Es.ToDecimal(), icms.Substituicao.ToDecimal(), icms.EsI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Go, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("GO", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Go.ToDecimal(), icms.Substituicao.ToDecimal(), icms.GoI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Ma, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("MA", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Ma.ToDecimal(), icms.Substituicao.ToDecimal(), icms.MaI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Mg, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("MG", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Mg.ToDecimal(), icms.Substituicao.ToDecimal(), icms.MgI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Mt, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("MT", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Mt.ToDecimal(), icms.Substituicao.ToDecimal(), icms.MtI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Ms, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("MS", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Ms.ToDecimal(), icms.Substituicao.ToDecimal(), icms.MsI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Pa, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("PA", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Pa.ToDecimal(), icms.Substituicao.ToDecimal(), icms.PaI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Pb, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("PB", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Pb.ToDecimal(), icms.Substituicao.ToDecimal(), icms.PbI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Pe, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("PE", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Pe.ToDecimal(), icms.Substituicao.ToDecimal(), icms.PeI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Pi, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("PI", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Pi.ToDecimal(), icms.Substituicao.ToDecimal(), icms.PiI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Pr, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("PR", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Pr.ToDecimal(), icms.Substituicao.ToDecimal(), icms.PrI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Rj, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("RJ", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Rj.ToDecimal(), icms.Substituicao.ToDecimal(), icms.RjI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Rn, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("RN", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Rn.ToDecimal(), icms.Substituicao.ToDecimal(), icms.RnI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Ro, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("RO", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Ro.ToDecimal(), icms.Substituicao.ToDecimal(), icms.RoI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Rr, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("RR", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Rr.ToDecimal(), icms.Substituicao.ToDecimal(), icms.RrI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Rs, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("RS", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Rs.ToDecimal(), icms.Substituicao.ToDecimal(), icms.RsI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Sc, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("SC", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Sc.ToDecimal(), icms.Substituicao.ToDecimal(), icms.ScI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Se, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("SE", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Se.ToDecimal(), icms.Substituicao.ToDecimal(), icms.SeI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.Sp, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("SP", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.Sp.ToDecimal(), icms.Substituicao.ToDecimal(), icms.SpI.ToDecimal());
                lista.AddRange(percentuais);
            }

            if (PodeGerarPercentual(icms.To, codigoSituacaoTributaria))
            {
                var percentuais = GerarPercentuaisEstaduaisPorTipoCalculo("TO", codigoSituacaoTributaria,
                    icms.Base.ToDecimal(), icms.To.ToDecimal(), icms.Substituicao.ToDecimal(), icms.ToI.ToDecimal());
                lista.AddRange(percentuais);
            }

            // Entries follow the state order of the blocks above, from AM to TO.
            return lista;
        }
    }
}
