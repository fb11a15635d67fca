/*
 * Builds a fixed, ordered catalogue of versioned permission restrictions: seventy numbered
 * entries, each pairing a version number with one or more restrictions that tie a module code to a
 * set of rights. Each entry comes from its own private builder method, and every builder uses the
 * same fluent chain: FluentFactory<RestricaoFactory>.Init(), then SetarModulo with a module code,
 * then AdicionarDireitos with a list of IDireito objects, then Criar to produce the IRestricao.
 * The public Itens property calls all seventy builders in ascending order each time it is read.
 * The class keeps no state, so every read returns freshly built objects.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Constants
{
    /// <summary>
    /// Static holder with no fields; all data lives in the builder methods. To add a version, write
    /// a new VersaoN method with the next number and append its call at the end of the Itens array.
    /// Every existing entry keeps three values equal: the number passed to VersaoRestricao, the
    /// suffix in the method name and the position in the array.
    /// </summary>
    public static class ControleVersaoRestricao
    {
        /// <summary>
        /// Returns a new array of seventy VersaoRestricao on every read, ordered by version number
        /// from 1 to 70 with no gaps or repeats. For example, Count is 70, and enumerating yields
        /// version 1 first and version 70 last. Nothing is cached, so each access runs all seventy
        /// builders and allocates new restriction and right objects. A caller that walks the list
        /// several times should keep one result rather than reading the property again. The array
        /// is exposed as IReadOnlyCollection, which offers Count and enumeration but no indexer.
        /// </summary>
        public static IReadOnlyCollection<VersaoRestricao> Itens
        {
            // NoInlining stops the JIT from inlining this getter into its callers. The same
            // attribute sits on every builder below, so each one stays a separate method in stack
            // traces and profiles.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => new[]
            {
                #region Implementacao
                Versao1(),
                Versao2(),
                Versao3(),
                Versao4(),
                Versao5(),
                Versao6(),
                Versao7(),
                Versao8(),
                Versao9(),
                Versao10(),
                Versao11(),
                Versao12(),
                Versao13(),
                Versao14(),
                Versao15(),
                Versao16(),
                Versao17(),
                Versao18(),
                Versao19(),
                Versao20(),
                Versao21(),
                Versao22(),
                Versao23(),
                Versao24(),
                Versao25(),
                Versao26(),
                Versao27(),
                Versao28(),
                Versao29(),
                Versao30(),
                Versao31(),
                Versao32(),
                Versao33(),
                Versao34(),
                Versao35(),
                Versao36(),
                Versao37(),
                Versao38(),
                Versao39(),
                Versao40(),
                Versao41(),
                Versao42(),
                Versao43(),
                Versao44(),
                Versao45(),
                Versao46(),
                Versao47(),
                Versao48(),
                Versao49(),
                Versao50(),
                Versao51(),
                Versao52(),
                Versao53(),
                Versao54(),
                Versao55(),
                Versao56(),
                Versao57(),
                Versao58(),
                Versao59(),
                Versao60(),
                Versao61(),
                Versao62(),
                Versao63(),
                Versao64(),
                Versao65(),
                Versao66(),
                Versao67(),
                Versao68(),
                Versao69(),
                Versao70()
                #endregion
            };
        }

        /// <summary>
        /// Version 1 grants module 51 two rights in a single restriction:
        /// PermitirImpressaoTotalizacaoPorEspeciePontoDeVenda and
        /// PermitirRegistroAbastecimentoManualPontoDeVenda. Module 51 reappears in fourteen later
        /// versions, and each of those adds its rights through a separate restriction rather than
        /// by changing this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao1()
        {
            // Every builder has the same shape. The first constructor argument is the version
            // number, equal to the method's suffix. The array holds one IRestricao for each module
            // that the version touches, and every restriction lists at least one right.
            return new VersaoRestricao(1, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirImpressaoTotalizacaoPorEspeciePontoDeVenda(),
                    new PermitirRegistroAbastecimentoManualPontoDeVenda(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 2 adds PermitirVendaDepositoBancario to module 51 as a restriction of its own,
        /// separate from the two rights that version 1 gave the same module.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao2()
        {
            // Like every builder, this returns a new VersaoRestricao on each call, so two reads of
            // Itens never share instances from this method.
            return new VersaoRestricao(2, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVendaDepositoBancario(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 3 gives module 42 PermitirInutilizar. Module 42 is the code targeted most often
        /// across the catalogue, sixteen versions, with module 51 next at fifteen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao3()
        {
            return new VersaoRestricao(3, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirInutilizar(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 4 gives module 10 PermitirAlterarLimiteCredito, the first of several versions
        /// that extend module 10 with one or two rights at a time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao4()
        {
            return new VersaoRestricao(4, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(10).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAlterarLimiteCredito(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 5 gives module 50 PermitirReimprimirItensRestaurante; module 50 is extended
        /// again in versions 12 and 54.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao5()
        {
            return new VersaoRestricao(5, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(50).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirReimprimirItensRestaurante(),
                }).Criar()
            });
        }

        /// <summary>
        /// Versions 6 and 7 grant the same right, PermitirCancelarDocumentoFiscal, to modules 42
        /// and 41 respectively. A fluent chain sets one module, so extending a right to another
        /// module means building another restriction, which here lives in its own version.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao6()
        {
            return new VersaoRestricao(6, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirCancelarDocumentoFiscal(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 7 holds a new PermitirCancelarDocumentoFiscal object for module 41. It stays an
        /// independent entry in Itens and does not reuse the one built in version 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao7()
        {
            return new VersaoRestricao(7, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(41).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirCancelarDocumentoFiscal(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 8 is the first entry with several restrictions: VisualizarOutrasInformacoes goes
        /// to modules 10, 11 and 29. Each module gets its own fluent chain and its own new right
        /// object, because one chain sets exactly one module.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao8()
        {
            // Three Criar calls yield three IRestricao elements, all under the single version
            // number 8.
            return new VersaoRestricao(8, 
                new IRestricao[]
                {
                    FluentFactory<RestricaoFactory>.Init().SetarModulo(10).AdicionarDireitos(new List<IDireito>()
                    {
                        new VisualizarOutrasInformacoes()
                    }).Criar(),
                    FluentFactory<RestricaoFactory>.Init().SetarModulo(11).AdicionarDireitos(new List<IDireito>()
                    {
                        new VisualizarOutrasInformacoes()
                    }).Criar(),
                    FluentFactory<RestricaoFactory>.Init().SetarModulo(29).AdicionarDireitos(new List<IDireito>()
                    {
                        new VisualizarOutrasInformacoes()
                    }).Criar()
                }
            );
        }

        /// <summary>
        /// Version 9 gives module 11 PermitirAjustarEstoque; module 11 is extended again in
        /// versions 32, 35 and 62.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao9()
        {
            return new VersaoRestricao(9, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(11).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAjustarEstoque(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 10 gives module 51 PermitirReimprimirFechamentoTurnoPontoDeVenda.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao10()
        {
            return new VersaoRestricao(10, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirReimprimirFechamentoTurnoPontoDeVenda(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 11 grants the same pair of rights, PermitirDescontoAcrescimoRecebimentoPagamento
        /// and PermitirAlterarDataEmissaoRecebimentoPagamento, to modules 37 and 38.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao11()
        {
            // Each restriction builds its own List<IDireito>, so modules 37 and 38 end up holding
            // distinct right objects even though the right types match.
            return new VersaoRestricao(11, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(37).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirDescontoAcrescimoRecebimentoPagamento(),
                    new PermitirAlterarDataEmissaoRecebimentoPagamento(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(38).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirDescontoAcrescimoRecebimentoPagamento(),
                    new PermitirAlterarDataEmissaoRecebimentoPagamento(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 12 gives PermitirIndicarGarcomNenhum to modules 51 and 50, one restriction each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao12()
        {
            // Module 51 is listed before module 50; other multi-module versions also list codes in
            // an order that is not ascending.
            return new VersaoRestricao(12, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirIndicarGarcomNenhum(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(50).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirIndicarGarcomNenhum(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 13 gives module 125 three rights in one list: VisualizarRelatorio,
        /// PermitirRenovarContrato and PermitirCancelarContrato.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao13()
        {
            return new VersaoRestricao(13, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(125).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarRelatorio(),
                    new PermitirRenovarContrato(),
                    new PermitirCancelarContrato(),
                }).Criar()
            });
        }

        /// <summary>
        /// Versions 14, 15, 20, 24, 25 and 26 each add only VisualizarRelatorio, to modules 47, 82,
        /// 40, 106, 113 and 66 respectively; this one covers module 47.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao14()
        {
            return new VersaoRestricao(14, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(47).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarRelatorio(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 15 gives module 82 VisualizarRelatorio. The chain is only split across lines and
        /// makes the same calls as the others.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao15()
        {
            return new VersaoRestricao(15, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(82)
                .AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarRelatorio(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 16 gives PermitirDescontarCashback to modules 51 and 42, one restriction each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao16()
        {
            return new VersaoRestricao(16, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirDescontarCashback(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirDescontarCashback(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 17 gives module 10 PermitirAdicionarCashbackManual and
        /// PermitirZerarTotalCashback in a single restriction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao17()
        {
            return new VersaoRestricao(17, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(10).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAdicionarCashbackManual(),
                    new PermitirZerarTotalCashback(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 18 gives module 42 PermitirInformarFormaPagamentoManual.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao18()
        {
            return new VersaoRestricao(18, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirInformarFormaPagamentoManual(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 19 gives module 51 the pair PermitirEstornarCreditoMesaConta and
        /// PermitirAdicionarCreditoMesaConta.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao19()
        {
            return new VersaoRestricao(19, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirEstornarCreditoMesaConta(),
                    new PermitirAdicionarCreditoMesaConta(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 20 gives module 40 VisualizarRelatorio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao20()
        {
            return new VersaoRestricao(20, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(40).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarRelatorio(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 21 gives module 51 PermitirVendaDeItemAtravesDaPesquisa.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao21()
        {
            return new VersaoRestricao(21, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVendaDeItemAtravesDaPesquisa(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 22 gives module 42 PermitirAprovarOrcamentoAtrasado. The separate
        /// PermitirAprovarOrcamento right reaches module 42 later, in version 41.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao22()
        {
            return new VersaoRestricao(22, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAprovarOrcamentoAtrasado(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 23 gives module 42 PermitirCancelarItemDocumentoFiscal and
        /// PermitirAlterarDataHoraEmissao in one restriction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao23()
        {
            return new VersaoRestricao(23, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirCancelarItemDocumentoFiscal(),
                    new PermitirAlterarDataHoraEmissao(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 24 gives module 106 VisualizarRelatorio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao24()
        {
            return new VersaoRestricao(24, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(106).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarRelatorio(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 25 gives module 113 VisualizarRelatorio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao25()
        {
            return new VersaoRestricao(25, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(113).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarRelatorio(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 26 gives module 66 VisualizarRelatorio.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao26()
        {
            return new VersaoRestricao(26, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(66).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarRelatorio(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 27 gives module 10 PermitirRemoverCreditoServico.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao27()
        {
            return new VersaoRestricao(27, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(10).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirRemoverCreditoServico(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 28 is the first to use the generic rights Visualizar and Atualizar, granting
        /// them to module 141 together with PermitirRenegociarParcelaComDiferencaDeValores.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao28()
        {
            return new VersaoRestricao(28, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(141).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar(),
                    new Atualizar(),
                    new PermitirRenegociarParcelaComDiferencaDeValores(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 29 gives module 60 PermitirZerarNsuNfe.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao29()
        {
            return new VersaoRestricao(29, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(60).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirZerarNsuNfe(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 30 gives module 51 PermitirAlterarPrecoVenda.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao30()
        {
            return new VersaoRestricao(30, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAlterarPrecoVenda(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 31 gives module 143 PermitirAlterarValorHospedagem. Versions 33 and 46 add
        /// further rights to the same module, each through a new restriction.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao31()
        {
            return new VersaoRestricao(31, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(143).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAlterarValorHospedagem(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 32 gives module 11 PermitirVisualizarFichaTecnica.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao32()
        {
            return new VersaoRestricao(32, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(11).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarFichaTecnica(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 33 gives module 143 PermitirRealizarChekOut, and version 46 later adds
        /// PermitirRealizarCheckOutSemDav to the same module.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao33()
        {
            // The List<IDireito> here has a collection initializer without constructor
            // parentheses, which builds the same one-element list as the other entries.
            return new VersaoRestricao(33, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(143).AdicionarDireitos(new List<IDireito>
                {
                    new PermitirRealizarChekOut()
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 34 touches two modules with different rights: module 88 gets ManterDavOs and
        /// PermitirAdicionarItem, and module 51 gets PermitirOptarPorNaoSomarComissao. Version 44
        /// later grants that last right to module 42.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao34()
        {
            // Module 88 gets two rights and module 51 one, showing that restrictions in one
            // version need not carry the same number of rights.
            return new VersaoRestricao(34, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(88).AdicionarDireitos(new List<IDireito>()
                {
                    new ManterDavOs(),
                    new PermitirAdicionarItem(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirOptarPorNaoSomarComissao(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 35 gives module 11 VisualizarPrecoVenda; version 40 grants the same right to
        /// module 88.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao35()
        {
            // The trailing comma after Criar() is allowed in C# array initializers and adds no
            // element, so this array still holds one restriction.
            return new VersaoRestricao(35, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(11).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarPrecoVenda(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 36 gives PermitirVisualizarInformacoesGerenciaisFinanceiras to modules 38, 37
        /// and 36.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao36()
        {
            // Three chains are listed in descending order of module code, each with its own new
            // right object.
            return new VersaoRestricao(36, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(38).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarInformacoesGerenciaisFinanceiras(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(37).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarInformacoesGerenciaisFinanceiras(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(36).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarInformacoesGerenciaisFinanceiras(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 37 gives module 153 Visualizar and PermitirTransferirCashback. Version 50
        /// extends PermitirTransferirCashback to modules 51 and 42.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao37()
        {
            return new VersaoRestricao(37, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(153).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar(),
                    new PermitirTransferirCashback(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 38 gives module 67 PermitirFecharTurno; version 58 adds PermitirConferirTurno to
        /// the same module.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao38()
        {
            return new VersaoRestricao(38, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(67).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirFecharTurno(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 39 gives module 38 PermitirAbaterMultaEJuro.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao39()
        {
            return new VersaoRestricao(39, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(38).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAbaterMultaEJuro(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 40 gives module 88 VisualizarPrecoVenda, matching what version 35 gave module
        /// 11.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao40()
        {
            return new VersaoRestricao(40, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(88).AdicionarDireitos(new List<IDireito>()
                {
                    new VisualizarPrecoVenda(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 41 gives module 42 PermitirAprovarOrcamento.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao41()
        {
            return new VersaoRestricao(41, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAprovarOrcamento(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 42 gives module 10 PermitirAlterarMetaVendedor. Version numbers and module codes
        /// are separate values: version 42 targets module 10, not module 42.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao42()
        {
            return new VersaoRestricao(42, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(10).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAlterarMetaVendedor(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 43 gives module 51 PermitirVendaDinheiro.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao43()
        {
            return new VersaoRestricao(43, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVendaDinheiro(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 44 gives module 42 PermitirOptarPorNaoSomarComissao, the same right version 34
        /// gave module 51.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao44()
        {
            return new VersaoRestricao(44, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirOptarPorNaoSomarComissao(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 45 gives PermitirVenderAbaixoPrecoCusto to modules 42 and 51, one restriction
        /// each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao45()
        {
            return new VersaoRestricao(45, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVenderAbaixoPrecoCusto(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVenderAbaixoPrecoCusto(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 46 gives module 143 PermitirRealizarCheckOutSemDav.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao46()
        {
            return new VersaoRestricao(46, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(143).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirRealizarCheckOutSemDav(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 47 gives module 42 PermitirRemoverTrocarVendedorTecnico.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao47()
        {
            return new VersaoRestricao(47, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirRemoverTrocarVendedorTecnico(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 48 gives module 88 PermitirVisualizarAnexos.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao48()
        {
            return new VersaoRestricao(48, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(88).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarAnexos(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 49 gives module 10 PermitirVisualizarSalarioColaborador.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao49()
        {
            return new VersaoRestricao(49, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(10).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarSalarioColaborador()
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 50 gives PermitirTransferirCashback to modules 51 and 42, one restriction each.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao50()
        {
            // Like version 16, this pairs modules 51 and 42 with one shared right type. Each
            // module gets its own chain and its own list.
            return new VersaoRestricao(50, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirTransferirCashback()
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirTransferirCashback()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 51 gives module 166 only Visualizar. Versions 56, 63 and 68 do the same for
        /// modules 170, 175 and 182.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao51()
        {
            return new VersaoRestricao(51, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(166).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 52 gives module 42 PermitirVisualizarApoioEstrategico.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao52()
        {
            return new VersaoRestricao(52, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarApoioEstrategico()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 53 gives module 42 PermitirVisualizarTodasMovimentacoes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao53()
        {
            return new VersaoRestricao(53, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirVisualizarTodasMovimentacoes()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 54 gives module 50 PermitirDuplicarMesaContaCliente.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao54()
        {
            return new VersaoRestricao(54, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(50).AdicionarDireitos(new List<IDireito>()
                {
                    new  PermitirDuplicarMesaContaCliente()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 55 gives module 51 PermitirAlterarTabelaPreco.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao55()
        {
            return new VersaoRestricao(55, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new  PermitirAlterarTabelaPreco()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 56 gives module 170 Visualizar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao56()
        {
            return new VersaoRestricao(56, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(170).AdicionarDireitos(new List<IDireito>()
                {
                    new  Visualizar()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 57 gives module 42 PermitirEntregarDavDavOs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao57()
        {
            return new VersaoRestricao(57, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new  PermitirEntregarDavDavOs()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 58 gives module 67 PermitirConferirTurno.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao58()
        {
            return new VersaoRestricao(58, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(67).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirConferirTurno()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 59 gives module 42 PermitirAlterarDavOsJaGerouFatura.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao59()
        {
            return new VersaoRestricao(59, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAlterarDavOsJaGerouFatura()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 60 gives module 51 PermitirPausarVenda.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao60()
        {
            return new VersaoRestricao(60, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirPausarVenda()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 61 gives module 51 PermitirRegistrarSangria, the last version to extend module
        /// 51.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao61()
        {
            return new VersaoRestricao(61, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(51).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirRegistrarSangria()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 62 gives module 11 PermitirBloquearEDesbloquearLote.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao62()
        {
            return new VersaoRestricao(62, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(11).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirBloquearEDesbloquearLote()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 63 gives module 175 Visualizar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao63()
        {
            return new VersaoRestricao(63, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(175).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar()
                }).Criar()
            });
        }

        /// <summary>
        /// Version 64 sets up three consecutive module codes at once. Module 177 gets Visualizar;
        /// module 178 gets Visualizar, Atualizar, Adicionar and InteragirPlataforma; module 179
        /// gets Visualizar and GerarDavShopee.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static VersaoRestricao Versao64()
        {
            // Each of the three modules receives its own new Visualizar object, one per list, so
            // no right instance is shared between restrictions.
            return new VersaoRestricao(64, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(177).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar()
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(178).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar(),
                    new Atualizar(),
                    new Adicionar(),
                    new InteragirPlataforma(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(179).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar(),
                    new GerarDavShopee(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 65 gives module 180 Visualizar and Executar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao65()
        {
            return new VersaoRestricao(65, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(180).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar(),
                    new Executar(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 66 gives module 181 Visualizar, Atualizar and Adicionar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao66()
        {
            return new VersaoRestricao(66, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(181).AdicionarDireitos(new List<IDireito>()
                {
                    new Visualizar(),
                    new Atualizar(),
                    new Adicionar(),
                }).Criar()
            });
        }

        /// <summary>
        /// Version 67 gives the pair PermitirAdicionarStatusDavOs and PermitirAlterarStatusDavOs to
        /// modules 42 and 88.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao67()
        {
            // Two chains carry identical right lists, built separately, so modules 42 and 88 each
            // hold their own two objects.
            return new VersaoRestricao(67, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(42).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAdicionarStatusDavOs(),
                    new PermitirAlterarStatusDavOs(),
                }).Criar(),
                FluentFactory<RestricaoFactory>.Init().SetarModulo(88).AdicionarDireitos(new List<IDireito>()
                {
                    new PermitirAdicionarStatusDavOs(),
                    new PermitirAlterarStatusDavOs(),
                }).Criar(),
            });
        }

        /// <summary>
        /// Version 68 gives module 182 Visualizar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao68()
        {
            return new VersaoRestricao(68, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(182)
                    .AdicionarDireitos(new List<IDireito>()
                    {
                        new Visualizar(),
                    }).Criar(),
            });
        }

        /// <summary>
        /// Version 69 gives module 10 PermitirVisualizarEOuImprimirValoresPessoa.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao69()
        {
            return new VersaoRestricao(69, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(10)
                    .AdicionarDireitos(new List<IDireito>()
                    {
                        new PermitirVisualizarEOuImprimirValoresPessoa(),
                    }).Criar(),
            });
        }

        /// <summary>
        /// Version 70 is the last entry in Itens. A version 71 would be written after this method
        /// and its call appended after Versao70() in the array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static  VersaoRestricao Versao70()
        {
            // Module 183 gets four rights in one restriction: Visualizar, ManterCotacao,
            // ApurarCotacao and GerarPedidoCompraDaCotacao.
            return new VersaoRestricao(70, new IRestricao[]
            {
                FluentFactory<RestricaoFactory>.Init().SetarModulo(183)
                    .AdicionarDireitos(new List<IDireito>()
                    {
                        new Visualizar(),
                        new ManterCotacao(),
                        new ApurarCotacao(),
                        new GerarPedidoCompraDaCotacao(),
                    }).Criar(),
            });
        }
    }
}
