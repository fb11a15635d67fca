/*
 * Drives the credit query screen for one person. Navigation hands in the PessoaDto through
 * OnParametroInformado, which also loads the person's past queries once into the history tab.
 * ConsultarDocumentoCommand checks the configuration, builds the query client from the auxiliary
 * settings and the query tab's inputs, and runs it. It then saves the result through the service
 * channel and only then stores it on the query tab. Every access to the tabs goes through
 * Formulario cast to ConsultaServicoCreditoFormulario.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito;
using MelriRa.Infrastructure.Crosscutting.Validation;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using AccessHelper = MelriRa.Infrastructure.Crosscutting.Helper.AccessHelper;
using HelperEnum = MelriRa.Infrastructure.Crosscutting.Helper.HelperEnum;

namespace Otus.Modulo.Pessoas.ViewModels
{
    public class PessoaFichaConsultarServicoCreditoViewModel : FichaBase<PessoaDto, ConsultaServicoCreditoViewModel>
    {
        /// <summary>
        /// _pessoaDto is set only by OnParametroInformado, so querying needs navigation to have
        /// happened first. _historicos stays null until a history load succeeds.
        /// </summary>
        private readonly IWService _service;
        private PessoaDto _pessoaDto;
        private IEnumerable<ConsultaServicoCreditoDto> _historicos;

        public PessoaFichaConsultarServicoCreditoViewModel(IWService service)
            : base("Consulta serviço de crédito: ")
        {
            _service = service;
            DisableConfirmOnClose();

            // With allowMultipleExecution false, a second click cannot start another query while
            // one is still running.
            ConsultarDocumentoCommand = new AsyncCommand(ConsultarDocumento, PodeConsultarDocumento, allowMultipleExecution: false);
        }

        /// <summary>
        /// True only when the user has the Executar right, the CpfCnpj is valid after
        /// RemoveCaracteresAlfanumerico, and no result is stored yet. After one successful query,
        /// the command therefore stays disabled for this form. A missing Formulario gives false.
        /// </summary>
        private bool PodeConsultarDocumento()
        {
            if (DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.ConsultaServicoCredito, Executar>())
            {
                if (ValidadorCPFCNPJ.ValidarCpfCnpj(_pessoaDto?.CpfCnpj?.RemoveCaracteresAlfanumerico()))
                {
                    return Formulario?.To<ConsultaServicoCreditoFormulario>().ViewModel.RetornoConsulta.IsNull() ?? false;
                }
            }

            return false;
        }

        private async Task ConsultarDocumento()
        {
            try
            {
                // Environment 1 requires both login and password; if either is empty, the query
                // stops with a dialog. Any other value only warns that results are fictitious and
                // continues.
                if (DadosSistema.ConfiguracaoDto.Auxiliar.TipoAmbienteConsultaServicoCredito.Valor.Equals(1))
                {
                    if (string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Auxiliar.LoginConsultaServicoCredito.Valor) ||
                        string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Auxiliar.SenhaConsultaServicoCredito.Valor))
                    {
                        DialogoFactory.MostrarDialogoConfirma(
                            "Informe Login e Senha acessando Configurações > Auxiliar > Configurações da consulta serviço de crédito", false, System.Windows.HorizontalAlignment.Center);
                        // This return is inside the try, so finally still calls EsconderLoader
                        // even though the loader was not shown yet.
                        return;
                    }
                }
                else
                {
                    DialogoFactory.MostrarDialogoConfirma("O tipo de ambiente está configurado como 'Demonstração'. O resultado da consulta contém informações fictícias", false, System.Windows.HorizontalAlignment.Center);
                }

                LoaderProcessoService.MostrarLoader("Efetuando consulta...");

                // Consultar's result is used directly on this call. The key and query type come
                // from the selected combo description, and the selected client type's enum value
                // is passed as an int.
                var consultaServicoCredito = ConsultaServicoCreditoServiceFactory.Create(
                    DadosSistema.ObterProxy(),
                    DadosSistema.ConfiguracaoDto.Auxiliar.LoginConsultaServicoCredito.Valor,
                    DadosSistema.ConfiguracaoDto.Auxiliar.SenhaConsultaServicoCredito.Valor,
                    DadosSistema.ConfiguracaoDto.Auxiliar.IdentificadorClienteConsultaServicoCredito.Valor,
                    RetornarChaveConsulta(_pessoaDto.CpfCnpj),
                    RetornarTipoConsulta(),
                    DadosSistema.ConfiguracaoDto.Auxiliar.TipoAmbienteConsultaServicoCredito.Valor,
                    Formulario.To<ConsultaServicoCreditoFormulario>().ViewModel.SerasaScore,
                    Formulario.To<ConsultaServicoCreditoFormulario>().ViewModel.AnotacaoCompleta,
                    (int) Formulario.To<ConsultaServicoCreditoFormulario>().ViewModel.TiposClienteConsultaCredito.ItemSelecionado.Value,
                    Formulario.To<ConsultaServicoCreditoFormulario>().ViewModel.ValorOperacao).Consultar(_pessoaDto.CpfCnpj);

                var dto = new ConsultaServicoCreditoDto()
                {
                    RetornoConsulta = consultaServicoCredito.RetornoConsulta,
                    PessoaReferencia = _pessoaDto.Id,
                    NomeUsuario = DadosSistema.NomeUsuario,
                    RetornoConsultaHtml = consultaServicoCredito.RetornoConsultaHtml
                };

                // The result reaches the query tab only after Salvar completes. If the query or
                // the save throws, RetornoConsulta stays null, the error is shown, and the command
                // can run again.
                await _service.Canal<IConsultaServicoCreditoModuleService, Task>(x => x.Salvar(dto));

                Formulario.To<ConsultaServicoCreditoFormulario>().ViewModel.RetornoConsulta = dto;
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private string RetornarTipoConsulta()
        {
            // Maps the selected query type description to the service code. Any description other
            // than the three listed falls through to CREDNET_PEFIN.
            switch (Formulario.To<ConsultaServicoCreditoFormulario>().ViewModel.TipoConsultaServicoCredito.ComboBox.ItemSelecionado.Descricao)
            {
                case "CONSULTA BÁSICA":
                    return "BASICA";
                case "CONSULTA AVANÇADA":
                    return "AVANCADA";
                case "RECOMENDA":
                    return "RECOMENDA";
                default:
                    return "CREDNET_PEFIN";
            }
        }

        private string RetornarChaveConsulta(string cpfCnpj)
        {
            switch (Formulario.To<ConsultaServicoCreditoFormulario>().ViewModel.TipoConsultaServicoCredito.ComboBox.ItemSelecionado.Descricao)
            {
                case "CONSULTA BÁSICA":
                    return "CHAVE_CONSULTA_BASICA";
                case "CONSULTA AVANÇADA":
                    return "CHAVE_CONSULTA_AVANCADA";
                case "RECOMENDA":
                    // For RECOMENDA, a cleaned document of 11 characters (CPF length) selects the
                    // PF key; any other length, such as 14 for a CNPJ, selects PJ.
                    if (cpfCnpj.RemoveCaracteresAlfanumerico().Length == 11)
                    {
                        return "CHAVE_RECOMENDA_PF";
                    }

                    return "CHAVE_RECOMENDA_PJ";
                default:
                    return "CHAVE_CREDNET_PEFIN";
            }
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // Reads the person under the 'PessoaDto' key; because of the 'as' cast, a value of
            // another type leaves _pessoaDto null.
            _pessoaDto = navigationParameters["PessoaDto"] as PessoaDto;

            // History loads only while _historicos is null. After a successful load, later
            // notifications skip the call; a failed load leaves it null, so the next one retries.
            if (_historicos.IsNull())
            {

                _service.Canal<IConsultaServicoCreditoModuleService, Task<IEnumerable<ConsultaServicoCreditoDto>>>(x => x.Obter(_pessoaDto.Id)).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException();
                        return;
                    }

                    // The loaded list is kept in the field and also assigned to the history tab's
                    // Historicos.
                    _historicos = task.Result.ToListEmptyWhenNull();

                    Formulario.To<ConsultaServicoCreditoFormulario>().ViewModelHistorico.Historicos = _historicos;
                });
            }
        }

        public ICommand ConsultarDocumentoCommand { get; set; }
    }
}
