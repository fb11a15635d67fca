/*
 * Reads and writes payment/receipt relation files through the file service, translating between
 * its models and the framework's conversion objects. One read overload takes no arguments and lets
 * the service choose what to read. The other reads from a given directory and also passes the
 * caller's existing pairs to the projection. Export runs the other way: conversion objects are
 * projected back to models before the service writes them to the directory.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.FrameworkDfe.Projections.PagamentosRecebimentos;
using TalriBex.FrameworkDfe.Projections.RelacoesProdutoFornecedor;
using TalriBex.ServiceDfe.Objects.PagamentosRecebimentos;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class PagamentoRecebimentoArquivoAppService : IPagamentoRecebimentoArquivoAppService
    {
        private readonly IPagamentoRecebimentoArquivoService _pagamentoRecebimentoArquivoService;

        public PagamentoRecebimentoArquivoAppService(IPagamentoRecebimentoArquivoService pagamentoRecebimentoArquivoService)
        {
            _pagamentoRecebimentoArquivoService = pagamentoRecebimentoArquivoService;
        }

        public async Task<IEnumerable<PagamentoRecebimentoArquivoConversao>> ObterRelacaoPagamentoRecebimento()
        {
            var relacoes = await _pagamentoRecebimentoArquivoService.ObterRelacaoPagamentoRecebimento();

            // This overload uses a projection that sees only the relations read by the service.
            return PagamentoRecebimentoProjection.ProjectRelacaoPagarReceberArquivoListModelAsConversao(relacoes);
        }

        public async Task<IEnumerable<PagamentoRecebimentoArquivoConversao>> ObterRelacaoPagamentoRecebimento(IEnumerable<Tuple<string, string>> pagamentosRecebimentosExistentes, string diretorioArquivo)
        {
            var relacoes = await _pagamentoRecebimentoArquivoService.ObterRelacaoPagamentoRecebimento(diretorioArquivo);

            // The directory goes only to the service, while the existing string pairs go only to
            // the projection, which combines them with the relations read.
            return PagamentoRecebimentoProjection.ProjectRelacaoProdutoServicoListModelAsConversao(relacoes, pagamentosRecebimentosExistentes);
        }

        public async Task ExportarRelacaoPagamentoRecebimento(string diretorio, IEnumerable<PagamentoRecebimentoArquivoConversao> relacoes)
        {
            // The whole sequence is projected before the service call, so the service only
            // receives model objects.
            await _pagamentoRecebimentoArquivoService
                .ExportarRelacaoPagamentoRecebimento(diretorio, PagamentoRecebimentoProjection.ProjectRelacaoProdutoFornecedorListConversaoAsModel(relacoes));
        }
    }
}
