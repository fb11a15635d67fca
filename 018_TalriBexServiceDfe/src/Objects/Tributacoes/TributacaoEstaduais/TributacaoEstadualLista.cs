/*
 * Turns ICMS data for each code and state, from NF-e/NFC-e and CF-e tax groups, into
 * TributacaoEstadual groups shared by product codes. ProcessarTributacaoEstadual picks, for each
 * code and state pair, the non-contributor and contributor NF-e/NFC-e entries and the
 * non-contributor CF-e entry. It converts their ICMS groups with the CriarIcms methods and hands
 * the flat list to GerarTributacoesEstaduais. That method builds one PercentualEstadual per code
 * and state and puts each code into an existing group whose percentuals it covers, or into a new
 * numbered one. It moves rates that another group already holds over to that group and drops
 * percentuals and groups left empty.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.Pessoa;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public class TributacaoEstadualLista
    {
        /// <summary>
        /// The list starts empty and is only filled by ProcessarTributacaoEstadual.
        /// </summary>
        public TributacaoEstadualLista()
        {
            TributacoesEstaduais = new List<TributacaoEstadual>();
        }

        /// <summary>
        /// Tuples are matched by code (Item1), classification (Item2) and state (Item3); Item4 is
        /// passed through to the NaoContribuinte/Contribuinte constructors. codigos is enumerated
        /// here and twice more later, and ufs once per code, so both must yield the same items
        /// every time.
        /// </summary>
        public void ProcessarTributacaoEstadual(
            IEnumerable<string> codigos,
            IEnumerable<int> ufs,
            IEnumerable<Tuple<string, TipoClassificacao, int, int, MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01.Imposto>> impostosNfeNfce,
            IEnumerable<Tuple<string, TipoClassificacao, int, int, MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.M01.Imposto>> impostosCfe)
        {
            var listaIcms = new List<Tuple<string, TipoClassificacao, int, int, Icms>>();

            foreach (var codigo in codigos)
            {
                foreach (var uf in ufs)
                {
                    try
                    {
                        // When several tuples share code, classification and state, only the first
                        // one counts.
                        var impostoNfeNfce = impostosNfeNfce.FirstOrDefault(i =>
                                                                            i.Item1 == codigo &&
                                                                            i.Item2 == TipoClassificacao.NaoContribuinte && 
                                                                            i.Item3 == uf);

                        var impostoNfePf = impostosNfeNfce.FirstOrDefault(i =>
                                                                          i.Item1 == codigo &&
                                                                          i.Item2 == TipoClassificacao.Normal && 
                                                                          i.Item3 == uf);

                        var impostoCfe = impostosCfe.FirstOrDefault(i =>
                                                                    i.Item1 == codigo && 
                                                                    i.Item2 == TipoClassificacao.NaoContribuinte && 
                                                                    i.Item3 == uf);

                        // An entry whose ICMS group is null is skipped, so that state gets no rate
                        // for this classification.
                        if (impostoNfeNfce.IsNotNull() && 
                            impostoNfeNfce.Item5.ICMS.IsNotNull())
                        {
                            listaIcms.Add(new Tuple<string, TipoClassificacao, int, int, Icms>(
                                              impostoNfeNfce.Item1,
                                              impostoNfeNfce.Item2,
                                              impostoNfeNfce.Item3,
                                              impostoNfeNfce.Item4,
                                              CriarIcmsNfeNfce(impostoNfeNfce.Item5.ICMS, impostoNfeNfce.Item5.ICMSUFDest)));
                        }

                        if (impostoNfePf.IsNotNull() &&
                            impostoNfePf.Item5.ICMS.IsNotNull())
                        {
                            listaIcms.Add(new Tuple<string, TipoClassificacao, int, int, Icms>(
                                              impostoNfePf.Item1,
                                              impostoNfePf.Item2,
                                              impostoNfePf.Item3,
                                              impostoNfePf.Item4,
                                              CriarIcmsNfeNfce(impostoNfePf.Item5.ICMS, impostoNfePf.Item5?.ICMSUFDest)));
                        }

                        // This CF-e entry is added after the NF-e non-contributor entry for the
                        // same code and state; GerarTributacoesEstaduais keeps the last one it
                        // sees, so the CF-e rate wins when both exist.
                        if (impostoCfe.IsNotNull() &&
                            impostoCfe.Item5.ICMS.IsNotNull())
                        {
                            listaIcms.Add(new Tuple<string, TipoClassificacao, int, int, Icms>(
                                              impostoCfe.Item1,
                                              impostoCfe.Item2,
                                              impostoCfe.Item3,
                                              impostoCfe.Item4,
                                              CriarIcmsCfe(impostoCfe.Item5.ICMS)));
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is logged and rethrown with its stack; because grouping
                        // runs only after these loops, a failure leaves TributacoesEstaduais
                        // untouched by this call.
                        Console.WriteLine(e);
                        throw;
                    }
                }
            }

            GerarTributacoesEstaduais(codigos, listaIcms);
        }

        private void GerarTributacoesEstaduais(IEnumerable<string> codigos, IEnumerable<Tuple<string, TipoClassificacao, int, int, Icms>> listaIcms)
        {
            // Gets one PercentualEstadual per code and state seen in listaIcms.
            var percentuaisGeral = new List<PercentualEstadual>();

            foreach (var codigo in codigos)
            {
                var listaPorCodigo = listaIcms.Where(l => l.Item1 == codigo).ToList();

                // The distinct states for this code, in the order they first appear.
                foreach (var uf in listaPorCodigo.Select(i => i.Item3).Select(i => i).GroupBy(i => i).Select(i => i.Key).ToList())
                {
                    // Reset for each state; either stays null when that classification has no
                    // entry.
                    NaoContribuinte naoContribuinte = null;
                    Contribuinte contribuinte = null;

                    foreach (var icms in listaPorCodigo.Where(i => i.Item3 == uf))
                    {
                        if (icms.Item2 == TipoClassificacao.NaoContribuinte)
                        {
                            // A later entry of the same classification overwrites an earlier one.
                            naoContribuinte = new NaoContribuinte(icms.Item4, icms.Item5, codigo);
                        }

                        if (icms.Item2 == TipoClassificacao.Normal)
                        {
                            contribuinte = new Contribuinte(icms.Item4, icms.Item5, codigo);
                        }
                    }

                    percentuaisGeral.Add(new PercentualEstadual(uf, naoContribuinte, contribuinte));
                }
            }

            // Numbering restarts at 1 on each call and advances for every new group, even one that
            // is later removed or never added.
            int contador = 0;

            foreach (var codigo in codigos)
            {
                // Keeps one percentual per state for this code, the first found.
                var percentuaisPorProduto = percentuaisGeral.Where(p => p.CodigoInternoExistente(codigo)).GroupBy(p => p.UfCodigoIbge).Select(p => p.FirstOrDefault()).ToList();

                // An existing group is reused when each of its percentuals matches one of this
                // code's percentuals by state and both rates. For example, a group {SP, RJ} is
                // reused for a code with {SP, RJ, MG} if the rates agree, and MG is then added to
                // it.
                var tributacaoEstadual = TributacoesEstaduais.FirstOrDefault(t => t.Percentuais
                                                                                             .All(p => percentuaisPorProduto
                                                                                                          .Any(pp => p.PercentualExistente(pp.UfCodigoIbge, pp.NaoContribuinte, pp.Contribuinte)))) ?? new TributacaoEstadual(++contador);

                foreach (var percentual in percentuaisPorProduto)
                {
                    // Runs once per state entry, so the same code is passed several times.
                    tributacaoEstadual.AdicionarCodigoProdutoServico(codigo);

                    if (!tributacaoEstadual.Percentuais.Any(p => p.PercentualExistente(percentual.UfCodigoIbge, percentual.NaoContribuinte, percentual.Contribuinte)))
                    {
                        tributacaoEstadual.AdicionarPercentual(percentual);
                    }

                    // A new group joins the list on its first percentual; for a code with no
                    // percentuals the loop never runs and the new group is never added.
                    if (!TributacoesEstaduais.Any(t => t.Id == tributacaoEstadual.Id))
                    {
                        TributacoesEstaduais.Add(tributacaoEstadual);
                    }
                }

                // If another group already holds a matching rate for this state, the code is
                // attached to that group and the rate is stripped here, so one group holds each
                // rate.
                foreach (var percentual in tributacaoEstadual.Percentuais)
                {
                    var naoContribuinte = TributacoesEstaduais.Where(t => t.Id != tributacaoEstadual.Id)
                                                              .FirstOrDefault(t => t.Percentuais.Any(p => p.UfCodigoIbge == percentual.UfCodigoIbge &&
                                                                                                          p.NaoContribuinte?.PercentualExistente(percentual.NaoContribuinte?.Icms) == true));

                    if (naoContribuinte.IsNotNull())
                    {
                        naoContribuinte.AdicionarCodigoProdutoServico(codigo);
                        percentual.RemoverPercentualNaoContribuinte();
                    }

                    // Same check for the contributor part.
                    var contribuinte = TributacoesEstaduais.Where(t => t.Id != tributacaoEstadual.Id)
                                                           .FirstOrDefault(t => t.Percentuais.Any(p => p.UfCodigoIbge == percentual.UfCodigoIbge &&
                                                                                                       p.Contribuinte?.PercentualExistente(percentual.Contribuinte?.Icms) == true));

                    if (contribuinte.IsNotNull())
                    {
                        contribuinte.AdicionarCodigoProdutoServico(codigo);
                        percentual.RemoverPercentualContribuinte();
                    }
                }

                //remover os produtos/estados que ficaram vazios, quando já existia a tributacao estadual
                foreach (var percentual in tributacaoEstadual.Percentuais.Where(p => p.Contribuinte == null && p.NaoContribuinte == null).ToList())
                {
                    // The ToList copy above lets this Remove run without changing the list being
                    // enumerated, which would throw InvalidOperationException.
                    tributacaoEstadual.Percentuais.Remove(percentual);
                }

                // A group with no percentuals left is dropped, so its codes are held only by the
                // groups they were moved to.
                if (!tributacaoEstadual.Percentuais.Any())
                {
                    TributacoesEstaduais.Remove(tributacaoEstadual);
                }
            }
        }

        /// <summary>
        /// The first non-null of Icms00, Icms40 and IcmsSN102 is used, in that order. Otherwise it
        /// falls back to IcmsSN900 without checking it; CST groups are wrapped as IcmsSt and SN
        /// groups as IcmsCsosn.
        /// </summary>
        private Icms CriarIcmsCfe(MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.N01.ICMS icms)
        {
            if (icms.Icms00.IsNotNull())
            {
                return new IcmsSt(icms.Icms00);
            }

            if (icms.Icms40.IsNotNull())
            {
                return new IcmsSt(icms.Icms40);
            }

            if (icms.IcmsSN102.IsNotNull())
            {
                return new IcmsCsosn(icms.IcmsSN102);
            }

            return new IcmsCsosn(icms.IcmsSN900);
        }

        /// <summary>
        /// Uses the same first-match order: the CST groups and IcmsST become IcmsSt and the SN
        /// groups become IcmsCsosn. Each one also gets ICMSUFDest attached. If both Icms10 and
        /// IcmsSN101 are set, Icms10 wins; with none of the checked groups set, IcmsSN900 is used
        /// unchecked.
        /// </summary>
        private Icms CriarIcmsNfeNfce(MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS icms, ICMSUFDest icmsUfDest)
        {
            if (icms.Icms00.IsNotNull())
            {
                return new IcmsSt(icms.Icms00).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms10.IsNotNull())
            {
                return new IcmsSt(icms.Icms10).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms20.IsNotNull())
            {
                return new IcmsSt(icms.Icms20).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms30.IsNotNull())
            {
                return new IcmsSt(icms.Icms30).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms40.IsNotNull())
            {
                return new IcmsSt(icms.Icms40).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms51.IsNotNull())
            {
                return new IcmsSt(icms.Icms51).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms60.IsNotNull())
            {
                return new IcmsSt(icms.Icms60).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms61.IsNotNull())
            {
                return new IcmsSt(icms.Icms61).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms70.IsNotNull())
            {
                return new IcmsSt(icms.Icms70).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.Icms90.IsNotNull())
            {
                return new IcmsSt(icms.Icms90).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.IcmsST.IsNotNull())
            {
                return new IcmsSt(icms.IcmsST).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.IcmsSN101.IsNotNull())
            {
                return new IcmsCsosn(icms.IcmsSN101).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.IcmsSN102.IsNotNull())
            {
                return new IcmsCsosn(icms.IcmsSN102).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.IcmsSN201.IsNotNull())
            {
                return new IcmsCsosn(icms.IcmsSN201).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.IcmsSN202.IsNotNull())
            {
                return new IcmsCsosn(icms.IcmsSN202).SetarIcmsDestinatario(icmsUfDest);
            }

            if (icms.IcmsSN500.IsNotNull())
            {
                return new IcmsCsosn(icms.IcmsSN500).SetarIcmsDestinatario(icmsUfDest);
            }

            return new IcmsCsosn(icms.IcmsSN900).SetarIcmsDestinatario(icmsUfDest);
        }

        /// <summary>
        /// Holds the groups from every call to ProcessarTributacaoEstadual on this instance, which
        /// later calls read and change.
        /// </summary>
        public List<TributacaoEstadual> TributacoesEstaduais { get; }
    }
}
