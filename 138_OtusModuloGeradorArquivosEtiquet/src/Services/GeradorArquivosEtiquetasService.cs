/*
 * Generates electronic shelf-label files for a price table. It fetches the table's products
 * through a WCF channel and can keep only those with an EAN. For the Pricer brand it writes an
 * items file, then a message file that points to it. The public entry runs the work on a task and
 * reports success, or the innermost exception message, in a result object instead of throwing.
 * Each call's input is stored in instance fields that the helper methods read, and every file
 * write goes through a three-attempt retry.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoEtiquetaEletronica.Pricer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Otus.Modulo.GeradorArquivosEtiquetas.Services
{
    public class GeradorArquivosEtiquetasService : IGeradorArquivosEtiquetasService
    {
        /// <summary>
        /// With 3 attempts there are at most two 2000 ms pauses, so a save that keeps failing
        /// blocks the worker about 4 seconds before its exception is rethrown.
        /// </summary>
        private const int TentativasSalvar = 3;
        private const int DelayEntreTentativasMs = 2000;
        /// <summary>
        /// Department written for every item when the request leaves Departamento at its default
        /// value.
        /// </summary>
        private const string DepartamentoUnico = "GERAL";

        private readonly IWService _service;

        /// <summary>
        /// Set at the start of each Gerar run and read by GerarArquivoPricer and ObterDepartamento,
        /// so the helpers only work after Gerar has assigned them.
        /// </summary>
        private GeradorArquivoEtiquetasDto _dto;
        private string _diretorioRaiz;
        private IEnumerable<ProdutoServicoGeradorArquivoEtiquetaDto> _listaProdutoServicoEmpresa;

        public GeradorArquivosEtiquetasService(IWService service)
        {
            _service = service;
        }

        public Task<ResultadoGeracaoArquivosEtiquetas> GerarAsync(GeradorArquivoEtiquetasDto dto, string diretorioRaiz)
        {
            // Gerar catches every exception itself, so the returned task completes with a result
            // object instead of faulting.
            return Task.Factory.StartNew(() => Gerar(dto, diretorioRaiz));
        }

        private ResultadoGeracaoArquivosEtiquetas Gerar(GeradorArquivoEtiquetasDto dto, string diretorioRaiz)
        {
            try
            {
                // The fields are assigned before the WCF call because the lambda reads the table
                // id from _dto; the .Result call then blocks this worker thread until the products
                // arrive.
                _dto = dto;
                _diretorioRaiz = diretorioRaiz;

                // busca os produtos da tabela de preco via WCF
                _listaProdutoServicoEmpresa = _service.Canal<IProdutoServicoModuleService, Task<IEnumerable<ProdutoServicoGeradorArquivoEtiquetaDto>>>(
                    async servico => await servico.ObterProdutoServicoEmpresaEtiquetas(_dto.TabelaPreco.Id)
                ).Result;

                // filtrado por itens com EAN
                if (_dto.SomenteComEan)
                {
                    // Turned into a list so the Any check and the later foreach do not each run
                    // the filter again.
                    _listaProdutoServicoEmpresa = HelperIEnumerable
                        .ToListEmptyWhenNull(_listaProdutoServicoEmpresa)
                        .Where(p => p.PossuiEan)
                        .ToList();
                }

                // A null or empty list, including one emptied by the EAN filter, ends the run as a
                // failure and no file is written.
                if (_listaProdutoServicoEmpresa == null || !_listaProdutoServicoEmpresa.Any())
                {
                    return new ResultadoGeracaoArquivosEtiquetas
                    {
                        Sucesso = false,
                        MensagemErro = "Nenhum produto ativo foi encontrado."
                    };
                }

                // Only Pricer writes files; any other brand skips the switch and still returns
                // success.
                switch (_dto.Marca)
                {
                    case EtiquetaEletronica.Pricer:
                        GerarArquivoPricer();
                        break;
                }

                return new ResultadoGeracaoArquivosEtiquetas { Sucesso = true };
            }
            catch (Exception ex)
            {
                return new ResultadoGeracaoArquivosEtiquetas
                {
                    Sucesso = false,
                    MensagemErro = HelperException.GetLastException(ex).Message
                };
            }
        }

        private void GerarArquivoPricer()
        {
            // One base name from the current time names the .i1 and .m1 files and the .r7 result
            // path, which ties the three together.
            var nomeArquivo = EtiquetaArquivoPricer.GerarNomeArquivo(DateTime.Now);

            var caminhoDataFiles = Path.Combine(_diretorioRaiz, "DataFiles");
            var caminhoMessageFiles = Path.Combine(_diretorioRaiz, "MessageFiles");
            var caminhoResultFiles = Path.Combine(_diretorioRaiz, "ResultFiles");

            // Salva o arquivo de itens
            var arquivoItens = new ArquivoFactory<EtiquetaArquivoPricer>();
            arquivoItens.Arquivo.CaminhoDoArquivo = caminhoDataFiles;
            arquivoItens.Arquivo.Nome = nomeArquivo + ".i1";

            foreach (var produto in _listaProdutoServicoEmpresa)
            {
                arquivoItens.Arquivo.AdicionarPricerItem(PricerItem.Criar()
                    .ComCodigoBarra(produto.CodigoBarra)
                    .ComCodigosAdicionais(produto.CodigosAdicionais)
                    .ComDescricao(produto.Descricao)
                    .ComPrecoVenda(produto.PrecoVenda)
                    .ComPrecoReferencia(produto.PrecoReferencia)
                    .ComPrecoVendaPromocional(produto.PrecoVendaPromocional)
                    .ComPrecoReferenciaPromocional(produto.PrecoReferenciaPromocional)
                    .ComDepartamento(ObterDepartamento(produto))
                    .ComUnidadeReferencia(produto.UnidadeReferencia)
                    .ComEstoque(produto.Estoque)
                    .ComEmPromocao(produto.EmPromocao)
                    .Build());
            }

            // Items are added in product order and sorted only here, right before the save.
            arquivoItens.Arquivo.OrdenarLista();

            // The items file is saved first, so if all its attempts fail the exception leaves this
            // method before any message file exists.
            SalvarComRetry(() => arquivoItens.Arquivo.Salvar());

            // Salva o arquivo de mensagem
            var caminhoArquivoItens = Path.Combine(caminhoDataFiles, nomeArquivo + ".i1");
            // The result file is not written here; only its path goes into the message.
            var caminhoArquivoResultado = Path.Combine(caminhoResultFiles, nomeArquivo + ".r7");

            var arquivoMensagem = new ArquivoFactory<EtiquetaArquivoPricerMensagem>();
            arquivoMensagem.Arquivo.CaminhoDoArquivo = caminhoMessageFiles;
            arquivoMensagem.Arquivo.Nome = nomeArquivo + ".m1";
            arquivoMensagem.Arquivo.Mensagem = PricerMensagem.Criar()
                .ComCaminhoArquivoItens(caminhoArquivoItens)
                .ComCaminhoArquivoResultado(caminhoArquivoResultado)
                .Build();

            SalvarComRetry(() => arquivoMensagem.Arquivo.Salvar());
        }

        private string ObterDepartamento(ProdutoServicoGeradorArquivoEtiquetaDto produto)
        {
            // Any non-default Departamento value uses the product's subgroup description, so items
            // are grouped by subgroup instead of all sharing "GERAL".
            if (_dto.Departamento != default(Departamento))
            {
                return produto.SubGrupoDescricao;
            }

            return DepartamentoUnico;
        }

        private void SalvarComRetry(Action salvar)
        {
            Exception ultimaExcecao = null;

            // Trace: attempt 0 fails and sleeps, attempt 1 fails and sleeps, attempt 2 fails
            // without sleeping, and the loop ends so the last exception is rethrown.
            for (int tentativa = 0; tentativa < TentativasSalvar; tentativa++)
            {
                try
                {
                    salvar();
                    return;
                }
                catch (Exception ex)
                {
                    ultimaExcecao = ex;

                    if (tentativa < TentativasSalvar - 1)
                    {
                        Thread.Sleep(DelayEntreTentativasMs);
                    }
                }
            }

            throw ultimaExcecao;
        }
    }
}
