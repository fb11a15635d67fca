/*
 * Builds Block A of an EFD-Contribuições file from the fiscal movements given to Init. CriarBlocoA
 * first opens record A001. It then writes one A010 per company found in the movements, and under
 * each A010 one A100 per selected service document. Each A100 gets its A110 observation and one
 * A170 per item. Record A990 closes the block. The movements sit in a static field shared by every
 * instance, so Init must run before CriarBlocoA. Participants and accounting codes met along the
 * way are handed to ArquivoEfdContribuicaoBloco0 for Block 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto.Query.Main.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoA;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.Types;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Cte;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public class ArquivoEfdContribuicaoBlocoA
    {
        /// <summary>
        /// Static, so a later Init replaces the list for every instance. After LimparMovimentacoes
        /// sets it to null, Init must run again before CriarBlocoA, because CriarRegistroA010
        /// enumerates it.
        /// </summary>
        private static IEnumerable<Movimentacao> _movimentacoes;
        /// <summary>
        /// Fallback lookup that CriarRegistroA170 uses when an item's product carries no accounting
        /// code. The parameterless constructor leaves it null.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> _produtoServicoEmpresas;

        /// <summary>
        /// Private, so Init is the only way to populate both fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ArquivoEfdContribuicaoBlocoA(IEnumerable<Movimentacao> movimentacoes,
            IEnumerable<ProdutoServicoEmpresa> produtoServicoEmpresas)
        {
            _movimentacoes = movimentacoes;
            _produtoServicoEmpresas = produtoServicoEmpresas;
        }

        /// <summary>
        /// Leaves the instance list null and does not touch the shared static list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArquivoEfdContribuicaoBlocoA()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void LimparMovimentacoes()
        {
            _movimentacoes = null;
        }

        /// <summary>
        /// Assigns the shared static list as a side effect, so instances created earlier also see
        /// these movements.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ArquivoEfdContribuicaoBlocoA Init(IEnumerable<Movimentacao> movimentacoes,
            List<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            return new ArquivoEfdContribuicaoBlocoA(movimentacoes,produtosServicosEmpresa);
        }

        /// <summary>
        /// A001 and all its nested A010/A100/A170 records are built before the A990 closing record.
        /// Returns this so calls can be chained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ArquivoEfdContribuicaoBlocoA CriarBlocoA(ParametrosArquivoEfdContribuicao parametros,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            CriarRegistroA001(parametros, efdContribuicao);
            CriarRegistroA990(efdContribuicao);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroA001(ParametrosArquivoEfdContribuicao a,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // A001 must exist first, because CriarRegistroA010 creates its records through
            // RegistroA001.
            efdContribuicao.Arquivo.Versao.BlocoA.CriarRegistroA001();
            CriarRegistroA010(a, efdContribuicao);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroA010(ParametrosArquivoEfdContribuicao a,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            // Groups on both company reference and CPF/CNPJ. The same reference with two different
            // CpfCnpj values therefore yields two A010 records. An empty movement list yields
            // none.
            foreach (var x in _movimentacoes.GroupBy(x => new {x.Empresa.PessoaReferencia, x.Empresa.CpfCnpj}))
            {
                var registroA010 = efdContribuicao.Arquivo.Versao.BlocoA.RegistroA001.CriarRegistroA010();
                registroA010.CNPJ = x.Key.CpfCnpj;
                // Child A100 records are filled before this A010 is attached to A001.
                CriarRegistroA100(a, efdContribuicao, x.Key.PessoaReferencia, registroA010);
                efdContribuicao.Arquivo.Versao.BlocoA.RegistroA001.AdicionarRegistroA010(registroA010);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroA100(ParametrosArquivoEfdContribuicao a,
            ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao, ObjectId idEmitente, IRegistroA010 registroA010)
        {
            IEnumerable<Movimentacao> movimentacoes = new List<Movimentacao>();

            // With the retention indicator, only service notes are reported and purchases are left
            // out.
            if (a.IndicadorDeIncidenciaTributaria == IndicadorDeIncidenciaTributaria.NotaFiscalServicosRetencao)
            {
                movimentacoes = _movimentacoes.OfType<NotaFiscalServico>().ToListEmptyWhenNull();
            }
            else
            {
                // Otherwise service notes are joined with qualifying purchases. A purchase
                // qualifies when every item's fiscal operation generates PIS/COFINS credit, it
                // belongs to idEmitente, and its model is one of the two service models. A
                // purchase with no items passes the All check. Service notes are not filtered by
                // idEmitente. Union drops duplicates by default equality.
                movimentacoes =
                _movimentacoes.OfType<NotaFiscalServico>().Union<Movimentacao>(
                _movimentacoes.OfType<NotaFiscalCompra>().Where(notaFiscalCompra =>
                    notaFiscalCompra.Itens.All(itemCompra => itemCompra.To<IItemDocumentoAuxiliar>().OperacaoFiscal.GeraCreditoPisCofins) &&
                    notaFiscalCompra.EmpresaReferencia == idEmitente &&
                    (notaFiscalCompra.Modelo.Is<NotaFiscalPrestacaoServico>() || notaFiscalCompra.Modelo.Is<NotaFiscalServicos>()))).ToListEmptyWhenNull();
            }

            foreach (var item in movimentacoes)
            {
                // Registers the participant in Block 0 for every selected document, cancelled ones
                // included.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0140(item, efdContribuicao, a);
                var registroA100 = registroA010.CriarRegistroA100();
                // Purchases are entries issued by third parties. Everything else is an outgoing
                // document issued by the taxpayer.
                registroA100.IND_OPER =
                    item.Is<NotaFiscalCompra>() ? IndicadorOperacaoDeServico.Entrada : IndicadorOperacaoDeServico.Saida;
                registroA100.IND_EMIT = item.Is<NotaFiscalCompra>() ? EmitenteDoDocumentoFiscal.Terceiros : EmitenteDoDocumentoFiscal.Contribuinte;
                registroA100.COD_PART = item.Pessoa.PessoaReferencia.ToStringOrEmpty();
                registroA100.NUM_DOC = item.Numero.ToStringOrEmpty();
                item.ToDo<DocumentoFiscal>(documentoFiscal => registroA100.SER = documentoFiscal.Serie);
                item.ToDo<NotaFiscalCompra>(documentoFiscal => registroA100.SUB = documentoFiscal.SubSerie);

                // Cancelled documents keep only number, series and status, with a blank
                // participant. They get no values, A110 or A170 children.
                if (item.Situacao.Is<Cancelado>())
                {
                    registroA100.COD_PART = string.Empty;
                    registroA100.COD_SIT = SituacaoDoDocumentoFiscal.Cancelado;
                    registroA010.AdicionarRegistroA100(registroA100);
                    continue;
                }

                registroA100.COD_SIT = SituacaoDoDocumentoFiscal.Normal;
                item.ToDo<NotaFiscalServico>(x => registroA100.CHV_NFSE = x.ChaveAcesso);
                item.ToDo<NotaFiscalCompra>(x => registroA100.CHV_NFSE = x.ChaveAcesso);
                registroA100.DT_DOC = item.DataHoraEmissao.Date;
                // The service date comes from the entry/exit date for purchases and from the
                // execution date for service notes.
                item.ToDo<NotaFiscalCompra>(x => registroA100.DT_EXE_SERV =  x.DataHoraEntradaSaida);
                item.ToDo<NotaFiscalServico>(x => registroA100.DT_EXE_SERV =  x.DataHoraExecucao);
                item.ToDo<DocumentoFiscal>(x => registroA100.IND_PGTO = x.PagamentoRecebimento.IndicadorFormaPagamento.FormaPagamentoEscrituracaoFiscal);

                item.ToDo<DocumentoFiscal>(x =>
                {
                    decimal cofins, pis;

                    // Retention applies when every ItemNotaFiscalServico has the deduct-from-net
                    // flag on its PIS tax. The COFINS line tests the same PIS flag. A document
                    // without such items counts as all flagged.
                    pis = x.Itens.OfType<ItemNotaFiscalServico>().All(y => y.PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido == true) ? x.TotalPis : 0M;
                    cofins = x.Itens.OfType<ItemNotaFiscalServico>().All(y => y.PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido == true) ? x.TotalCofins : 0M;
                    registroA100.VL_DOC = x.Total;
                    registroA100.VL_DESC = x.TotalDescontos;

                    // Retained totals move to the _RET fields and the own value and base drop to
                    // zero. For example, TotalPis 6.50 with retention gives VL_PIS 0, VL_PIS_RET
                    // 6.50 and VL_BC_PIS 0. Without retention, VL_PIS is 6.50 and VL_PIS_RET is 0.
                    registroA100.VL_PIS = pis > 0M ? 0M : x.TotalPis;
                    registroA100.VL_PIS_RET = pis;
                    registroA100.VL_COFINS = cofins > 0M ? 0M : x.TotalCofins;
                    registroA100.VL_COFINS_RET = cofins;
                    registroA100.VL_ISS = x.TotalIss;

                    registroA100.VL_BC_PIS = pis > 0M ? 0M : x.TotalBaseCalculoPis;
                    registroA100.VL_BC_COFINS = cofins > 0M ? 0M : x.TotalBaseCalculoCofins;
                });
                // The observation record is created before the item records.
                CriarRegistroA110(item, registroA100);
                foreach (var itemMovimentacao in item.Itens)
                {
                    CriarRegistroA170(itemMovimentacao, registroA100, item.Is<NotaFiscalCompra>());
                }

                // Attached only after its A110 and A170 children are in place.
                registroA010.AdicionarRegistroA100(registroA100);
            }
        }

        /// <summary>
        /// Fills one A170 per movement item. isEntrada is true for purchases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroA170(IItem item, IRegistroA100 registroA100, bool isEntrada)
        {
            var registroA170 = (IRegistroA170)registroA100.CriarRegistroA170();
            registroA170.NUM_ITEM = item.Numero;
            registroA170.COD_ITEM = item.ProdutoServico.CodigoInterno.ToStringOrEmpty();
            registroA170.DESCR_COMPL = item.ProdutoServico.Descricao;
            registroA170.VL_ITEM = item.TotalBruto;
            registroA170.VL_DESC = item.TotalDesconto;

            // Credit nature and origin are set only for entries. Outgoing items leave them unset.
            if (isEntrada)
            {
                registroA170.NAT_BC_CRED = CodigoBaseCalculoCredito.OutrasOperacoesComDireitoACredito;
                registroA170.IND_ORIG_CRED = OrigemDoCredito.MercadoInterno;
            }

            item.ToDo<IItemDocumentoFiscal>(x =>
            {
                void Pis(IPISCOFINSTributado y)
                {
                    registroA170.ALIQ_PIS = y.Percentual;
                    registroA170.VL_PIS = y.Valor;
                    registroA170.VL_BC_PIS = y.ValorBaseCalculo;
                }

                void Cofins(IPISCOFINSTributado y)
                {
                    registroA170.VL_BC_COFINS = y.ValorBaseCalculo;
                    registroA170.ALIQ_COFINS = y.Percentual;
                    registroA170.VL_COFINS = y.Valor;
                }

                // The second argument is true for outgoing documents, so the CST is chosen by
                // operation direction.
                registroA170.CST_PIS = TributacaoArquivoFiscal.CodigoCstPisCofins(x.PIS, !isEntrada);
                // Rate, value and base are copied only when the PIS tax is of the tributado kind.
                // Otherwise only the CST is written.
                x.PIS.ToDo<IPISCOFINSTributado>(Pis);

                registroA170.CST_COFINS = TributacaoArquivoFiscal.CodigoCstPisCofins(x.COFINS, !isEntrada);
                x.COFINS.ToDo<IPISCOFINSTributado>(Cofins);

                // Outgoing items use the product's sales accounting code. All others use the entry
                // code.
                var codigoContabil = item is IItemDocumentoAuxiliarSaida
                    ? item.ProdutoServico.CodigoContabil
                    : item.ProdutoServico.CodigoContabilEntrada;

                // Falls back to the company product list by reference id. Only a ProdutoEmpresa
                // exposes a Produto, and a missing code becomes an empty string. If no matching
                // entry exists, the original value is kept.
                if (codigoContabil.IsNullOrEmpty())
                {
                    var produtoServicoEmpresa = _produtoServicoEmpresas
                        .FirstOrDefault(p => p.Id.Equals(item.ProdutoServicoEmpresaReferencia));

                    if (produtoServicoEmpresa.IsNotNull())
                    {
                        var produto = produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto;
                        codigoContabil = (item is IItemDocumentoAuxiliarSaida
                            ? produto?.CodigoContabil
                            : produto?.CodigoContabilEntrada) ?? string.Empty;
                    }
                }

                registroA170.COD_CTA = codigoContabil;
                // The code is passed to Block 0 even when it is empty.
                ArquivoEfdContribuicaoBloco0.CriarRegistro0500(codigoContabil);
            });

            registroA100.AdicionarRegistroA170(registroA170);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CriarRegistroA110(Movimentacao documentoFiscal, IRegistroA100 registroA100)
        {
            // Only electronic documents with a non-empty fiscal-interest observation produce an
            // A110.
            var documentoFiscalEletronico = documentoFiscal as DocumentoFiscalEletronico;

            if (documentoFiscalEletronico.IsNull() || string.IsNullOrEmpty(documentoFiscalEletronico.ObservacaoInteresseFisco))
                return;

            var registroA110 = (IRegistroA110) registroA100.CriarRegistroA110();
            // The information code is the document's Id text, so each document has its own code.
            registroA110.COD_INF = documentoFiscal.Id.ToString();
            registroA110.TXT_COMPL = documentoFiscalEletronico.ObservacaoInteresseFisco;

            // Text is compared after upper-casing and trimming, so "Obs x " and "OBS X" count as
            // the same. The new record is dropped when an existing A110 already has that text.
            if (registroA100.RegistroA110.All(x => x.TXT_COMPL.ToUpper().Trim() != registroA110.TXT_COMPL.ToUpper().Trim()))
                registroA100.AdicionarRegistroA110(registroA110);
        }

        /// <summary>
        /// Closing record. It must run after every other Block A record has been added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CriarRegistroA990(ArquivoFactory<EfdContribuicaoFactory<EfdContribuicaoArquivoDefault>> efdContribuicao)
        {
            efdContribuicao.Arquivo.Versao.BlocoA.CriarRegistroA990();
        }
    }
}
