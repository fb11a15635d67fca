/*
 * Drives the SNGPC prescription list. It registers the active and inactive search options and
 * exposes commands to edit and add prescriptions, generate the inventory and the file, transmit a
 * file and open file management. It also passes a ReceitaDto that comes back as a navigation
 * parameter to the list. Most commands are enabled by session permissions, while transmission and
 * file management depend on the Anvisa credentials in the system configuration. Transmission lets
 * the user pick a ZIP file, hands it to TransmitirArquivoSngpcService, and shows the reply or any
 * exception message in a dialog.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiSngpc;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Sngpcs.Services;
using Prism.Regions;
using System.IO;
using System.Windows.Forms;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class SngpcListaViewModel : ListaBase<ReceitaDto, ReceitaViewModel>
    {
        private readonly ISessao _sessao;

        public SngpcListaViewModel(IEntityAtivos<ReceitaDto, ISngpcModuleService> ativos, IEntityInativos<ReceitaDto, ISngpcModuleService> inativos, ISessao sessao)
        {
            Pesquisa.AdicionarOpcao(ativos as OpcaoBase);
            Pesquisa.AdicionarOpcao(inativos as OpcaoBase);

            _sessao = sessao;

            // Paired with the unsubscription in Dispose, so the list stops reacting to navigation
            // parameters once disposed.
            ParametroInformado += OnParametroInformado;

            EditarCommand = new DelegateCommand(EditarReceita, PodeEditarReceita);
            GerarInventarioCommand = new DelegateCommand(GerarInventario, PodeGerarInventario);
            GerarArquivoCommand = new DelegateCommand(GerarArquivo, PodeGerarArquivo);
            IncluirReceitaCommand = new DelegateCommand(IncluirReceita, PodeIncluirReceita);
            TransmitirArquivoCommand = new DelegateCommand(TransmitirArquivo, PodeTransmitirArquivo);
            // File management reuses the transmission predicate, so both commands are enabled only
            // when the Anvisa email and password are both filled in.
            GestaoArquivosSngpcCommand = new DelegateCommand(GestaoArquivosSngpc, PodeTransmitirArquivo);
        }

        #region Commands

        public ICommand EditarCommand { get; set; }
        public ICommand GerarInventarioCommand { get; set; }
        public ICommand GerarArquivoCommand { get; set; }
        public ICommand IncluirReceitaCommand { get; set; }
        public ICommand TransmitirArquivoCommand { get; set; }
        public ICommand GestaoArquivosSngpcCommand { get; set; }

        #endregion

        #region Privates

        #region Methods

        private void OnParametroInformado(object sender, NavigationParameters e)
        {
            // The value stored under the key "ReceitaDto" (the type name) is passed on; the as
            // cast gives null when that value is not a ReceitaDto.
            ProcessarParametroInformadoDto(e[typeof(ReceitaDto).Name] as ReceitaDto);
        }

        private void ProcessarParametroInformadoDto(ReceitaDto dto)
        {
            Itens.Atualizar(dto);
        }

        #endregion

        #region Commands

        private void EditarReceita()
        {
            // The form gets a fresh ReceitaViewModel wrapping the selected item's DTO; only a
            // result of true marks the list state as edited, so a cancelled or null result leaves
            // it unchanged.
            Navegar("ReceitaFichaAtualizarView", result =>
            {
                if (result.Result == true)
                {
                    Itens.Estado.AlterarEdicao();
                }
            }, new NavigationParameters { { "ReceitaViewModel", new ReceitaViewModel(Itens.Selecionado.Dto) } });
        }

        private bool PodeEditarReceita()
        {
            // The null check on Itens comes first, so SelecionadoValido is not read before the
            // list exists.
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && _sessao.VerificarPermissao<Sngpc, AtualizarReceita>();
        }

        private void GerarInventario()
        {
            Navegar("GerarInventarioSngpcFichaView", navigationResult =>
            {
            }, new NavigationParameters { { "GerarInventarioSngpcViewModel", new GerarInventarioSngpcViewModel() } });
        }

        private bool PodeGerarInventario()
        {
            return _sessao.VerificarPermissao<Sngpc, GerarInventario>();
        }

        private void GerarArquivo()
        {
            Navegar("GerarArquivoSngpcFichaView", navigationResult =>
            {
            }, new NavigationParameters { { "GerarArquivoSngpcViewModel", new GerarArquivoSngpcViewModel() } });
        }

        private bool PodeGerarArquivo()
        {
            return _sessao.VerificarPermissao<Sngpc, GerarArquivo>();
        }

        private void IncluirReceita()
        {
            Navegar("ReceitaFichaAdicionarView", navigationResult =>
            {
                if (navigationResult.Result == true)
                {
                    Itens.Estado.AlterarAdicao();
                }
            }, new NavigationParameters { { "ReceitaViewModel", new ReceitaViewModel() } });
        }

        private bool PodeIncluirReceita()
        {
            return _sessao.VerificarPermissao<Sngpc, AdicionarReceita>();
        }

        #endregion
        private bool PodeTransmitirArquivo()
        {
            // Both configured values must be non-empty; these are the same credentials
            // TransmitirArquivoSngpcService uses to obtain the API token.
            return !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.EmailSngpcAnvisa.Valor) && !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.SenhaSngpcAnvisa.Valor);
        }

        private void TransmitirArquivo()
        {
            try
            {
                // The loader is shown before the file dialog and hidden in finally, so it also
                // disappears when the user cancels and the method returns early.
                LoaderProcessoService.MostrarLoader("Transmitindo arquivo SNGPC para Anvisa");
                var dialog = SelecionarArquivo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sngpc"));
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                var retorno = new TransmitirArquivoSngpcService().TransmitirArquivoSngpc(dialog.FileName);

                DialogoFactory.MostrarDialogoConfirma(retorno, false);
            }
            catch (Exception ex)
            {
                // Failures from reading, uploading or parsing the reply are shown to the user as
                // their message rather than propagated.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private static OpenFileDialog SelecionarArquivo(string caminhoArquivoRetorno)
        {
            // FileName is cleared, and the filter limits the choice to .zip files in either letter
            // case; the dialog starts in the Sngpc folder under the application base directory.
            var dialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um arquivo ZIP",
                Filter = "Arquivos de Retorno (*.zip;*.ZIP)|*.zip;*.ZIP",
                InitialDirectory = caminhoArquivoRetorno
            };

            return dialog;
        }

        private void GestaoArquivosSngpc()
        {
            // Navigates without parameters and ignores the result.
            Navegar("GestaoArquivoSngpcFichaView", result =>
            {
            });
        }
        #endregion

        #region Comum

        public override void Dispose()
        {
            // Unhooks the handler added in the constructor before the base cleanup runs.
            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }

        #endregion
    }
}
