/*
 * Runs the list screen of e-commerce synchronization records. The sync command asks about the
 * selected record, shows a loader and calls the module service's Executar through the service
 * channel. When that call finishes, the main thread hides the loader and either shows the error or
 * stamps the record's sync date and refreshes its row. The quantities command reloads one record
 * from the service and opens the quantity-sending form with it. A navigation parameter that holds
 * a dto starts a sync by itself.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Common.Entidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Prism.Regions;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoEcommerceListaViewModel : ListaReferencia<SincronizacaoEcommerceDto, SincronizacaoEcommerceViewModel, ISincronizacaoEcommerceModuleService, Module.SincronizacaoEcommerce>
    {
        /// <summary>
        /// The two view names passed to the base are the add and update forms for a record.
        /// </summary>
        public SincronizacaoEcommerceListaViewModel(ISessao sessao, IWService service, IEntityAtivos<SincronizacaoEcommerceDto, ISincronizacaoEcommerceModuleService> ativos, IEntityInativos<SincronizacaoEcommerceDto, ISincronizacaoEcommerceModuleService> inativos)
            : base(sessao, nameof(Views.SincronizacaoEcommerceFichaAdicionarView), nameof(Views.SincronizacaoEcommerceFichaAtualizarView), service, ativos, inativos)
        {
            SincronizarCommand = new AsyncCommand(SincronizarAsync, PodeSincronizar);
            EnviarQuantidadesCommand = new AsyncCommand<SincronizacaoEcommerceViewModel>(EnviarQuantidades, PodeEnviarQuantidades);
        }

        private bool PodeEnviarQuantidades(SincronizacaoEcommerceViewModel arg)
        {
            // Quantities can be sent only for a record whose DataSincronizacao is set, as
            // SincronizarAsync does after a successful sync; DateTime.MinValue marks a record with
            // no sync date.
            return HelperObject.IsNotNull(arg) && arg.Dto.DataSincronizacao != DateTime.MinValue;
        }

        private async Task EnviarQuantidades(SincronizacaoEcommerceViewModel arg)
        {
            // Fetches the record again through AtualizarDtoAsync, so the next form gets the
            // service's copy instead of the list row's.
            var dto = await _service.Canal<ISincronizacaoEcommerceModuleService, Task<SincronizacaoEcommerceDto>>(service => service.AtualizarDtoAsync(arg.Dto));
            // The "dto" key is the one
            // SincronizacaoQuantidadeEcommerceFichaViewModel.OnParametroInformado reads; the
            // navigation callback does nothing.
            Navegar("SincronizacaoQuantidadeEcommerceFichaView", result =>
            {
            }, new NavigationParameters
            {
                { "dto", dto }
            });
        }

        private bool PodeSincronizar()
        {
            // SincronizarAsync reads Itens.Selecionado without its own checks, so this guard must
            // hold before it runs.
            return Itens?.Data != null && Itens.SelecionadoValido;
        }

        private Task SincronizarAsync()
        {
            // Taken before the dialogs so the completion step stamps and refreshes this same dto.
            var dto = Itens.Selecionado.Dto;
            var dialogoResult = DialogoFactory.MostrarDialogoSimNao($"Deseja sincronizar '{dto.Descricao}' com o e-commerce?");
            // Any answer other than Yes returns a completed task, and the service is not called.
            if (dialogoResult != MessageBoxResult.Yes) return Task.CompletedTask;
            DialogoFactory.MostrarDialogoConfirma("As imagens serão processadas em background, este processo pode durar alguns minutos. Não finalize o Servidor ZenriZo enquanto o processo não estiver concluído.");
            LoaderProcessoService.MostrarLoader("Processando...");

            // The continuation runs whether Executar succeeds or fails, and its UI work goes
            // through ThreadPrincipal.Executar; the task returned is the continuation.
            return _service.Canal<ISincronizacaoEcommerceModuleService, Task>(service => service.Executar(dto.Id)).ContinueWith(task => ThreadPrincipal.Executar(() =>
            {
                LoaderProcessoService.EsconderLoader();
                // On failure the dto keeps its old sync date, so the quantities command stays as
                // it was.
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                dto.DataSincronizacao = DateTime.Now;
                Itens.Atualizar(dto);
                DialogoFactory.MostrarDialogoConfirma("Informações sincronizadas!");
            }));
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // The value is looked up under the type name "SincronizacaoEcommerceDto"; only its
            // presence counts, and the sync acts on the current selection.
            var value = navigationParameters[typeof(SincronizacaoEcommerceDto).Name] as SincronizacaoEcommerceDto;

            if (value != null && PodeSincronizar())
            {
                // Starts the same confirmation-driven sync through DormirAsync with 100 instead of
                // calling it at once.
                DormirAsync(100, x => SincronizarAsync());
            }
        }

        public System.Windows.Input.ICommand SincronizarCommand { get; set; }

        public ICommand<SincronizacaoEcommerceViewModel> EnviarQuantidadesCommand { get; set; }

        public override void Dispose()
        {
            SincronizarCommand = null;
            base.Dispose();
        }
    }
}
