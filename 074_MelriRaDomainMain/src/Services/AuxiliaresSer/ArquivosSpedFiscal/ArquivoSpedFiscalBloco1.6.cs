/*
 * Builds the record lists for block 1 of the fiscal SPED file from data held in the partial
 * class's fields. GerarRegistro1400 turns entry items into distinct item and municipality pairs.
 * GerarRegistro1600 collects card and digital wallet receipts into DadosVendasCartao entries, one
 * per administrator in each of four passes. The two Obter helpers look up a product by its
 * reference and keep one transaction record per person. The fields itensBase, empresa,
 * condominioRecorrente, flowTransacao, saidasAgg and outrasCondominos must already be loaded
 * before these methods run.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MelriRa.Domain.Core;
    using Aggregates.CadastrosAgg.ProdutosServicos;
    using Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Itens;
    using Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
    using Aggregates.MovimentacoesAgg.Saidas;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.SpedFiscal;
    using Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
    using Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
    using MoreLinq;
    using Infrastructure.Crosscutting.File;
    using Infrastructure.Crosscutting.SpedFiscal.Interfaces;

    public partial class ArquivoSpedFiscalBloco1
    {
        /// <summary>
        /// Returns the first company product whose reference equals the item's product reference.
        /// If no product matches, the result is null, so callers must handle a missing product.
        /// </summary>
        private ProdutoEmpresa ObterProdutoEmpresa(IEnumerable<ProdutoEmpresa> produtosEmpresa, IItem item)
        {
            return produtosEmpresa.FirstOrDefault(x => x.ProdutoServicoReferencia.Equals(item.ProdutoServico.ProdutoServicoReferencia));
        }

        /// <summary>
        /// Produces one 1400 record for each distinct pair of item code and municipality code found
        /// among the entry items in itensBase.
        /// </summary>
        private List<IRegistro1400> GerarRegistro1400()
        {
            var registros = new List<IRegistro1400>();
            // Only items whose movement method marks an entry are used, so exit items never
            // produce a 1400 record.
            var equivalenciaUnidades = this.itensBase.Values.Where(x => x.TipoMovimentacaoMetodo.IndicaEntrada);

            equivalenciaUnidades.ForEach(s =>
            {
                // First() throws if the movement's person history has no entry for the movement's
                // person. The person is then resolved through the company's person links.
                var pessoa = empresa.EmpresasPessoas.PegarPessoa(s.Movimentacao.PessoasHistorico.Where(x => x.PessoaReferencia == s.Movimentacao.Pessoa.Id).First());
                // The municipality code used below comes from the person's main address, which is
                // chosen with condominioRecorrente.
                var enderecoPrincipalSer = pessoa.Enderecos.GetEnderecoPrincipalSer(condominioRecorrente);

                var registro1400 = new Registro1400();
                registro1400.COD_ITEM_IPM = s.Produto.Codigo.Milhares;
                registro1400.MUN = enderecoPrincipalSer.CodigoMunicipio.Valor;

                // Duplicates are skipped by comparing against the records already added. For
                // example, two entries of the same product from people in the same municipality
                // yield one record, while a third from another municipality adds a second record.
                if (!registros.Exists(x => x.COD_ITEM_IPM.Equals(registro1400.COD_ITEM_IPM) && x.MUN.Equals(registro1400.MUN)))
                {
                    registros.Add(registro1400);
                }
            });

            return registros;
        }

        /// <summary>
        /// Keeps one transaction entry per PessoaReferencia. For example, entries for persons A, A
        /// and B become two entries, the first A and then B, in order of first appearance. The
        /// predicate inside First always matches the group key, so it picks the first entry of each
        /// group.
        /// </summary>
        private List<IInformacaoTransacao> ObterInformacoesTransacaoPorPessoa(IEnumerable<IInformacaoTransacao> informacoesTransacao)
        {
            return informacoesTransacao.GroupBy(x => new { x.Pessoa.PessoaReferencia }).Select(s => s.First(x => x.Pessoa.PessoaReferencia.Equals(s.Key.PessoaReferencia))).ToList();
        }

        /// <summary>
        /// Builds the card sales data in four passes: card receipts, digital wallet receipts,
        /// manual card receipts and manual digital wallet receipts. Each pass groups by
        /// administrator id and appends its entries in that order, so one administrator can appear
        /// once per pass.
        /// </summary>
        private List<DadosVendasCartao> GerarRegistro1600(HashSet<ObjectId> idsParcelasMovimentacoes)
        {
            var dadosVendasCartoes = new List<DadosVendasCartao>();

            // Distinct keeps a movement that has several items from being counted more than once.
            var movimentacaoBaseManual = flowTransacao.Itens.Select(x => x.Movimentacao).Distinct().ToList();
            var pagamentosRecebimentosParcelas = movimentacaoBaseManual.Where(x => x.PagamentoRecebimento != null).Select(x => x.PagamentoRecebimento.Parcelas).ToList();
            // Keeps the card-species installments and their card-typed receipts whose installment
            // person is the fixed Constantes.PESSOA_FISICA_ID.
            var recebimentosCartao = pagamentosRecebimentosParcelas.SelectMany(x => x).Where(x => x.EspecieRecebimentoCodigo == EspeciePagamentoCartao.EspecieCodigoChoices.Cartao).SelectMany(x => x.Recebimentos).OfType<ParcelaRecebimentoCartao>().Where(x => x.Parcela.Pessoa.Id == Constantes.PESSOA_FISICA_ID).ToList();

            var outrasMovimentacaoPagamentos = new List<IMovimentacaoEfetivacao>();

            // Exits of the fixed person and the converted outrasCondominos movements make up the
            // pool that the ISS and ICMS sums below draw from.
            outrasMovimentacaoPagamentos.AddRange(saidasAgg.Where(x => x.Pessoa.Id == Constantes.PESSOA_FISICA_ID));
            outrasMovimentacaoPagamentos.AddRange(outrasCondominos.ConverterParaMovimentacaoMonitor());

            var recebimentosCartaoGroup = recebimentosCartao.GroupBy(x => new { x.Administradora.Id }).ToList();

            dadosVendasCartoes.AddRange(recebimentosCartaoGroup.Select(s =>
            {
                var dadosVendasCartao = DadosVendasCartao.Criar();
                dadosVendasCartao = dadosVendasCartao.ComPessoa(s.FirstOrDefault(x => x.Pessoa.Id.Equals(s.Key.Id))?.Pessoa.ObterPessoaHistorico());
                dadosVendasCartao = dadosVendasCartao.ComAdministradoraReferencia(s.Key.Id);
                // ISS is the sum of ValorIss over the service exit items of the pooled movements
                // whose installments match the group key. ICMS on the next line sums ValorIcms
                // over the product items in the same way.
                dadosVendasCartao = dadosVendasCartao.ComValorIss(outrasMovimentacaoPagamentos.Where(x => x.PagamentoRecebimento.Parcelas.Any(y => y.PessoaReferencia.Equals(s.Key.Id))).SelectMany(x => x.Itens.ConverterParaItemBase().OfType<IItemDocumentoFiscalServicoSaida>()).Sum(x => x.ValorIss));
                dadosVendasCartao = dadosVendasCartao.ComValorIcms(outrasMovimentacaoPagamentos.Where(x => x.PagamentoRecebimento.Parcelas.Any(y => y.PessoaReferencia.Equals(s.Key.Id))).SelectMany(x => x.Itens.ConverterParaItemBase().OfType<IItemDocumentoFiscalProduto>()).Sum(x => x.ValorIcms));
                // The first two passes never carry an "other" value. Their amounts come only from
                // the ISS and ICMS sums.
                return dadosVendasCartao.ComValorOutros(decimal.Zero);
            }));

            // Same as the card pass, but for digital wallet installments and
            // ParcelaRecebimentoCarteiraDigital receipts.
            var recebimentosCarteiraDigital = pagamentosRecebimentosParcelas.SelectMany(x => x).Where(x => x.EspecieRecebimentoCodigo == EspeciePagamentoCartao.EspecieCodigoChoices.CarteiraDigital).SelectMany(x => x.Recebimentos).OfType<ParcelaRecebimentoCarteiraDigital>().Where(x => x.Parcela.Pessoa.Id == Constantes.PESSOA_FISICA_ID).ToList();

            var recebimentosCarteiraDigitalGroup = recebimentosCarteiraDigital.GroupBy(x => new { x.Administradora.Id }).ToList();

            dadosVendasCartoes.AddRange(recebimentosCarteiraDigitalGroup.Select(s =>
            {
                var dadosVendasCartao = DadosVendasCartao.Criar();
                dadosVendasCartao = dadosVendasCartao.ComPessoa(s.FirstOrDefault(x => x.Pessoa.Id == Constantes.PESSOA_FISICA_ID)?.Pessoa.ObterPessoaHistorico());
                dadosVendasCartao = dadosVendasCartao.ComAdministradoraReferencia(s.Key.Id);
                dadosVendasCartao = dadosVendasCartao.ComValorIss(outrasMovimentacaoPagamentos.Where(x => x.PagamentoRecebimento.Parcelas.Any(y => y.PessoaReferencia.Equals(s.Key.Id))).SelectMany(x => x.Itens.ConverterParaItemBase().OfType<IItemDocumentoFiscalServicoSaida>()).Sum(x => x.ValorIss));
                dadosVendasCartao = dadosVendasCartao.ComValorIcms(outrasMovimentacaoPagamentos.Where(x => x.PagamentoRecebimento.Parcelas.Any(y => y.PessoaReferencia.Equals(s.Key.Id))).SelectMany(x => x.Itens.ConverterParaItemBase().OfType<IItemDocumentoFiscalProduto>()).Sum(x => x.ValorIcms));
                return dadosVendasCartao.ComValorOutros(decimal.Zero);
            }));

            // The manual passes filter on the installment's own PessoaReferencia. They keep every
            // receipt type, not just the card-typed ones.
            var recebimentosCartaoManuais = pagamentosRecebimentosParcelas.SelectMany(x => x).Where(x => x.EspecieRecebimentoCodigo == EspeciePagamentoCartao.EspecieCodigoChoices.Cartao && x.PessoaReferencia == Constantes.PESSOA_FISICA_ID).SelectMany(x => x.Recebimentos).ToList();

            // Receipts whose installment PessoaReferencia is in the supplied id set are dropped
            // before grouping.
            recebimentosCartaoManuais = recebimentosCartaoManuais.Where(x => !idsParcelasMovimentacoes.Contains(x.Parcela.PessoaReferencia)).ToList();

            // Here grouping runs over receipt histories. Each history's payment species is
            // converted to EspeciePagamentoCartao to read its administrator.
            var recebimentosCartaoManuaisGroup = recebimentosCartaoManuais.SelectMany(x => x.Historicos).GroupBy(x => new { HelperObject.To<EspeciePagamentoCartao>(x.EspeciePagamento).Administradora.Id }).ToList();

            dadosVendasCartoes.AddRange(recebimentosCartaoManuaisGroup.Select(s =>
            {
                var dadosVendasCartao = DadosVendasCartao.Criar();

                var historico = s.FirstOrDefault(x => HelperObject.To<EspeciePagamentoCartao>(x.EspeciePagamento).Administradora.Id.Equals(s.Key.Id));
                // When no history is found, the person is set to null instead of being
                // dereferenced.
                dadosVendasCartao = dadosVendasCartao.ComPessoa(historico == null ? null : HelperObject.To<EspeciePagamentoCartao>(historico.EspeciePagamento).Pessoa.ObterPessoaHistorico());
                dadosVendasCartao = dadosVendasCartao.ComAdministradoraReferencia(s.Key.Id);
                dadosVendasCartao = dadosVendasCartao.ComValorIss(decimal.Zero);
                dadosVendasCartao = dadosVendasCartao.ComValorIcms(decimal.Zero);
                // Manual entries report ISS and ICMS as zero and put the history amounts in
                // "other". For example, histories of 100 and 50 for one administrator give a
                // ValorOutros of 150.
                return dadosVendasCartao.ComValorOutros(recebimentosCartaoManuais.SelectMany(x => x.Historicos).Where(x => HelperObject.To<EspeciePagamentoCartao>(x.EspeciePagamento).Administradora.Id.Equals(s.Key.Id)).Sum(x => x.Valor));
            }));

            // Mirrors the manual card pass for digital wallet installments, using
            // EspeciePagamentoCarteiraDigital to read the administrator.
            var recebimentosCarteiraDigitalManuais = pagamentosRecebimentosParcelas.SelectMany(x => x).Where(x => x.EspecieRecebimentoCodigo == EspeciePagamentoCartao.EspecieCodigoChoices.CarteiraDigital && x.PessoaReferencia == Constantes.PESSOA_FISICA_ID).SelectMany(x => x.Recebimentos).ToList();

            recebimentosCarteiraDigitalManuais = recebimentosCarteiraDigitalManuais.Where(x => !idsParcelasMovimentacoes.Contains(x.Parcela.PessoaReferencia)).ToList();

            var recebimentosCartaoCarteiraDigitalManuaisGroup = recebimentosCarteiraDigitalManuais.SelectMany(x => x.Historicos).GroupBy(x => new { HelperObject.To<EspeciePagamentoCarteiraDigital>(x.EspeciePagamento).Administradora.Id }).ToList();

            dadosVendasCartoes.AddRange(recebimentosCartaoCarteiraDigitalManuaisGroup.Select(s =>
            {
                var dadosVendasCartao = DadosVendasCartao.Criar();

                var historico = s.FirstOrDefault(x => HelperObject.To<EspeciePagamentoCarteiraDigital>(x.EspeciePagamento).Administradora.Id.Equals(s.Key.Id));
                dadosVendasCartao = dadosVendasCartao.ComPessoa(historico == null ? null : HelperObject.To<EspeciePagamentoCarteiraDigital>(historico.EspeciePagamento).Pessoa.ObterPessoaHistorico());
                dadosVendasCartao = dadosVendasCartao.ComAdministradoraReferencia(s.Key.Id);
                dadosVendasCartao = dadosVendasCartao.ComValorIss(decimal.Zero);
                dadosVendasCartao = dadosVendasCartao.ComValorIcms(decimal.Zero);
                // The sum again covers every manual wallet history whose administrator equals the
                // group key.
                return dadosVendasCartao.ComValorOutros(recebimentosCarteiraDigitalManuais.SelectMany(x => x.Historicos).Where(x => HelperObject.To<EspeciePagamentoCarteiraDigital>(x.EspeciePagamento).Administradora.Id.Equals(s.Key.Id)).Sum(x => x.Valor));
            }));

            // The list keeps the pass order, with card entries first and manual digital wallet
            // entries last.
            return dadosVendasCartoes;
        }
    }
}
