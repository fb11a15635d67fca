/*
 * Backs the SNGPC file management form: it searches stored SNGPC file records by transmission date
 * and asks ANVISA for the validation result of selected files. ObterObjetos keeps the date range
 * and queues the search through IExecutarProcessoService. The search stores its Task in _objetos,
 * and RetornoObjetos later reads it and pushes the list into the form's tabs. ConsultarArquivos
 * gets one API token, requests each file's XML, saves the parsed header through the service, shows
 * a per-file summary, then repeats the last search so the grid shows the updated records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiSngpc;
using System.Xml;
using System.Windows;

namespace Otus.Modulo.GestaoArquivosSngpc.ViewModels
{
    /// <summary>
    /// ViewModel da ficha de Gestão de Arquivos Sngpc.
    /// </summary>
    public class GestaoArquivoSngpcFichaViewModel : FichaBase<ArquivoSngpcDto, SincronizacaoViewModel>
    {
        /// <summary>
        /// Guarda uma instância do serviço do Otus.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Serviço que vai executar o processo em backgroud.
        /// </summary>
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Objetos pesquisados.
        /// </summary>
        private Task<IEnumerable<ArquivoSngpcDto>> _objetos;

        /// <summary>
        /// Range of the last search, reused by ConsultarArquivos to refresh the list; both stay
        /// DateTime.MinValue until ObterObjetos runs.
        /// </summary>
        private DateTime _dataInicial;
        private DateTime _dataFinal;

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="service">Guarda uma instância do serviço do Otus.</param>
        /// <param name="executarProcessoService">Serviço que vai executar o processo em backgroud.</param> 
        public GestaoArquivoSngpcFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService)
            : base(string.Empty)
        {
            _service = service;
            _executarProcessoService = executarProcessoService;
        }

        /// <summary>
        /// Obtém objetos.
        /// </summary>
        /// <param name="dataInicial">Data inicial.</param>
        /// <param name="dataFinal">Data final.</param>
        public void ObterObjetos(DateTime dataInicial, DateTime dataFinal)
        {
            _dataInicial = dataInicial;
            _dataFinal = dataFinal;

            // The first delegate only starts the service call and keeps its Task in _objetos;
            // RetornoObjetos is handed as the completion callback that reads it.
            _executarProcessoService.AdicionarProcesso(() => _service.Canal<ISngpcModuleService, Task<IEnumerable<ArquivoSngpcDto>>>(service => _objetos = service.PesquisarPorDataTransmissao(dataInicial, dataFinal)),
                RetornoObjetos);
        }

        /// <summary>
        /// Retorno objetos.
        /// </summary>
        /// <param name="obj">Objeto a ser retornado.</param>
        private void RetornoObjetos(object obj)
        {
            try
            {
                // An exception handed back by the process service is rethrown, so it reaches the
                // same dialog as errors from reading the Task.
                if (obj is Exception exception) throw exception;
                // If the channel never assigned a task, there is nothing to show and the grid is
                // left unchanged.
                if (!_objetos.IsNotNull()) return;

                // Every tab of the form gets the same list; Result waits for the search Task if it
                // has not finished.
                foreach (var abaViewModelBase in Formulario.To<GestaoArquivoSngpcFormulario>().Abas)
                {
                    abaViewModelBase.ViewModel.ToDo<SincronizacaoViewModel>(x => x.SetarResultado(_objetos.Result));
                }
            }
            catch (Exception exe)
            {
                // Task.Result wraps failures in an AggregateException, so the inner message is
                // preferred when present.
                DialogoFactory.MostrarDialogoConfirma(exe.InnerException?.Message ?? exe.Message, false);
            }
        }

        // Consulta arquivos da ANVISA
        public void ConsultarArquivos(IEnumerable<ArquivoSngpcDto> objetos)
        {
            // An empty selection returns before any token request or dialog.
            if (!objetos.Any())
                return;

            var _apiSngpcService = new ApiSngpcService();
            string token;

            try
            {
                // A token failure stops the whole batch with a single dialog, and no file is
                // queried.
                token = _apiSngpcService.ObterToken(DadosSistema.ConfiguracaoDto.Saida.EmailSngpcAnvisa.Valor, DadosSistema.ConfiguracaoDto.Saida.SenhaSngpcAnvisa.Valor);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
                return;
            }

            List<string> resultado = new List<string>();

            foreach (var item in objetos)
            {
                string dados;

                try
                {
                    // Each file is looked up by its CodigoHash with the same token, email and
                    // company document.
                    dados = _apiSngpcService.ConsultaDadosArquivoXml(token, DadosSistema.ConfiguracaoDto.Saida.EmailSngpcAnvisa.Valor, DadosSistema.EmpresaLogada.CpfCnpj.RemoveCaracteresAlfanumerico(), item.CodigoHash);
                }
                catch (Exception ex)
                {
                    // A failure on one file is recorded with its name and the loop moves on, so
                    // one bad file does not stop the rest.
                    resultado.Add(string.Format("Arquivo {0}: {1}", item.NomeArquivo, ex.Message));
                    continue;
                }

                // Only a reply containing transmissaoSNGPC is parsed as XML; any other reply is
                // shown verbatim as that file's message.
                if (dados.Contains("transmissaoSNGPC"))
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external resources that the
                    // document refers to.
                    document.XmlResolver = null;
                    document.LoadXml(dados);

                    // The loaded document's OuterXml is deserialized into TransmissaoSNGPC to read
                    // its header.
                    TransmissaoSNGPC transmissao = document.OuterXml.StringXmlToObject<TransmissaoSNGPC>();

                    // When deserialization gives null, nothing is saved, but the file is still
                    // reported as consulted.
                    if (transmissao.IsNotNull())
                    {
                        // Hash, dates and validation message come from the returned header; the
                        // file name is kept from the selected item.
                        ArquivoSngpcDto arquivoFarmacia = new ArquivoSngpcDto()
                        {
                            CodigoHash = transmissao.Cabecalho.CodigoHash.ToStringEmptyWhenNull(),
                            NomeArquivo = item.NomeArquivo.ToStringEmptyWhenNull(),
                            DataTransmissao = transmissao.Cabecalho.DataTransmissao.TryToDateTime(),
                            DataValidacao = transmissao.Cabecalho.DataValidacao.TryToDateTime(),
                            InicioReferencia = transmissao.Cabecalho.InicioReferencia.TryToDateTime(),
                            FimReferencia = transmissao.Cabecalho.FimReferencia.TryToDateTime(),
                            MensagemValidacao = transmissao.Cabecalho.MensagemValidacao.ToStringEmptyWhenNull()
                        };
                        DadosSistema.GetService().Canal<ISngpcModuleService>(service => service.SalvarArquivoSngpc(arquivoFarmacia));
                    }
                    resultado.Add(string.Format("Arquivo {0}: consultado com sucesso.", item.NomeArquivo));
                }
                else
                    resultado.Add(string.Format("Arquivo {0}: {1}", item.NomeArquivo, dados));
            }

            // All outcomes appear in one dialog, one line per file, e.g. three files where the
            // second throws give two success lines and one error line.
            DialogoFactory.MostrarDialogoConfirma(resultado.ToArray().LinhasParaTexto(), false);
            // Repeats the last search so the tab shows the records just saved.
            ObterObjetos(_dataInicial, _dataFinal);
        }

        /// <summary>
        /// Obtém ou define comando de Consultar Arquivo no formulário da API Sngpc.
        /// </summary>
        public ICommand ConsultarArquivosCommand
        {
            get { return GetProperty(() => ConsultarArquivosCommand); }
            set { SetProperty(() => ConsultarArquivosCommand, value); }
        }
    }
}
