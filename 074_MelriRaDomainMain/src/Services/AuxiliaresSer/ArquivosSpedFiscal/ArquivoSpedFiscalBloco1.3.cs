/*
 * Builds parts of SPED Fiscal block 1: per-administrator card sales totals and the 1900, 1910,
 * 1920, 1921 and 1923 sub-assessment chain. AdicionarRegistro1923 is static, so the two lists it
 * fills are static and shared by every instance. It sorts each 1923 record into one of these lists
 * by whether the note is an outgoing movement. EscriturarRegistro1900 later turns each list into
 * one 1921 record and hangs the chain under Registro1001. It then empties both lists, so every
 * 1923 record must be added before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.ExtensionMethods;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    public partial class ArquivoSpedFiscalBloco1
    {

        public ArquivoSpedFiscalBloco1()
        {
        }

        /// <summary>
        /// Groups payment movements by the administrator's PessoaReferencia, adding each movement's
        /// TotalServicos to ValorIss and TotalProdutos to ValorIcms. Each distinct administrator in
        /// a movement is counted once. For example, services 10 and products 50, with transactions
        /// naming A twice and B once, add 10 and 50 to A and to B once each. An administrator's
        /// Referencia is the Id of the first movement in which it appears.
        /// </summary>
        private static List<DadosVendasCartao> ObterDadosCartaoPorAdministradora(List<IMovimentacaoPagamento> movimentacoes, Func<IMovimentacaoPagamento, IEnumerable<PessoaHistorico>> obterPessoasDasTransacoes)
        {
            var porAdministradora = new Dictionary<ObjectId, DadosVendasCartao>();
            var administradoras = new List<ObjectId>();
            var administradorasTemporarias = new List<ObjectId>();
            foreach (var movimentacao in movimentacoes)
            {
                // The list is reset for each movement, so duplicates are filtered within a
                // movement, not across movements.
                administradorasTemporarias.Clear();
                foreach (var pessoa in obterPessoasDasTransacoes(movimentacao))
                {
                    // Null persons are skipped and never create an entry.
                    if (pessoa.IsNull()) continue;
                    if (!porAdministradora.ContainsKey(pessoa.PessoaReferencia))
                    {
                        porAdministradora.Add(pessoa.PessoaReferencia, DadosVendasCartao.Criar().ComPessoa(pessoa).ComAdministradoraReferencia(pessoa.PessoaReferencia).ComReferencia(movimentacao.To<EntityBase>().Id).ComValorOutros(0));
                        administradoras.Add(pessoa.PessoaReferencia);
                    }
                    if (!administradorasTemporarias.Contains(pessoa.PessoaReferencia))
                    {
                        administradorasTemporarias.Add(pessoa.PessoaReferencia);
                    }
                }
                if (administradorasTemporarias.Any())
                {
                    var totalServicos = movimentacao.TotalServicos;
                    var totalProdutos = movimentacao.TotalProdutos;
                    foreach (var idPessoa in administradorasTemporarias)
                    {
                        var dadosVendas = porAdministradora[idPessoa];
                        // The object returned by the With-style calls is written back into the
                        // dictionary, so the running totals carry into the next movement.
                        porAdministradora[idPessoa] = dadosVendas.ComValorIss(dadosVendas.ValorIss + totalServicos).ComValorIcms(dadosVendas.ValorIcms + totalProdutos);
                    }
                }
            }
            // The side list keeps first-appearance order, so the result does not depend on
            // dictionary enumeration order.
            return administradoras.Select(x => porAdministradora[x]).ToList();
        }

        private void EscriturarRegistro1900(IArquivoFactory<ISpedFiscalFactory<ISpedFiscalArquivoDefault>> spedFiscal, ParametrosArquivoSpedFiscal docto)
        {
            // Returning here also skips Limpar1923, so any collected 1923 records stay in the
            // shared lists.
            if (!docto.EscriturarRegistro1900) return;
            var registro1900 = spedFiscal.Arquivo.Versao.Bloco1.Registro1001.CriarRegistro1900();
            registro1900.IND_APUR_ICMS = docto.IndicadorOutraOperacaoIcmsRegistro1900;
            registro1900.DESCR_COMPL_OUT_APUR = docto.DescricaoComplementarOutraOperacaoIcmsRegistro1900;
            var registro1910 = registro1900.CriarRegistro1910();
            registro1910.DT_INI = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.DT_INI;
            registro1910.DT_FIN = spedFiscal.Arquivo.Versao.Bloco0.Registro0000.DT_FIN;
            var registro1920 = registro1910.CriarRegistro1920();
            // The non-outgoing list becomes the 1921 given the credit adjustment code, and the
            // outgoing list becomes the one given the debit code.
            var registro1921s = EscriturarRegistro1921(gELEnyp2aZ, registro1920);
            var registro1921e = EscriturarRegistro1921(IjiEQFYwwD, registro1920);
            registro1921s.COD_AJ_APUR = docto.CodigoAjustaSubApuracaoCreditoRegistro1921;
            registro1921e.COD_AJ_APUR = docto.CodigoAjustaSubApuracaoDebitoRegistro1921;
            // Each 1920 total equals the single 1921 value of its side, because exactly one 1921
            // is built per side.
            registro1920.VL_TOT_AJ_CREDITOS_OA = registro1921s.VL_AJ_APUR;
            registro1920.VL_TOT_AJ_DEBITOS_OA = registro1921e.VL_AJ_APUR;
            registro1920.AdicionarRegistro1921(registro1921s);
            registro1920.AdicionarRegistro1921(registro1921e);
            registro1910.AdicionarRegistro1920(registro1920);
            registro1900.AdicionarRegistro1910(registro1910);
            spedFiscal.Arquivo.Versao.Bloco1.Registro1001.AdicionarRegistro1900(registro1900);
            // Clearing happens only after both 1921 records have taken their 1923 entries, so the
            // next file starts with empty lists.
            Limpar1923();
        }

        private IRegistro1921 EscriturarRegistro1921(IEnumerable<IRegistro1923> registros1923, IRegistro1920 registro1920)
        {
            var registro1921 = registro1920.CriarRegistro1921();
            // An empty list yields 0, so a 1921 with no 1923 children is still written with value
            // zero.
            registro1921.VL_AJ_APUR = registros1923.Sum(o => o.VL_AJ_ITEM);
            foreach (var registro in registros1923)
            {
                registro1921.AdicionarRegistro1923(registro);
            }
            return registro1921;
        }

        public static void AdicionarRegistro1923(IRegistroC170 registroC170, IPercentualCobradoAnteriormentePorSubstituicaoTributaria percentualCobradoAnteriormentePorSt, IRegistroC100 registroC100, NotaFiscal notaFiscal)
        {
            // For a consumer electronic note the participant code is left empty. SUB falls back to
            // empty when the NotaFiscalCompra conversion or its SubSerie gives null. VL_AJ_ITEM
            // takes the ST ICMS retained on the item.
            var registro = new Registro1923Default
            {
                COD_PART = notaFiscal is NotaFiscalConsumidorEletronica ? string.Empty : registroC100.COD_PART, 
                COD_MOD = registroC100.COD_MOD, 
                SER = registroC100.SER, 
                SUB = notaFiscal.To<NotaFiscalCompra>()?.SubSerie ?? string.Empty, 
                NUM_DOC = registroC100.NUM_DOC, 
                DT_DOC = registroC100.DT_DOC, 
                COD_ITEM = registroC170.COD_ITEM, 
                VL_AJ_ITEM = percentualCobradoAnteriormentePorSt.ValorIcmsStRetido, 
                CHV_DOCe = registroC100.CHV_NFE
            };
            // Outgoing notes go to the list used for the debit 1921, and all other notes go to the
            // list used for the credit 1921.
            if (notaFiscal is IMovimentacaoSaida)
            {
                IjiEQFYwwD.Add(registro);
            }
            else
            {
                gELEnyp2aZ.Add(registro);
            }
        }

        private void Limpar1923()
        {
            IjiEQFYwwD.Clear();
            gELEnyp2aZ.Clear();
        }

        public partial class LacreComparer : IEqualityComparer<LacreBomba>
        {
            public virtual bool Equals(LacreBomba x, LacreBomba y)
            {
                return nKIvuPh4lX3h988QLmFe(NZol7yh4JgsFiVZx2q4S(x), NZol7yh4JgsFiVZx2q4S(y));
            }
        }
    }
}
