/*
 * Searches electronic fiscal documents through the remote movement service and maps each returned
 * MovimentacaoDto to a DocumentoFiscalEletronicoLocal. Pesquisar serves the base search flow with
 * the lowercased typed text. PesquisarUltimosRegistros loads recent point-of-sale movements on
 * demand and publishes them through OnPesquisouEvent. Both show a loader and hide it in finally,
 * even when the service call throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaNotaFiscalEletronica : InformacaoBusca<DocumentoFiscalEletronicoLocal, DocumentoFiscalEletronicoLocal>
    {
        private readonly IPainelBuscaService<DocumentoFiscalEletronicoLocal> _painel;

        public InformacaoBuscaNotaFiscalEletronica(IPainelBuscaService<DocumentoFiscalEletronicoLocal> painel)
            : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por número, nome, cpf ou cnpj";

        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            // A single character is enough to start a search.
            return texto.Length >= 1;
        }

        protected override string TextoPesquisa => Texto.ToLower();


        protected override ResultadoPesquisa<DocumentoFiscalEletronicoLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // Blocks on Result until the service answers; a faulted task surfaces as an
                // AggregateException, and finally still hides the loader.
                var movimentacoes = _painel.Service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                    service =>
                    {
                        return service.PesquisarNotaFiscalEletronica(informacao);
                    }).Result;


                // Each movement becomes one document through the builder, in the order the service
                // returned them.
                return new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(movimentacoes.Select(x =>
                {
                    return DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(x).Build();
                }).ToList());
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        public void PesquisarUltimosRegistros(int quantidadeRegistros)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                var movimentacoes = _painel.Service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<MovimentacaoDto>>>(
                    service =>
                    {
                        // Asks only for point-of-sale movements, passing quantidadeRegistros as
                        // the count.
                        return service.PesquisarMovimentacaoPorQuantidadeRegistros(quantidadeRegistros, TipoMovimentacao.PontoDeVenda);
                    }).Result;

                var resultadoPesquisa = new ResultadoPesquisa<DocumentoFiscalEletronicoLocal>(movimentacoes.Select(x =>
                                            DocumentoFiscalEletronicoLocal.Criar().ComMovimentacao(x).Build()
                                        ).ToList());

                // Results go straight to listeners instead of being returned, since this runs
                // outside the base search flow.
                OnPesquisouEvent(resultadoPesquisa.Resultados);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
