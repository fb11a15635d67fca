/*
 * Links the point of sale to a remote fiscal module through _service.Canal: signed Z-reduction
 * files, year-end stock files and on-demand stock transmissions all go through it. The
 * _webServiceAtivo flag is set only by TestarWebServiceAtivo and gates every other operation:
 * until a test returns true, validating, saving and transmitting silently do nothing. Transmission
 * methods clear the shared _mensagensEnvioArquivos list, collect the module's replies through
 * TransmitirArquivo and then show them in dialogs, so overlapping runs on one instance share that
 * list.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.MovimentacoesDto.Saidas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

#endregion

namespace Otus.Infraestrutura.Services
{
    public partial class EnvioPafEcfService : IEnvioPafEcfService
    {
        #region Propriedades

        private readonly IWService _service;
        private readonly ISessaoService _sessaoService;
        private readonly ITransmissaoClienteReducaoZService _transmissaoClienteReducaoZService;
        private readonly IEventPublisher _eventPublisher;
        private readonly IRepositoryRead<CupomFiscal> _movimentacaoRepositoryRead;
        /// <summary>
        /// False until TestarWebServiceAtivo succeeds; a failed test returns false but keeps the
        /// previous value, because the assignment never runs.
        /// </summary>
        private bool _webServiceAtivo;
        /// <summary>
        /// Replies gathered during one transmission run, cleared at the start of each run and read
        /// by ExibirMensagens.
        /// </summary>
        readonly IList<string> _mensagensEnvioArquivos = new List<string>();

        public EnvioPafEcfService(IWService service,
            ISessaoService sessaoService,
            ITransmissaoClienteReducaoZService transmissaoClienteReducaoZService,
            IEventPublisher eventPublisher,
            IRepositoryRead<CupomFiscal> movimentacaoRepositoryRead)
        {
            _service = service;
            _sessaoService = sessaoService;
            _transmissaoClienteReducaoZService = transmissaoClienteReducaoZService;
            _eventPublisher = eventPublisher;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Does nothing while the web service is not confirmed active; remote failures reach the
        /// caller as a plain Exception carrying only the original message.
        /// </summary>
        public void ValidarCertificado()
        {
            if (!_webServiceAtivo)
                return;

            try
            {
                _service.Canal<IEnvioPafEcfModuleService>(service => service.ValidarCertificado());
            } catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Stores the module's answer so later calls are gated by it; any exception is reported to
        /// the caller as false.
        /// </summary>
        public async Task<bool> TestarWebServiceAtivo()
        {
            try
            {
                _webServiceAtivo = await _service.Canal<IEnvioPafEcfModuleService, Task<bool>>(service => service.VerificarWebServiceAtivo());

                return _webServiceAtivo;
            } catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Requires both an active web service and the DeveGerarBlocoXRequisitoLVIII setting; the
        /// file is built, then signed, then saved through the transmission service, in that order.
        /// </summary>
        public void SalvarReducaoZ(IEcfDadosReducaoZ reducaoZ)
        {
            if (_webServiceAtivo && Models.DadosSistema.DeveGerarBlocoXRequisitoLVIII)
                _transmissaoClienteReducaoZService.Salvar(_transmissaoClienteReducaoZService.Assinar(GerarArquivoReducaoZ(reducaoZ)));
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Gathers the Z-reduction items from this company's fiscal coupons, filtered by company,
        /// then movement date, then manufacturing number. These items are combined with the
        /// reduction header, which is enriched with the company IE and the ECF model.
        /// </summary>
        private EnvioReducaoZ.ReducaoZ GerarArquivoReducaoZ(IEcfDadosReducaoZ dadosReducaoZ)
        {
            // The company comes from the profile selected in the session, so the coupons read
            // depend on which profile is active.
            var pessoaEmpresa = _sessaoService.Sessao.Perfis.ItemSelecionado.Empresa;

            var itensReducaoZ =
                _movimentacaoRepositoryRead
                    .Find(
                        MovimentacaoSpecification.PorNumeroFabricacao(
                            MovimentacaoSpecification.PorDataMovimento(
                                EntityBaseEmpresaSpecification<CupomFiscal>.PorEmpresa(pessoaEmpresa.Id),
                                dadosReducaoZ.DataMovimento), dadosReducaoZ.NumeroFabricacao))
                    .SelectMany(x => x.ObterItensArquivoReducaoZ()).ToListEmptyWhenNull();

            var envioPafEcfReducaoZ = dadosReducaoZ.ObterEnvioPafEcfReducaoZ()
                .ComIe(pessoaEmpresa.Ie)
                .ComModelo(dadosReducaoZ.Modelo);

            return EnvioReducaoZ.ArquivoReducaoZ.GerarArquivoReducaoZ(itensReducaoZ, envioPafEcfReducaoZ);
        }

        #endregion

        /// <summary>
        /// Any error while building or sending the stock file is swallowed here, so callers get no
        /// signal that it failed.
        /// </summary>
        public void SalvarEstoque(DateTime ecfDataMovimento)
        {
            try
            {
                if (_webServiceAtivo && Models.DadosSistema.DeveGerarBlocoXRequisitoLVIII)
                {
                    _service.Canal<IEnvioPafEcfModuleService>(service => service.SalvarEstoque(false, GerarArquivoEstoque(ecfDataMovimento).ToText()));
                }
            } catch (Exception)
            {
            }
        }

        private EnvioEstoque.Estoque GerarArquivoEstoque(DateTime ecfDataMovimento)
        {
           // An unset date (DateTime.MinValue) falls back to today.
           if (ecfDataMovimento == DateTime.MinValue) ecfDataMovimento = DateTime.Today;

                    var arquivo = new EnvioEstoque.Estoque();
                    // The reference date is always the last day of the previous year: a movement
                    // in any month of a year yields 31 December of the year before.
                    arquivo.Mensagem.DadoEstoque.DataReferencia = new DateTime(ecfDataMovimento.Year - 1, 12, 31);
                    // PreencherMensagem receives the message with the reference date already set,
                    // and its return value replaces the message.
                    arquivo.Mensagem = PreencherMensagem(arquivo.Mensagem);
           
                    return arquivo;
       }
        #region [Transmissão de arquivos]

        /// <summary>
        /// These public entry points all run the same stock transmission and are skipped entirely
        /// while the web service is inactive.
        /// </summary>
        public void TransmitirEstoquesMenuFiscal()
        {
            // The async lambda becomes an Action and so runs as async void: ProcessarTransmissoes
            // returns at the first await, and the dialogs appear after this method has already
            // returned.
            ProcessarTransmissoes(async () =>
            {
                _mensagensEnvioArquivos.Clear();
                await TransmitirArquivo(TransmitirEstoquesFisco);

                ExibirMensagens();
                return;
            });
        }

        public void TransmitirTodos()
        {
            ProcessarTransmissoes(async () =>
            {
                _mensagensEnvioArquivos.Clear();
                await TransmitirArquivo(TransmitirEstoquesFisco);

                ExibirMensagens();
            });
        }

        public void TransmitirTodosSistemaGestao()
        {
            ProcessarTransmissoes(async () =>
            {
                _mensagensEnvioArquivos.Clear();
                await TransmitirArquivo(TransmitirEstoquesFisco);

                ExibirMensagens();
            });
        }


        #region[Transmitir todos com Call Back]



        /// <summary>
        /// The callback runs once: at once when the web service is inactive, otherwise after the
        /// collected messages are shown.
        /// </summary>
        public void TransmitirTodos(Action callBack)
        {
            ProcessarTransmissoes(async () =>
                                      {
                                          _mensagensEnvioArquivos.Clear();
                                          await TransmitirArquivo(TransmitirEstoquesFisco);

                                          ExibirMensagens(callBack);
                                      }, callBack);
        }

        #endregion

        #region[Processar Transmissões]

        private void ProcessarTransmissoes(Action processo)
        {
            if (!_webServiceAtivo)
                return;
            if (processo != null)
                processo();
        }

        private void ProcessarTransmissoes(Action processo, Action callBack)
        {
            if (!_webServiceAtivo)
            {
                if (callBack != null)
                    callBack();

                return;
            }

            if (processo != null)
                processo();

            return;
        }

        /// <summary>
        /// Runs one transmission and records its reply, or the exception message if it fails.
        /// Replies containing "nenhum" in any letter case are dropped unless menuFiscal is true, so
        /// a run whose only reply is such a message shows no dialog.
        /// </summary>
        private async Task TransmitirArquivo(Func<Task<string>> func, bool menuFiscal = false)
        {
               var mensagem = string.Empty;

                   try
                   {

                       mensagem = await func();
                   }
                   catch (Exception ex)
                   {
                       mensagem = ex.Message;
                   }
                   finally
                   {
                       if (menuFiscal || !mensagem.ToLower().Contains("nenhum"))
                           _mensagensEnvioArquivos.Add(mensagem);
                   }
        }
        #endregion

        /// <summary>
        /// Asks the remote module to transmit stocks and returns its reply text, which
        /// TransmitirArquivo records for display.
        /// </summary>
        private async Task<string> TransmitirEstoquesFisco()
        {
            var mensagem = await _service.Canal<IEnvioPafEcfModuleService, Task<string>>(service => service.TransmitirEstoques());



            return mensagem;
        }

        #region[Exibir mensagens]

        /// <summary>
        /// Shows at most two dialogs: the first reply and, when there are several, the last; with
        /// three replies, the second is never shown.
        /// </summary>
        private void ExibirMensagens()
        {
            if (!_mensagensEnvioArquivos.Any()) return;

            DialogoFactory.MostrarDialogoConfirma(_mensagensEnvioArquivos.FirstOrDefault());

            if (_mensagensEnvioArquivos.Count > 1)
                DialogoFactory.MostrarDialogoConfirma(_mensagensEnvioArquivos.LastOrDefault());
        }


        #region[Exibir mensagens com CallBack]

        /// <summary>
        /// Follows the same display rule as the parameterless overload, but the callback still runs
        /// when there is nothing to show.
        /// </summary>
        private void ExibirMensagens(Action callBack)
        {
            if (!_mensagensEnvioArquivos.Any())
            {
                if (callBack != null)
                    callBack();

                return;
            }

            DialogoFactory.MostrarDialogoConfirma(_mensagensEnvioArquivos.FirstOrDefault());

            if (_mensagensEnvioArquivos.Count > 1)
                DialogoFactory.MostrarDialogoConfirma(_mensagensEnvioArquivos.LastOrDefault());

            if (callBack != null)
                callBack();
        }

        #endregion

        #endregion
      
        #endregion
    }
}
