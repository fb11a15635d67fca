/*
 * Lists users and adds two commands to the base list screen. The sync command is enabled only when
 * a valid user with DigiWeb data is selected. It calls the DigiWeb authentication service
 * asynchronously. The print command asks for confirmation and then requests a new token for the
 * selected user. It then reloads that user and shows a badge report preview on the main thread.
 * Both commands show a loader that is hidden when the service task completes, whether or not it
 * failed.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Usuarios.Reports;
using Otus.Modulo.Usuarios.Views;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuarioListaViewModel : ListaReferenciaAtualizar<UsuarioDto, UsuarioViewModel,
        IUsuarioModuleService, Usuario>
    {
        private readonly IWService _service;

        public UsuarioListaViewModel(ISessao sessao, IWService service,
            IEntityAtivos<UsuarioDto, IUsuarioModuleService> ativos,
            IEntityInativos<UsuarioDto, IUsuarioModuleService> inativos)
            : base(sessao, typeof(UsuarioFichaAdicionarView).Name, typeof(UsuarioFichaAtualizarView).Name, service, ativos, inativos)
        {
            _service = service;
            ImprimirCommand = new DelegateCommand(Imprimir, true);
            SincronizarDigiWebCommand = new DelegateCommand(Sincronizar, PodeSincronizar);
        }

        /// <summary>
        /// Requires a list, a valid selection, and DigiWeb data that is not the null-object type.
        /// </summary>
        private bool PodeSincronizar()
        {
            return HelperObject.IsNotNull(Itens)
                && Itens.SelecionadoValido
                && HelperObject.IsNot<UsuarioDigiWebDtoNull>(Itens.Selecionado.Dto.DigiWeb);
        }

        private void Sincronizar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            _service
                .Canal<IUsuarioModuleService, Task>(service => service.AutenticarUsuarioDigiWebAsync(Itens.Selecionado.Dto.Id))
                .ContinueWith(task =>
                {
                    // The loader is hidden before checking the result, so it closes on failure as
                    // well as on success.
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma("Concluído!");
                    }
                });
        }

        private void Imprimir()
        {
            // The dialog warns that printing generates a new code. Any answer other than Yes
            // cancels before any service call.
            var mensagem = DialogoFactory.MostrarDialogoSimNao(@"Esse token servirá para autorizar uma " +
                                           @"ação que o usuário logado não possui permissão. Certifique-se de " +
                                           @"compartilhá-lo apenas com os usuários designados. " +
                                           "\n\n Para sua segurança um novo código é gerado ao imprimir. Confirmar?");
            if (mensagem != MessageBoxResult.Yes)
                return;

            LoaderProcessoService.MostrarLoader("Processando...");

            _service
                .Canal<IUsuarioModuleService, Task<UsuarioDto>>(service => service.GerarToken(Itens.Selecionado.Dto))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        // The refreshed DTO is fetched and the badge report is built and previewed
                        // inside the main-thread executor, using the DTO returned by GerarToken.
                        ThreadPrincipal.Executar(async () =>
                        {
                            var dto = await _service.Canal<IUsuarioModuleService, Task<UsuarioDto>>(service => service.AtualizarDtoAsync(task.Result));
                            var report = new Cracha(dto);
                            var rpt = report.Processar();
                            rpt.ShowPreviewDialog();
                        });

                    }
                });
        }

        public ICommand SincronizarDigiWebCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
    }
}
