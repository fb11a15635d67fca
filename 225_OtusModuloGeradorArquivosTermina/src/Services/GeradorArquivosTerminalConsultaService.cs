/*
 * Builds price-lookup files for terminal brands from the products of one price table. GerarAsync
 * runs Gerar on a background task. Gerar stores the request and directory in fields, fetches the
 * product list through the remote service, and then calls one or all of the brand-specific
 * writers. Each writer reads those fields, builds one file, sorts it and saves it through
 * SalvarComRetry. Gerar turns any failure into a result object instead of throwing.
 */
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Elgin;
using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Gertec;
using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Sweda;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Otus.Infraestrutura.Models;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Modulo.GeradorArquivosTerminalConsulta.Services
{
    public class GeradorArquivosTerminalConsultaService : IGeradorArquivosTerminalConsultaService
    {
        /// <summary>
        /// Total save attempts per file, counting the first one.
        /// </summary>
        private const int TentativasSalvar = 3;
        /// <summary>
        /// Wait between two failed attempts; with 3 attempts that is at most two waits, 4000 ms in
        /// all.
        /// </summary>
        private const int DelayEntreTentativasMs = 2000;
        private readonly IWService _service;
        private GeradorArquivoTerminalConsultaDto _dto;
        private string _diretorio;
        /// <summary>
        /// Filled by Gerar and read by every GerarArquivo* method, so Gerar must set it before any
        /// writer runs.
        /// </summary>
        private System.Collections.Generic.IEnumerable<ProdutoTerminalConsultaDto> _listaProdutoServicoEmpresa;

        public GeradorArquivosTerminalConsultaService(IWService service)
        {
            _service = service;
        }

        /// <summary>
        /// The caller gets a task whose result already carries success or the error message,
        /// because Gerar catches its own exceptions.
        /// </summary>
        public Task<ResultadoGeracaoArquivosTerminalConsulta> GerarAsync(GeradorArquivoTerminalConsultaDto dto, string diretorio)
        {
            return Task.Factory.StartNew(() => Gerar(dto, diretorio));
        }

        private ResultadoGeracaoArquivosTerminalConsulta Gerar(GeradorArquivoTerminalConsultaDto dto, string diretorio)
        {
            try
            {
                _dto = dto;
                _diretorio = diretorio;

                // Blocks this background thread on .Result until the remote call returns; a
                // failure of that call is caught below.
                _listaProdutoServicoEmpresa = _service
                    .Canal<IProdutoServicoModuleService, Task<System.Collections.Generic.IEnumerable<ProdutoTerminalConsultaDto>>>(async servico =>
                        await servico.ObterProdutoServicoEmpresaTerminalConsulta(_dto.TabelaPreco.Id))
                    .Result;

                // Null and empty lists both stop the run early, before any file is created.
                if (_listaProdutoServicoEmpresa == null || !_listaProdutoServicoEmpresa.Any())
                {
                    return new ResultadoGeracaoArquivosTerminalConsulta
                    {
                        Sucesso = false,
                        MensagemErro = "Nenhum produto ativo com código de barra preenchido foi encontrado."
                    };
                }

                // A Marca value not listed below writes no file but still falls through to a
                // successful result.
                switch (_dto.Marca)
                {
                    // The four files are written in order; if one throws, the remaining brands are
                    // skipped and the catch reports failure.
                    case TerminalConsulta.Todos:
                        GerarArquivoGertec();
                        GerarArquivoElgin();
                        GerarArquivoSweda();
                        GerarArquivoTanca();
                        break;
                    case TerminalConsulta.Gertec:
                        GerarArquivoGertec();
                        break;
                    case TerminalConsulta.Elgin:
                        GerarArquivoElgin();
                        break;
                    case TerminalConsulta.Sweda:
                        GerarArquivoSweda();
                        break;
                    case TerminalConsulta.Tanca:
                        GerarArquivoTanca();
                        break;
                }

                return new ResultadoGeracaoArquivosTerminalConsulta { Sucesso = true };
            }
            catch (Exception e)
            {
                return new ResultadoGeracaoArquivosTerminalConsulta
                {
                    Sucesso = false,
                    MensagemErro = HelperException.GetLastException(e).Message
                };
            }
        }

        /// <summary>
        /// Runs the save action until it succeeds or the attempts run out, then rethrows the
        /// exception from the last attempt.
        /// </summary>
        private void SalvarComRetry(Action salvar)
        {
            Exception excecao = null;
            for (int tentativa = 0; tentativa < TentativasSalvar; tentativa++)
            {
                try
                {
                    salvar();
                    return;
                }
                catch (Exception e)
                {
                    excecao = e;
                    // No wait after the final attempt, so the exception is thrown as soon as the
                    // last try fails.
                    if (tentativa < TentativasSalvar - 1)
                        System.Threading.Thread.Sleep(DelayEntreTentativasMs);
                }
            }
            throw excecao;
        }

        /// <summary>
        /// Same pattern as the other writers: point the file at _diretorio, add one item per
        /// product, sort, then save with retries.
        /// </summary>
        private void GerarArquivoGertec()
        {
            ArquivoFactory<ConsultaPrecoArquivoGertec> arquivo = new ArquivoFactory<ConsultaPrecoArquivoGertec>();
            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                var gertec = Gertec.Criar()
                    .ComCodigoBarra(produtoServicoEmpresa.CodigoBarra)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVenda)
                    .Build();

                arquivo.Arquivo.AdicionarGertecItem(gertec);
            }

            // Sorting runs after all items are added, so the saved file is in sorted order rather
            // than fetch order.
            arquivo.Arquivo.OrdenarLista();
            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        private void GerarArquivoElgin()
        {
            ArquivoFactory<ConsultaPrecoArquivoElgin> arquivo = new ArquivoFactory<ConsultaPrecoArquivoElgin>();
            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                var elgin = Elgin.Criar()
                    .ComCodigoBarra(produtoServicoEmpresa.CodigoBarra)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVenda)
                    .Build();

                arquivo.Arquivo.AdicionarElginItem(elgin);
            }

            arquivo.Arquivo.OrdenarLista();
            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        private void GerarArquivoSweda()
        {
            ArquivoFactory<ConsultaPrecoArquivoSweda> arquivo = new ArquivoFactory<ConsultaPrecoArquivoSweda>();
            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                // Sweda items also take retail price, NCM and origin, which are set to 0 for every
                // product here.
                var sweda = Sweda.Criar()
                    .ComCodigoBarra(produtoServicoEmpresa.CodigoBarra)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVenda)
                    .ComPrecoVarejo(0)
                    .ComNcm(0)
                    .ComOrigem(0)
                    .Build();

                arquivo.Arquivo.AdicionarSwedaItem(sweda);
            }

            arquivo.Arquivo.OrdenarLista();
            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }

        private void GerarArquivoTanca()
        {
            ArquivoFactory<ConsultaPrecoArquivoTanca> arquivo = new ArquivoFactory<ConsultaPrecoArquivoTanca>();
            arquivo.Arquivo.CaminhoDoArquivo = _diretorio;

            foreach (var produtoServicoEmpresa in _listaProdutoServicoEmpresa)
            {
                // The Tanca item is passed on as built by the chained calls, without a Build step.
                var tanca = Tanca.Criar()
                    .ComCodigoBarra(produtoServicoEmpresa.CodigoBarra)
                    .ComDescricao(produtoServicoEmpresa.Descricao)
                    .ComPrecoVenda(produtoServicoEmpresa.PrecoVenda);

                arquivo.Arquivo.AdicionarTancaItem(tanca);
            }

            arquivo.Arquivo.OrdenarLista();
            SalvarComRetry(() => arquivo.Arquivo.Salvar());
        }
    }
}
