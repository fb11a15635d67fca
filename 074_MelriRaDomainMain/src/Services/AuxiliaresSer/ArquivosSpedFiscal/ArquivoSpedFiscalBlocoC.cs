/*
 * Writes the C block of a SPED Fiscal file through the supplied factory, using movements,
 * inutilizations, PAF-ECF records, products and two read repositories. Init stores all inputs in
 * static fields through the private constructor, so every instance shares one set of data and each
 * Init replaces the previous one. CriarBlocoC always opens the block with C001, then either closes
 * it with C990 at once or runs a fixed chain of record builders. ObterNotaFiscalPorChaveAcesso
 * lazily fills a static cache of referenced electronic documents keyed by access key. Call Init
 * before CriarBlocoC, and call LimparDados to release the shared data between runs.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Factory.Reports.SpedFiscal;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Extensions;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Helper.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Data.Core.Extensions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Extensions.System;
using System.Collections.Generic;
using System.Linq;
using EntitySpec = MelriRa.Domain.Core.EntitySpecification<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao>;
using ServiceCommon = MelriRa.Infrastructure.Crosscutting.SpedFiscal.Helper.ServicesCommon;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBlocoC
    {
        #region Definindo as variáveis a serem usadas na classe.
        /// <summary>
        /// Shared by every instance and by the static helpers; replaced on each Init and set to
        /// null by LimparDados.
        /// </summary>
        private static IEnumerable<Movimentacao> movimentacoes;
        /// <summary>
        /// Public running totals kept in static fields; LimparDados sets all four back to zero.
        /// </summary>
        public static decimal TotalDebito;
        public static decimal TotalAjustesDebito;
        public static decimal TotalCredito;
        public static decimal TotalAjustesCredito;
        private static List<Inutilizacao> inutilizacoes;
        private static IEnumerable<IRegistroR02> registrosPafEcfR02;
        private static IEnumerable<IRegistroR03> registrosPafEcfR03;
        /// <summary>
        /// LimparDados does not reset either repository field; each keeps its value until the next
        /// Init overwrites it.
        /// </summary>
        private static IRepositoryRead<Movimentacao> movimentacoesRepositoryRead;
        private static IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead;
        private static IEnumerable<ProdutoServicoEmpresa> produtos;
        /// <summary>
        /// Lazy cache of referenced electronic documents by access key; it is filled by
        /// ObterNotaFiscalPorChaveAcesso and cleared by LimparDados.
        /// </summary>
        private static Dictionary<string, Movimentacao> notasFiscaisDictPorChaveAcesso;
        #endregion

        private ArquivoSpedFiscalBlocoC(IEnumerable<Movimentacao> movimentacoes, List<Inutilizacao> inutilizacoes, IEnumerable<RegistroPafEcf> registrosR,
            IRepositoryRead<Movimentacao> movimentacaoRepositoryRead, 
            IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead,
            IEnumerable<ProdutoServicoEmpresa> produtos)
        {
            ArquivoSpedFiscalBlocoC.movimentacoes = movimentacoes;
            ArquivoSpedFiscalBlocoC.inutilizacoes = inutilizacoes;
            movimentacoesRepositoryRead = movimentacaoRepositoryRead;
            ArquivoSpedFiscalBlocoC.ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead = ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead;
            ArquivoSpedFiscalBlocoC.produtos = produtos;

            // Keeps only records whose Codigo is R02, then casts each with as, so a record that
            // does not implement IRegistroR02 becomes a null entry rather than throwing.
            registrosPafEcfR02 = registrosR.Where(p => p.Codigo == TipoRegistroPafEcf.R02)
                                        .ToListEmptyWhenNull().Select(p => p as IRegistroR02)
                                        .ToListEmptyWhenNull();

            // Same filtering as above for R03 records, cast to IRegistroR03.
            registrosPafEcfR03 = registrosR.Where(p => p.Codigo == TipoRegistroPafEcf.R03)
                                        .ToListEmptyWhenNull().Select(p => p as IRegistroR03)
                                        .ToListEmptyWhenNull();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void LimparDados()
        {
            // Clears every static field except the two repositories, so data from one file does
            // not leak into the next.
            inutilizacoes = null;
            movimentacoes = null;
            produtos = null;
            TotalDebito = 0;
            TotalAjustesCredito = 0;
            registrosPafEcfR02 = null;
            registrosPafEcfR03 = null;
            TotalCredito = 0;
            TotalAjustesDebito = 0;
            notasFiscaisDictPorChaveAcesso = null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Movimentacao ObterNotaFiscalPorChaveAcesso(dynamic item)
        {
            // The cache is built only here, on first use after Init or LimparDados.
            if (NotasFiscaisDictPorChaveAcessoNullOrEmpty())
            {
                notasFiscaisDictPorChaveAcesso = new Dictionary<string, Movimentacao>();

                // Gathers the distinct, non-blank access keys that electronic documents among the
                // current movements reference. For example, two documents that both reference key
                // K yield a single K.
                IEnumerable<string> referencias = movimentacoes
                    .ToListEmptyWhenNull()
                    .OfType<DocumentoFiscalEletronico>()
                    .SelectMany(p => p.ChavesAcessoDocumentosReferenciados)
                    .Select(p => p.DocumentoReferenciado)
                    .Distinct()
                    .Where(p => !string.IsNullOrWhiteSpace(p)).ToList();

                // Skips the repository query when no document references another, leaving the
                // cache empty.
                if (referencias.Any())
                {
                    // Loads the referenced documents in a single query, limited to active entities
                    // whose access key is in the list.
                    foreach (var nf in movimentacoesRepositoryRead?.Find(MovimentacaoSpecification.PorChavesAcessoDocumentoFiscal(EntitySpec.Ativo(), referencias)))
                    {
                        // Skips results that are not electronic documents or that have a blank
                        // access key.
                        string chAc = (string)(nf as DocumentoFiscalEletronico)?.ChaveAcesso;
                        if (string.IsNullOrWhiteSpace(chAc))
                            continue;

                        // When two results share an access key, the first one stays in the cache.
                        if (!notasFiscaisDictPorChaveAcesso.ContainsKey(chAc))
                            notasFiscaisDictPorChaveAcesso.Add(chAc, nf);
                    }
                }
            }

            // item is dynamic, so ChaveAcesso is resolved at runtime. The method returns null when
            // the key is not cached.
            return notasFiscaisDictPorChaveAcesso.TryGetValue((string)item.ChaveAcesso, out Movimentacao value) ? value : null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ArquivoSpedFiscalBlocoC Init(IEnumerable<Movimentacao> movimentacoes, List<Inutilizacao> inutilizacoes, IEnumerable<RegistroPafEcf> registrosR,
            IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
            IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead,
            IEnumerable<ProdutoServicoEmpresa> produtos)
        {
            // The constructor is private, so this is the only way to create an instance; each call
            // overwrites the shared static state.
            return new ArquivoSpedFiscalBlocoC(
             movimentacoes, inutilizacoes, registrosR,
             movimentacaoRepositoryRead, ajusteEInformacaoValorProvecienteDocumentoFiscalRepositoryRead,
             produtos);
        }
        /// <summary>
        /// Always writes C001. When parametros.EscriturarBlocoC is false, it writes only C990 after
        /// it. Otherwise it builds the whole block. Either way it returns this for chaining.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public virtual ArquivoSpedFiscalBlocoC CriarBlocoC(ParametrosArquivoSpedFiscal parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
            spedFiscal.Arquivo.Versao.BlocoC.CriarRegistroC001();
            if (!parametros.EscriturarBlocoC)
            {
                spedFiscal.Arquivo.Versao.BlocoC.CriarRegistroC990();
                return this;
            }
            // Relies on the static data set by the last Init.
            CriarRegistrosBlocoC(parametros, spedFiscal);
            return this;
        }
        /// <summary>
        /// parametros is dynamic, so the calls that take it are bound at runtime. It must be cast
        /// back to ParametrosArquivoSpedFiscal for CriarRegistroC860.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void CriarRegistrosBlocoC(dynamic parametros, IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal)
        {
           // The builders run in this fixed order against the same static movements and write
           // records into the factory in that order; C990 comes last to close the block.
           ka5TTp6CWS(parametros, spedFiscal, movimentacoes, inutilizacoes);
          j7ET6PKxcV(parametros, spedFiscal, movimentacoes);
          jbxTYUrY3A(parametros, spedFiscal, movimentacoes);
          C1YTqcrytA(parametros, spedFiscal, movimentacoes);
          wiJT3KTRdD(spedFiscal, movimentacoes);
          rrfT87U4Yk(parametros, spedFiscal, movimentacoes);
          CriarRegistroC860((ParametrosArquivoSpedFiscal)parametros, spedFiscal, movimentacoes);
          spedFiscal.Arquivo.Versao.BlocoC.CriarRegistroC990();
        }
    }
}
