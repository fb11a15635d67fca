/*
 * Drives the list screen of Mercado Livre ads. Each command reads the selected AnuncioDto, or the
 * whole loaded list, calls the Mercado Livre REST API through IMercadoLivreApiService, and saves
 * the changed DTO through the channel in _service before refreshing the grid on the UI thread.
 * Status commands (pause, activate, close, delete) send a status PUT and then copy the new status
 * into the DTO; synchronisation works the other way, copying status and remaining quantity from
 * the API into the DTO. Publishing first checks whether the seller account has the
 * user_product_seller tag: if it does and the ad has a variation grid, each variation becomes its
 * own item in a family; otherwise one item carrying embedded variations is created or updated.
 * Every send runs the GTIN, variation, size chart and family name checks first, and a failed check
 * shows its own dialog and stops the send.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Usuarios;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.AnunciosMercadoLivre.Views;
using Prism.Regions;

namespace Otus.Modulo.AnunciosMercadoLivre.ViewModels
{
    /// <summary>
    /// List view model for ads, built on ListaEntity with AnuncioDto rows. Apart from
    /// DuplicarCommand and ImportarMercadoLivreCommand, every command acts on the selected row's
    /// Dto, so each Pode* guard checks Itens and SelecionadoValido before it reads
    /// Itens.Selecionado.
    /// </summary>
    public class AnuncioMercadoLivreListaViewModel : ListaEntity<AnuncioDto,
        AnuncioMercadoLivreViewModel, IAnuncioMercadoLivreModuleService, AnuncioMercadoLivre>
    {
        /// <summary>
        /// Channel used to save ads (AtualizarAsync, AtualizarDtoAsync) and to read product data
        /// from IProdutoServicoModuleService.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// Mercado Livre API client. The Protected calls receive NavegarMercadoLivreModulo as their
        /// last argument; the Unprotected GET in the sync methods does not.
        /// </summary>
        private readonly IMercadoLivreApiService _mercadoLivreApiService;
        /// <summary>
        /// Attribute id that marks a size. ObterTamanhosTabelaMedidas and
        /// CriarItemVariacaoUserProducts compare it case-insensitively.
        /// </summary>
        private const string AtributoTamanho = "SIZE";
        /// <summary>
        /// Upper limit on the ad-level image URLs that CriarVariacoesAnuncio gives to a variation
        /// that has no image of its own.
        /// </summary>
        private const int MaximoImagensPorVariacao = 10;

        /// <summary>
        /// The names of the add and update form views go to the base class, which uses them to open
        /// the detail screen; Duplicar later reuses the add view through ViewAdicionarFicha. Each
        /// command pairs an action with its Pode* guard, which decides whether the button is
        /// enabled.
        /// </summary>
        public AnuncioMercadoLivreListaViewModel(IWService service, ISessao sessao, IMercadoLivreApiService mercadoLivreApiService, IEntityAtivos<AnuncioDto, IAnuncioMercadoLivreModuleService> ativos, IEntityInativos<AnuncioDto, IAnuncioMercadoLivreModuleService> inativos) : base(sessao, typeof(AnuncioMercadoLivreFichaAdicionarView).Name, typeof(AnuncioMercadoLivreFichaAtualizarView).Name, ativos, inativos)
        {
            _service = service;
            _mercadoLivreApiService = mercadoLivreApiService;
            SincronizarCommand = new AsyncCommand(Sincronizar, PodeSincronizar);
            SincronizarTudoCommand = new AsyncCommand(SincronizarTudo, PodeSincronizarTudo);
            AcessarAnuncioCommand = new DelegateCommand(AcessarAnuncio, PodeAcessarAnuncio);
            EnviarAnuncioCommand = new AsyncCommand(EnviarAnuncio, PodeEnviarAnuncio);
            EnviarTodosAnunciosCommand = new AsyncCommand(EnviarTodosAnuncios, PodeEnviarTodosAnuncios);
            PararAnuncioCommand = new AsyncCommand(PararAnuncio, PodePararAnuncio);
            AtivarAnuncioCommand = new AsyncCommand(AtivarAnuncio, PodeAtivarAnuncio);
            FecharAnuncioCommand = new AsyncCommand(FecharAnuncio, PodeFecharAnuncio);
            ExcluirAnuncioCommand = new AsyncCommand(ExcluirAnuncio, PodeExcluirAnuncio);
            ImportarMercadoLivreCommand = new DelegateCommand(ImportarMercadoLivre);
            ReativarParaNovoAnuncioCommand = new AsyncCommand(ReativarParaNovoAnuncio, PodeReativarParaNovoAnuncio);
            DuplicarCommand = new AsyncCommand(Duplicar, PodeDuplicar);
        }

        /// <summary>
        /// Opens the import screen with a fresh AnuncioMercadoLivreImportarViewModel. The Navigated
        /// subscription is added after the navigation request, so the handler catches a later
        /// navigation, such as the return to the list.
        /// </summary>
        private void ImportarMercadoLivre()
        {
            Navegar("AnuncioMercadoLivreImportarFichaView", navigationResult => { }
            , 
            new NavigationParameters
            {
                {typeof(AnuncioMercadoLivreImportarViewModel).Name, new AnuncioMercadoLivreImportarViewModel()}
            });
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        /// <summary>
        /// The handler removes itself before doing anything else, so it runs once per import no
        /// matter where that navigation led. It adds the imported DTO only when the navigation
        /// returned to AnuncioMercadoLivreListaView and carried an AnuncioDto under "DtoIncluir".
        /// Any other navigation ends the wait without adding anything.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            NavigationService.Navigated -= NavigationServiceOnNavigated;
            var dtoIncluir = regionNavigationEventArgs.NavigationContext.Parameters["DtoIncluir"] as AnuncioDto;
            if (regionNavigationEventArgs.Uri.OriginalString != typeof(AnuncioMercadoLivreListaView).Name || dtoIncluir == null) return;
            Adicionar(dtoIncluir);
        }
        /// <summary>
        /// Sync needs an ad that has already been published (permalink and Mercado Livre id both
        /// filled) and has not been deleted.
        /// </summary>
        private bool PodeSincronizar()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.Permalink) &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.IdMercadoLivre) &&
                   !Itens.Selecionado.Dto.Deletado;
        }

        /// <summary>
        /// Asks for confirmation, fetches the item from the API and maps its status. active becomes
        /// Ativo, closed becomes Finalizado, and paused and under_review both become
        /// PausadoEncerrado; any other status leaves dto.Status unchanged. The result is saved
        /// through AtualizarAnuncio.
        /// </summary>
        private async Task Sincronizar()
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                "O status e a quantidade serão atualizados de acordo com os dados atuais no Mercado Livre. Deseja Continuar?") != MessageBoxResult.Yes) return;

            var dto = Itens.Selecionado.Dto;

            var item = await _mercadoLivreApiService.GetUnprotectedAsync<Item>($"/items/{dto.IdMercadoLivre}");

            if (item.status.Equals(Status.active))
                dto.Status = StatusAnuncioMercadoLivre.Ativo;
            else if (item.status.Equals(Status.closed))
                dto.Status = StatusAnuncioMercadoLivre.Finalizado;
            else if (item.status.Equals(Status.paused))
                dto.Status = StatusAnuncioMercadoLivre.PausadoEncerrado;
            else if (item.status.Equals(Status.under_review))
                dto.Status = StatusAnuncioMercadoLivre.PausadoEncerrado;

            // Missing quantities count as zero. For example, initial_quantity 10 and sold_quantity
            // 3 give QuantidadeDisponivel 7, and initial null with sold 3 gives -3.
            var quantidadeInicialItem = item.initial_quantity ?? decimal.Zero;
            var quantidadeVendidaItem = item.sold_quantity ?? decimal.Zero;

            dto.QuantidadeDisponivel = quantidadeInicialItem - quantidadeVendidaItem;

            // A failure while saving is shown through HelperException inside the continuation.
            await AtualizarAnuncio(dto).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        /// <summary>
        /// Only asks for a valid selection, although SincronizarTudo goes through every loaded row
        /// and not just the selected one.
        /// </summary>
        private bool PodeSincronizarTudo()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;
        }

        /// <summary>
        /// Goes through the loaded rows one at a time, in order, and syncs each published,
        /// non-deleted ad the same way Sincronizar does.
        /// </summary>
        private async Task SincronizarTudo()
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                "Os status e quantidades serão atualizados de acordo com os dados atuais no Mercado Livre. Deseja Continuar?") != MessageBoxResult.Yes) return;

            var idsNaoSincronizados = new Lista<string>();
            var idsSincronizados = new Lista<string>();
            // The filter matches PodeSincronizar, so ads that were never published or were deleted
            // are left out completely and appear in neither result list.
            var listaSincronizavel = Itens.Data.Select(x => x.Dto).Where(x => !string.IsNullOrEmpty(x.Permalink) && !string.IsNullOrEmpty(x.IdMercadoLivre) && !x.Deletado);

            foreach (var itemMercadoLivreViewModel in listaSincronizavel)
            {
                // An exception from the GET or the save only records that ad's id as not synced,
                // and the loop moves on to the next ad.
                try
                {
                    var dto = itemMercadoLivreViewModel;
                    var item = await _mercadoLivreApiService.GetUnprotectedAsync<Item>($"/items/{dto.IdMercadoLivre}");

                    if (item.status.Equals(Status.active))
                        dto.Status = StatusAnuncioMercadoLivre.Ativo;
                    else if (item.status.Equals(Status.closed))
                        dto.Status = StatusAnuncioMercadoLivre.Finalizado;
                    else if (item.status.Equals(Status.paused))
                        dto.Status = StatusAnuncioMercadoLivre.PausadoEncerrado;
                    else if (item.status.Equals(Status.under_review))
                        dto.Status = StatusAnuncioMercadoLivre.PausadoEncerrado;

                    var quantidadeInicialItem = item.initial_quantity ?? decimal.Zero;
                    var quantidadeVendidaItem = item.sold_quantity ?? decimal.Zero;

                    dto.QuantidadeDisponivel = quantidadeInicialItem - quantidadeVendidaItem;

                    // Saves directly through the channel instead of AtualizarAnuncio, so the grid
                    // rows are not updated one by one; the search that runs after the loop reloads
                    // them all.
                    await _service.Canal(service => service.AtualizarAsync(dto));
                    idsSincronizados.Adicionar(dto.IdMercadoLivre);
                }
                catch (Exception)
                {
                    idsNaoSincronizados.Adicionar(itemMercadoLivreViewModel.IdMercadoLivre);
                }
            }

            // The summary dialog, the reload and the focus change touch the UI, so they are sent
            // to the main thread. The dialog appears only when at least one ad synced, and it
            // lists the failed ids when there are any. The search runs in every case.
            ThreadPrincipal.Executar(() =>
            {
                if (idsSincronizados.Itens.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($"Total de anúncios enviados: {idsSincronizados.Itens.Count}.\n {(idsNaoSincronizados.Itens.Any() ? $"Anúncios não enviados: {string.Join(", ", idsNaoSincronizados.Itens)}" : "")}");
                }
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
                ProcessMessages();
                RecuperarFoco();
            });
        }

        /// <summary>
        /// Opening the ad in the browser needs a permalink and an Ativo status, on top of the
        /// published and not-deleted conditions.
        /// </summary>
        private bool PodeAcessarAnuncio()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.Permalink) &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.IdMercadoLivre) &&
                   !Itens.Selecionado.Dto.Deletado &&
                   Itens.Selecionado.Dto.Status == StatusAnuncioMercadoLivre.Ativo;
        }

        /// <summary>
        /// Hands the permalink to Process.Start, which opens it with the system's default handler.
        /// </summary>
        private void AcessarAnuncio()
        {
            var dto = Itens.Selecionado.Dto;

            System.Diagnostics.Process.Start(dto.Permalink);
        }

        /// <summary>
        /// Deletion needs the ad to be Finalizado already, so an ad has to be closed before it can
        /// be deleted. It also needs the InteragirPlataforma permission.
        /// </summary>
        private bool PodeExcluirAnuncio()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.IdMercadoLivre) &&
                   !Itens.Selecionado.Dto.Deletado &&
                   Itens.Selecionado.Dto.Status == StatusAnuncioMercadoLivre.Finalizado &&
                   DadosSistema.VerificarPermissao<AnuncioMercadoLivre, InteragirPlataforma>();
        }

        /// <summary>
        /// Sends the Deleted status to the API, then marks the DTO as Finalizado, Deletado and
        /// inactive, and saves it. After this, every guard that checks !Deletado turns that command
        /// off for the ad.
        /// </summary>
        private async Task ExcluirAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao("O anúncio e todos os dados vinculados a ele serão excluídos do Mercado Livre. Deseja continuar?") !=
                MessageBoxResult.Yes) return;

            try
            {
                var dto = Itens.Selecionado.Dto;

                var statusDeleted = Status.Criar().Deleted();

                // The local fields are changed only after the PUT returns without throwing. If the
                // PUT throws, the catch shows the error and the DTO stays as it was.
                await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{dto.IdMercadoLivre}", statusDeleted, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);

                dto.Status = StatusAnuncioMercadoLivre.Finalizado;
                dto.Deletado = true;
                dto.Ativo = false;

                await AtualizarAnuncio(dto);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Uses the same conditions as deletion: a finalized, non-deleted ad that has a Mercado
        /// Livre id.
        /// </summary>
        private bool PodeReativarParaNovoAnuncio()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.IdMercadoLivre) &&
                   !Itens.Selecionado.Dto.Deletado &&
                   Itens.Selecionado.Dto.Status == StatusAnuncioMercadoLivre.Finalizado &&
                   DadosSistema.VerificarPermissao<AnuncioMercadoLivre, InteragirPlataforma>();
        }

        /// <summary>
        /// Changes only local data, with no API call. Clearing IdMercadoLivre and Permalink and
        /// setting Ativo means the next EnviarAnuncio takes the CadastrarAnuncioMercadoLivre path
        /// and publishes the ad as a new item.
        /// </summary>
        private async Task ReativarParaNovoAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Excluir dados do anúncio anterior e permitir anunciá-lo como um novo item?") != MessageBoxResult.Yes)
                return;

            try
            {
                var dto = Itens.Selecionado.Dto;

                dto.Status = StatusAnuncioMercadoLivre.Ativo;
                dto.IdMercadoLivre = string.Empty;
                dto.Permalink = string.Empty;

                await AtualizarAnuncio(dto);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Closing is allowed from any status except Finalizado.
        /// </summary>
        private bool PodeFecharAnuncio()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.IdMercadoLivre) &&
                   !Itens.Selecionado.Dto.Deletado &&
                   Itens.Selecionado.Dto.Status != StatusAnuncioMercadoLivre.Finalizado &&
                   DadosSistema.VerificarPermissao<AnuncioMercadoLivre, InteragirPlataforma>();
        }

        /// <summary>
        /// Sends a closed status PUT, and only after it succeeds records Finalizado locally. That
        /// enables Excluir and Reativar and turns off Fechar, Parar and Ativar for this ad.
        /// </summary>
        private async Task FecharAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Ao fechar o anúncio, ele ficará indisponível para compradores no Mercado Livre. Deseja continuar?") !=
                MessageBoxResult.Yes) return;

            try
            {
                var dto = Itens.Selecionado.Dto;

                var statusClosed = Status.Criar().ComStatus(Status.closed);

                await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{dto.IdMercadoLivre}", statusClosed, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);

                dto.Status = StatusAnuncioMercadoLivre.Finalizado;

                await AtualizarAnuncio(dto);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Activation is offered only for a paused ad, which is the reverse of PararAnuncio.
        /// </summary>
        private bool PodeAtivarAnuncio()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.IdMercadoLivre) &&
                   !Itens.Selecionado.Dto.Deletado &&
                   Itens.Selecionado.Dto.Status == StatusAnuncioMercadoLivre.PausadoEncerrado &&
                   DadosSistema.VerificarPermissao<AnuncioMercadoLivre, InteragirPlataforma>();
        }

        /// <summary>
        /// Sends an active status PUT and then sets Ativo locally, which enables Parar, Acessar,
        /// Enviar and editing again.
        /// </summary>
        private async Task AtivarAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                    "Ao ativar o anúncio, ele ficará disponível para compradores no Mercado Livre. Deseja continuar?") !=
                MessageBoxResult.Yes) return;

            try
            {
                var dto = Itens.Selecionado.Dto;

                var statusActive = Status.Criar().ComStatus(Status.active);

                await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{dto.IdMercadoLivre}", statusActive, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);

                dto.Status = StatusAnuncioMercadoLivre.Ativo;

                await AtualizarAnuncio(dto);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Pausing is offered only for an active ad.
        /// </summary>
        private bool PodePararAnuncio()
        {
            return HelperObject.IsNotNull(Itens) &&
                   Itens.SelecionadoValido &&
                   !string.IsNullOrEmpty(Itens.Selecionado.Dto.IdMercadoLivre) &&
                   !Itens.Selecionado.Dto.Deletado &&
                   Itens.Selecionado.Dto.Status == StatusAnuncioMercadoLivre.Ativo &&
                   DadosSistema.VerificarPermissao<AnuncioMercadoLivre, InteragirPlataforma>();
        }

        /// <summary>
        /// Sends a paused status PUT and records PausadoEncerrado, the status that
        /// PodeAtivarAnuncio checks for.
        /// </summary>
        private async Task PararAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao(
                    "Ao parar o anúncio, ele ficará indisponível para compradores no Mercado Livre. Você poderá ativá-lo novamente quando quiser. Deseja continuar?") !=
                MessageBoxResult.Yes) return;

            try
            {
                var dto = Itens.Selecionado.Dto;

                var statusPaused = Status.Criar().ComStatus(Status.paused);

                await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{dto.IdMercadoLivre}", statusPaused, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);

                dto.Status = StatusAnuncioMercadoLivre.PausadoEncerrado;

                await AtualizarAnuncio(dto);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Only asks for a valid selection and the permission; the rows actually sent are chosen
        /// inside EnviarTodosAnuncios.
        /// </summary>
        private bool PodeEnviarTodosAnuncios()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   DadosSistema.VerificarPermissao<AnuncioMercadoLivre, InteragirPlataforma>();
        }

        /// <summary>
        /// Sends every loaded Ativo ad, whether or not it is selected. Ads that have a Mercado
        /// Livre id are updated and ads without one are created.
        /// </summary>
        private async Task EnviarTodosAnuncios()
        {
            try
            {
                // The query is deferred, so it is evaluated when the foreach starts, after the
                // user confirms the dialog.
                var list = Itens.Data.Select(x => x.Dto).Where(x => x.Status == StatusAnuncioMercadoLivre.Ativo);
                if (DialogoFactory.MostrarDialogoSimNao("Anúncios já enviados para o Mercado Livre serão atualizados. Deseja continuar?") ==
                    MessageBoxResult.Yes)
                {

                    var idsNaoSincronizados = new Lista<string>();
                    var idsSincronizados = new Lista<string>();
                    foreach (var anuncio in list)
                    {
                        // A failure affects only the current ad: its id goes to the failure list
                        // and the loop continues. For an ad that was never published, the recorded
                        // id may be empty.
                        try
                        {
                            if (!string.IsNullOrEmpty(anuncio.IdMercadoLivre))
                            {
                                await AtualizarAnuncioMercadoLivre(anuncio);
                                idsSincronizados.Adicionar(anuncio.IdMercadoLivre);
                            }
                            else
                            {
                                await CadastrarAnuncioMercadoLivre(anuncio);
                                // CadastrarAnuncioMercadoLivre sets IdMercadoLivre on success, so
                                // the id added here is the new one. If a validation stopped the
                                // send, the id is still empty.
                                idsSincronizados.Adicionar(anuncio.IdMercadoLivre);
                            }
                        }
                        catch (Exception)
                        {
                            idsNaoSincronizados.Adicionar(anuncio.IdMercadoLivre);
                        }
                    }

                    // Same wrap-up as SincronizarTudo: a summary when at least one ad succeeded,
                    // then a search reload and a focus change, all on the main thread.
                    ThreadPrincipal.Executar(() =>
                    {
                        if (idsSincronizados.Itens.Any())
                        {
                        DialogoFactory.MostrarDialogoConfirma($"Total de anúncios enviados: {idsSincronizados.Itens.Count}.\n {(idsNaoSincronizados.Itens.Any() ? $"Anúncios não enviados: {string.Join(", ", idsNaoSincronizados.Itens)}" : "")}");
                        }
                        Pesquisa.Contexto.PesquisarCommand.Execute(1);
                        ProcessMessages();
                        RecuperarFoco();
                    });
                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Sending is enabled only for an Ativo ad, and EnviarAnuncio checks this guard again
        /// before updating.
        /// </summary>
        private bool PodeEnviarAnuncio()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido
                   && Itens.Selecionado.Dto.Status == StatusAnuncioMercadoLivre.Ativo
                   && DadosSistema.VerificarPermissao<AnuncioMercadoLivre, InteragirPlataforma>();
        }

        /// <summary>
        /// Creates the ad on Mercado Livre without a prompt when it has no id yet. When it already
        /// has an id, it asks before sending an update.
        /// </summary>
        private async Task EnviarAnuncio()
        {
            try
            {
                var dto = Itens.Selecionado.Dto;

                if (!string.IsNullOrEmpty(dto.IdMercadoLivre))
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Este anúncio já foi enviado para o Mercado Livre. Deseja enviar uma atualização?") == MessageBoxResult.Yes)
                    {
                        // The guard is checked again after the modal dialog closes, and the update
                        // is skipped if it now returns false.
                        if (!PodeEnviarAnuncio()) return;
                        await AtualizarAnuncioMercadoLivre(dto);
                    }
                }
                else
                {
                    await CadastrarAnuncioMercadoLivre(dto);
                }
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Publishes a new ad. The steps are: optionally refresh quantity and price from the
        /// product record, fetch the seller to see which publishing model applies, run the checks,
        /// then post either one item or a family of items. The checks run after the seller request,
        /// so a failed check still costs that call.
        /// </summary>
        private async Task CadastrarAnuncioMercadoLivre(AnuncioDto dto)
        {
            // When the ad takes its data from the linked product, quantity comes from the stock's
            // QuantidadeSaldo and price from PrecoVendaVigente. The update path reads
            // Estoque.Quantidade instead. Both values overwrite what is in the DTO.
            if (dto.UtilizarInformacaoCadastroSincronismo && !HelperString.IsNullOrEmpty(dto.ProdutoServicoEmpresaReferencia))
            {
                var produtoServicoEmpresaDto = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service =>
                    service.ObterProdutoServicoEmpresaPorId(dto.ProdutoServicoEmpresaReferencia)).FirstOrDefault();
                dto.QuantidadeDisponivel = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.QuantidadeSaldo;
                dto.Preco = produtoServicoEmpresaDto.Preco.PrecoVendaVigente;
            }

            // Turns the ad's stored attributes into API attributes. The same list is used for the
            // single item and, in the family path, as the base for each variation's item.
            var atributos = dto.Atributos
                .Select(atributo => ItemAttribute
                    .Criar().ComId(atributo.Id).ComValueName(atributo.ValueName).ComValueId(atributo.ValueId)).ToListEmptyWhenNull();

            var idUsuarioMercadoLivre = _mercadoLivreApiService.GetSellerId();
            var user = await _mercadoLivreApiService.GetProtectedAsync<UserResponse>($"/users/{idUsuarioMercadoLivre}", Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);
            // True when the seller's tags include user_product_seller. That sends grid ads to the
            // family path and removes the title from single items.
            var userProducts = UsaUserProducts(user);

            // The checks run in this order. Each one shows its own dialog when it fails, and the
            // method returns without an exception, so callers that count results treat the return
            // as a success.
            if (!ValidarGtin(dto))
            {
                return;
            }

            if (!ValidarVariacoes(dto))
            {
                return;
            }

            if (!ValidarTabelaMedidas(dto))
            {
                return;
            }

            // The family name is required only on accounts that use the user products model.
            if (userProducts && !ValidarNomeFamilia(dto))
            {
                return;
            }

            // With user products, a grid ad becomes one item per variation and is published by
            // CadastrarFamiliaUserProducts; the single-item code below is skipped.
            if (userProducts && dto.PossuiGrade)
            {
                await CadastrarFamiliaUserProducts(dto, atributos);
                return;
            }

            // Starts from the shared item built by CriarItemAnuncio and adds the fields that are
            // sent only on creation: category, condition ("new" or "used"), listing type (null
            // when empty) and attributes.
            var item = CriarItemAnuncio(dto)
                .ComCategoryId(dto.CategoriaId)
                .ComCondition(dto.Novo ? "new" : "used")
                .ComListingTypeId(HelperString.IsEmptyUseNull(dto.TipoAnuncioId))
                .ComAttributes(atributos);

            // On user product accounts, the buying mode follows Classificado, the family name is
            // set and the title is cleared.
            if (userProducts) { item.SetarBuyingMode(dto.Classificado); item.SetarFamilyName(dto.NomeFamilia); item.LimparTitle(); }

            // Normalises CRLF and lone CR to LF and removes soft hyphens (U+00AD) before the text
            // is sent as plain text.
            var descricao = Description.Criar().ComPlainText(dto.Descricao.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\u00AD", ""));

            // The description is posted separately, after the item, because its URL needs the id
            // that the item POST returns.
            item = await _mercadoLivreApiService.PostProtectedAsync<Item>("/items", item, Enumerable.Empty<KeyValuePair<string, string>>(), ()=>NavegarMercadoLivreModulo());
            await _mercadoLivreApiService.PostProtectedAsync<Item>($"/items/{item.id}/description", descricao, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);

            dto.IdMercadoLivre = item.id;
            dto.Permalink = item.permalink;

            // Copies the variation ids that Mercado Livre assigned into the local variations
            // before saving, so later updates can refer to them.
            GravarVariacoesDoRetorno(dto, item);

            await AtualizarAnuncio(dto);
        }

        /// <summary>
        /// Matches each local variation to one in the API response and stores the returned
        /// variation id and the item permalink. Local variations with no match, or whose match has
        /// no id, keep their current values. An empty response changes nothing.
        /// </summary>
        private static void GravarVariacoesDoRetorno(AnuncioDto dto, Item item)
        {
            var retornadas = item.variations.ToListEmptyWhenNull();
            if (!retornadas.Any()) return;

            foreach (var variacao in dto.Variacoes.ToListEmptyWhenNull())
            {
                var variacaoRetornada = ObterVariacaoRetornada(retornadas, variacao);
                if (variacaoRetornada == null) continue;
                if (variacaoRetornada.id.HasValue)
                {
                    variacao.IdVariacaoMercadoLivre = variacaoRetornada.id.Value;
                    variacao.Permalink = item.permalink.ToStringEmptyWhenNull();
                }
            }
        }

        /// <summary>
        /// Tries a SKU match first: a returned variation whose SELLER_SKU attribute (id compared
        /// case-insensitively) equals the local Sku exactly. If none matches, it takes the first
        /// returned variation that shares any attribute combination with the local one, with the
        /// same id and a value name equal ignoring case. A single shared combination is enough.
        /// </summary>
        private static Variation ObterVariacaoRetornada(System.Collections.Generic.List<Variation> retornadas, VariacaoDto variacao)
        {
            var porSku = retornadas.FirstOrDefault(x => x.attributes.ToListEmptyWhenNull().Any(atributo => "SELLER_SKU".Equals(atributo.id, System.StringComparison.OrdinalIgnoreCase) && !variacao.Sku.IsNullOrEmpty() && variacao.Sku.Equals(atributo.value_name)));
            if (porSku != null) return porSku;
            return retornadas.FirstOrDefault(x => x.attribute_combinations.ToListEmptyWhenNull().Any(combinacao => variacao.Combinacoes.ToListEmptyWhenNull().Any(salva => salva.AtributoId.Equals(combinacao.id) && !salva.ValueName.IsNullOrEmpty() && salva.ValueName.Equals(combinacao.value_name, System.StringComparison.OrdinalIgnoreCase))));
        }

        /// <summary>
        /// Missing tags count as an empty list, so the method returns false.
        /// </summary>
        private static bool UsaUserProducts(UserResponse user)
        {
            return user.tags.ToListEmptyWhenNull().Contains("user_product_seller");
        }

        /// <summary>
        /// Groups failures by error message, so variations that failed for the same reason share
        /// one block. For example, (P, "erro A"), (M, "erro A") and (G, "erro B\nerro C") give "P,
        /// M:" followed by "- erro A", and "G:" followed by "- erro B" and "- erro C". Blocks are
        /// separated by blank lines and the text starts with two newlines so it can be appended to
        /// a summary. No failures give an empty string.
        /// </summary>
        private static string DescreverFalhasPublicacao(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, string>> falhas)
        {
            var linhas = falhas.ToListEmptyWhenNull()
                .GroupBy(falha => falha.Value)
                .Select(grupo =>
                {
                    var variacoes = string.Join(", ", grupo.Select(falha => falha.Key));
                    var detalhes = grupo.Key.ToStringEmptyWhenNull().Split(new string[] { System.Environment.NewLine, "\n" }, System.StringSplitOptions.RemoveEmptyEntries).Select(linha => $"- {linha.Trim()}");
                    return $"{variacoes}:{System.Environment.NewLine}{string.Join(System.Environment.NewLine, detalhes)}";
                })
                .ToList();
            return linhas.Any() ? System.Environment.NewLine + System.Environment.NewLine + string.Join(System.Environment.NewLine + System.Environment.NewLine, linhas) : string.Empty;
        }

        /// <summary>
        /// Builds a map from size chart row id to that row's size text. It returns an empty map
        /// when the ad has no chart id or the API returns no chart.
        /// </summary>
        private async Task<System.Collections.Generic.IDictionary<string, string>> ObterTamanhosTabelaMedidas(AnuncioDto dto)
        {
            var tamanhos = new System.Collections.Generic.Dictionary<string, string>();
            if (dto.TabelaMedidasId.IsNullOrEmpty()) return tamanhos;
            var chart = await _mercadoLivreApiService.GetProtectedAsync<Chart>($"/catalog/charts/{dto.TabelaMedidasId}", Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);
            if (chart == null) return tamanhos;
            foreach (var linha in chart.rows.ToListEmptyWhenNull())
            {
                var temTamanho = linha.attributes.ToListEmptyWhenNull().Any(x => AtributoTamanho.Equals(x.id, System.StringComparison.OrdinalIgnoreCase));
                // Uses the SIZE attribute when the row has one and falls back to the chart's main
                // attribute otherwise.
                var valor = linha.ValorPrincipal(temTamanho ? AtributoTamanho : chart.main_attribute_id);
                // Rows with no id or no value are skipped, and when the same row id appears twice,
                // the first one is kept.
                if (!linha.id.IsNullOrEmpty() && !valor.IsNullOrEmpty() && !tamanhos.ContainsKey(linha.id)) tamanhos.Add(linha.id, valor);
            }
            return tamanhos;
        }

        /// <summary>
        /// Looks up the size for the variation's chart row. A null map, a missing row id or an
        /// unknown row all give an empty string, and callers then leave the SIZE attribute alone.
        /// </summary>
        private static string TamanhoDaLinhaTabelaMedidas(VariacaoDto variacao, System.Collections.Generic.IDictionary<string, string> tamanhos)
        {
            if (tamanhos == null || variacao.LinhaTabelaMedidasId.IsNullOrEmpty()) return string.Empty;
            string tamanho;
            return tamanhos.TryGetValue(variacao.LinhaTabelaMedidasId, out tamanho) ? tamanho : string.Empty;
        }

        /// <summary>
        /// Fails only when the ad is marked as a grid product but has no saved variations.
        /// </summary>
        private static bool ValidarVariacoes(AnuncioDto dto)
        {
            if (!dto.PossuiGrade || dto.Variacoes.ToListEmptyWhenNull().Any())
            {
                return true;
            }

            DialogoFactory.MostrarDialogoConfirma(
                "Este anúncio é de um produto com grade, mas não tem nenhuma variação gravada." + Environment.NewLine +
                "Abra o anúncio e veja a aba Variações: se o Mercado Livre não aceitar variações na categoria escolhida, troque a categoria na aba Categoria ou publique o produto sem grade." + Environment.NewLine +
                "Depois de relacionar as variações, grave o anúncio antes de enviar.");
            return false;
        }

        /// <summary>
        /// Fails only when all three hold: the ad has a grid, the category requires a size chart,
        /// and no chart has been chosen.
        /// </summary>
        private static bool ValidarTabelaMedidas(AnuncioDto dto)
        {
            if (!dto.PossuiGrade || !dto.ExigeTabelaMedidas || !dto.TabelaMedidasId.IsNullOrEmpty())
            {
                return true;
            }

            DialogoFactory.MostrarDialogoConfirma(
                "Nenhuma tabela de medidas selecionada." + Environment.NewLine +
                "Abra o anúncio, vá até a aba Variações, escolha a tabela de medidas, relacione as linhas e grave antes de enviar." + Environment.NewLine +
                "Se o campo da tabela estiver vazio, a mensagem na própria aba explica o motivo.");
            return false;
        }

        /// <summary>
        /// Finds the attribute whose id is GTIN, compared case-insensitively, and trims its value.
        /// A missing or blank GTIN passes, so only a filled-in invalid code stops the send.
        /// </summary>
        private static bool ValidarGtin(AnuncioDto dto)
        {
            var atributoGtin = dto.Atributos.ToListEmptyWhenNull().FirstOrDefault(x =>
                HelperString.ToStringEmptyWhenNull(x.Id).Equals("GTIN", StringComparison.OrdinalIgnoreCase));
            var gtin = atributoGtin == null ? string.Empty : HelperString.ToStringEmptyWhenNull(atributoGtin.ValueName).Trim();
            if (HelperString.IsNullOrEmpty(gtin) || GtinValido(gtin))
            {
                return true;
            }

            DialogoFactory.MostrarDialogoConfirma(
                $"O código '{gtin}' informado em GTIN não é um código de barras válido.\n" +
                "O Mercado Livre aceita EAN/UPC com 8, 12, 13 ou 14 dígitos numéricos.\n" +
                "Corrija na aba Categoria ou deixe o campo em branco.");
            return false;
        }

        /// <summary>
        /// Standard GS1 check digit. Only digits and lengths of 8, 12, 13 or 14 are accepted. Going
        /// right to left over every digit except the last, weights alternate 3, 1, 3, and so on.
        /// For "12345670", the sum is 7·3+6+5·3+4+3·3+2+1·3 = 60, so the check digit is (10 − 0) %
        /// 10 = 0, which matches the final 0.
        /// </summary>
        private static bool GtinValido(string valor)
        {
            if (!valor.All(char.IsDigit))
            {
                return false;
            }
            if (valor.Length != 8 && valor.Length != 12 && valor.Length != 13 && valor.Length != 14)
            {
                return false;
            }
            var soma = 0;
            var fator = 3;
            for (var i = valor.Length - 2; i >= 0; i--)
            {
                soma += (int)(valor[i] - '0') * fator;
                fator = fator == 3 ? 1 : 3;
            }
            // The outer % 10 turns a remainder of zero into check digit 0 instead of 10.
            var verificador = (10 - soma % 10) % 10;
            return verificador == valor[valor.Length - 1] - '0';
        }

        /// <summary>
        /// Classified ads are exempt; any other ad needs a family name.
        /// </summary>
        private static bool ValidarNomeFamilia(AnuncioDto dto)
        {
            if (dto.Classificado || !HelperString.IsNullOrEmpty(dto.NomeFamilia))
            {
                return true;
            }
            DialogoFactory.MostrarDialogoConfirma("Informe o 'Nome de família' na aba Anúncio. O Mercado Livre exige esse campo para a sua conta.");
            return false;
        }

        /// <summary>
        /// Publishes each variation as its own item in the family and goes on after a failure. The
        /// first variation that succeeds supplies the ad's own id and permalink, and the ad is
        /// saved only if at least one succeeded. A summary listing successes and grouped failures
        /// is shown in every case.
        /// </summary>
        private async Task CadastrarFamiliaUserProducts(AnuncioDto dto, System.Collections.Generic.IEnumerable<ItemAttribute> atributosAnuncio)
        {
            var descricao = Description.Criar().ComPlainText(dto.Descricao.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\u00AD", ""));
            var variacoes = dto.Variacoes.ToListEmptyWhenNull();
            var gerados = new System.Collections.Generic.List<VariacaoDto>();
            var falhas = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            // The chart is read once, before the loop, and the same size map is used for every
            // variation.
            var tamanhos = await ObterTamanhosTabelaMedidas(dto);

            foreach (var variacao in variacoes)
            {
                try
                {
                    var item = CriarItemVariacaoUserProducts(dto, variacao, atributosAnuncio, tamanhos);
                    item = await _mercadoLivreApiService.PostProtectedAsync<Item>("/items", item, Enumerable.Empty<KeyValuePair<string, string>>(), ()=>NavegarMercadoLivreModulo());
                    await _mercadoLivreApiService.PostProtectedAsync<Item>($"/items/{item.id}/description", descricao, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);
                    // The id and permalink are set on the VariacaoDto inside dto.Variacoes, so
                    // they are saved when AtualizarAnuncio sends the DTO.
                    variacao.IdItemMercadoLivre = item.id.ToStringEmptyWhenNull();
                    variacao.Permalink = item.permalink.ToStringEmptyWhenNull();
                    gerados.Add(variacao);
                }
                catch (System.Exception excecaoVariacao)
                {
                    falhas.Add(new System.Collections.Generic.KeyValuePair<string, string>(variacao.Nome, excecaoVariacao.GetBaseException().Message));
                }
            }

            var primeira = gerados.FirstOrDefault();
            if (primeira != null)
            {
                dto.IdMercadoLivre = primeira.IdItemMercadoLivre;
                dto.Permalink = primeira.Permalink;
                await AtualizarAnuncio(dto);
            }

            DialogoFactory.MostrarDialogoConfirma(
                $"{gerados.Count} de {variacoes.Count} variação(ões) publicada(s) na família '{dto.NomeFamilia}'." + DescreverFalhasPublicacao(falhas),
                false,
                HorizontalAlignment.Left);
        }

        /// <summary>
        /// Builds one standalone item for a variation. It keeps the ad attributes that none of the
        /// variation's combinations override, adds the combinations, the SKU, the chart id and row
        /// id when present, and a SIZE taken from the chart row, which replaces any existing SIZE
        /// attribute. Price and quantity come from the variation; images, warranty, category and
        /// condition come from the ad. The title is cleared and the family name is set.
        /// </summary>
        private Item CriarItemVariacaoUserProducts(AnuncioDto dto, VariacaoDto variacao, System.Collections.Generic.IEnumerable<ItemAttribute> atributosAnuncio, System.Collections.Generic.IDictionary<string, string> tamanhosTabelaMedidas)
        {
            var atributos = atributosAnuncio.ToListEmptyWhenNull()
                .Where(x => variacao.Combinacoes.ToListEmptyWhenNull().All(c => c.AtributoId != x.id))
                .ToList();
            atributos.AddRange(variacao.Combinacoes.ToListEmptyWhenNull()
                .Select(combinacao => ItemAttribute.Criar().ComId(combinacao.AtributoId).ComValueName(combinacao.ValueName).ComValueId(combinacao.ValueId)));
            atributos.Add(ItemAttribute.Criar().ComId("SELLER_SKU").ComValueName(variacao.Sku));

            if (!HelperString.IsNullOrEmpty(dto.TabelaMedidasId))
            {
                atributos.Add(ItemAttribute.Criar().ComId("SIZE_GRID_ID").ComValueName(dto.TabelaMedidasId));
            }

            if (!HelperString.IsNullOrEmpty(variacao.LinhaTabelaMedidasId))
            {
                atributos.Add(ItemAttribute.Criar().ComId("SIZE_GRID_ROW_ID").ComValueName(variacao.LinhaTabelaMedidasId));
            }

            var tamanho = TamanhoDaLinhaTabelaMedidas(variacao, tamanhosTabelaMedidas);
            if (!HelperString.IsNullOrEmpty(tamanho))
            {
                atributos.RemoveAll(x => AtributoTamanho.Equals(x.id, StringComparison.OrdinalIgnoreCase));
                atributos.Add(ItemAttribute.Criar().ComId(AtributoTamanho).ComValueName(tamanho));
            }

            // Warranty time is sent as amount and unit joined by a space.
            var saleTerms = new System.Collections.Generic.List<SaleTerm> {
                SaleTerm.Criar().ComId("WARRANTY_TYPE").ComValueName(dto.Garantia.TipoGarantia),
                SaleTerm.Criar().ComId("WARRANTY_TIME").ComValueName($"{dto.Garantia.TempoGarantia} {dto.Garantia.TipoTempoGarantia}")
            };

            var itemVariacao = Item.Criar()
                .ComAvailableQuantity(variacao.QuantidadeDisponivel)
                .ComPictures(dto.Imagens.Select(img => Picture.Criar().ComSource(img.Url)))
                .ComPrice(variacao.Preco)
                .ComSaleTerms(saleTerms)
                .ComCurrencyId(Item.currencyBrl)
                .ComStatus(Status.active)
                .ComCategoryId(dto.CategoriaId)
                .ComCondition(dto.Novo ? "new" : "used")
                .ComListingTypeId(HelperString.IsEmptyUseNull(dto.TipoAnuncioId))
                .ComAttributes(atributos);
            itemVariacao.SetarBuyingMode(dto.Classificado);
            itemVariacao.SetarFamilyName(dto.NomeFamilia);
            itemVariacao.LimparTitle();
            return itemVariacao;
        }

        /// <summary>
        /// Returns the text with CR and CRLF turned into LF, every control character except LF
        /// removed, surrogate code units (characters outside the BMP) removed, and diacritics
        /// removed: "ação" becomes "acao". The text stays in decomposed form minus the marks, and
        /// it is trimmed. Null or whitespace-only input gives an empty string.
        /// </summary>
        public static string SanitizarDescricaoPlainText(string textoOriginal)
        {
            if (string.IsNullOrWhiteSpace(textoOriginal))
                return string.Empty;

            textoOriginal = textoOriginal.Replace("\r\n", "\n").Replace("\r", "\n");

            var semControle = new StringBuilder();

            foreach (var caractere in textoOriginal)
            {
                // Because of operator precedence, this keeps a character when it is LF, or when it
                // is neither a control character nor a surrogate. Tabs count as control characters
                // and are dropped.
                if (caractere == '\n' || !char.IsControl(caractere) && !char.IsSurrogate(caractere))
                    semControle.Append(caractere);
            }

            var normalizado = new string(semControle.ToString()
                .Normalize(NormalizationForm.FormD)
                .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark)
                .ToArray());

            return normalizado.Trim();
        }

        /// <summary>
        /// Updates an ad that is already published. It runs the same product refresh, seller lookup
        /// and checks as the create path, then either updates each item of a user products family
        /// or PUTs the single item and its description.
        /// </summary>
        private async Task AtualizarAnuncioMercadoLivre(AnuncioDto dto)
        {
            if (dto.UtilizarInformacaoCadastroSincronismo && !HelperString.IsNullOrEmpty(dto.ProdutoServicoEmpresaReferencia))
            {
                var produtoServicoEmpresaDto = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service =>
                    service.ObterProdutoServicoEmpresaPorId(dto.ProdutoServicoEmpresaReferencia)).FirstOrDefault();
                dto.QuantidadeDisponivel = produtoServicoEmpresaDto.ProdutoEmpresa.Estoque.Quantidade;
                dto.Preco = produtoServicoEmpresaDto.Preco.PrecoVendaVigente;
            }

            var descricao = Description.Criar().ComPlainText(dto.Descricao.Replace("\r\n", "\n").Replace("\r", "\n").Replace("\u00AD", ""));

            var idUsuarioMercadoLivre = _mercadoLivreApiService.GetSellerId();
            var user = await _mercadoLivreApiService.GetProtectedAsync<UserResponse>($"/users/{idUsuarioMercadoLivre}", Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);
            var userProducts = UsaUserProducts(user);

            if (!ValidarGtin(dto))
            {
                return;
            }

            if (!ValidarVariacoes(dto))
            {
                return;
            }

            if (!ValidarTabelaMedidas(dto))
            {
                return;
            }

            if (userProducts && !ValidarNomeFamilia(dto))
            {
                return;
            }

            if (userProducts && dto.PossuiGrade)
            {
                await AtualizarFamiliaUserProducts(dto, descricao);
                return;
            }

            // The single item in the update is built without category, condition, listing type or
            // attributes; those are set only on creation. Grid ads send their variations with the
            // ids stored earlier.
            var item = CriarItemAnuncio(dto);

            if (userProducts) { item.LimparTitle(); }

            var atualizado = await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{dto.IdMercadoLivre}", item, Enumerable.Empty<KeyValuePair<string, string>>(), ()=>NavegarMercadoLivreModulo());
            // The description is PUT to a separate endpoint with api_version=2, and it is sent
            // even if the item PUT returned null.
            await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{dto.IdMercadoLivre}/description?api_version=2", descricao, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);

            // Without a response there are no variation ids to map, so the local record is not
            // saved.
            if (atualizado == null)
            {
                return;
            }

            GravarVariacoesDoRetorno(dto, atualizado);
            await AtualizarAnuncio(dto);
        }

        /// <summary>
        /// Goes through each variation: one that has no item id is created (POST item, then
        /// description) and counted as new, and one that has an id gets its item and description
        /// replaced. A failure is recorded under the variation's name and the loop continues.
        /// </summary>
        private async Task AtualizarFamiliaUserProducts(AnuncioDto dto, Description descricao)
        {
            var atributos = dto.Atributos.Select(atributo => ItemAttribute
                .Criar().ComId(atributo.Id).ComValueName(atributo.ValueName).ComValueId(atributo.ValueId)).ToListEmptyWhenNull();

            var atualizadas = 0;
            var novas = new System.Collections.Generic.List<VariacaoDto>();
            var falhas = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>();
            var tamanhos = await ObterTamanhosTabelaMedidas(dto);

            foreach (var variacao in dto.Variacoes.ToListEmptyWhenNull())
            {
                try
                {
                    var item = CriarItemVariacaoUserProducts(dto, variacao, atributos, tamanhos);

                    if (HelperString.IsNullOrEmpty(variacao.IdItemMercadoLivre))
                    {
                        item = await _mercadoLivreApiService.PostProtectedAsync<Item>("/items", item, Enumerable.Empty<KeyValuePair<string, string>>(), ()=>NavegarMercadoLivreModulo());
                        await _mercadoLivreApiService.PostProtectedAsync<Item>($"/items/{item.id}/description", descricao, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);
                        variacao.IdItemMercadoLivre = item.id.ToStringEmptyWhenNull();
                        variacao.Permalink = item.permalink.ToStringEmptyWhenNull();
                        novas.Add(variacao);
                    }
                    else
                    {
                        await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{variacao.IdItemMercadoLivre}", item, Enumerable.Empty<KeyValuePair<string, string>>(), ()=>NavegarMercadoLivreModulo());
                        await _mercadoLivreApiService.PutProtectedAsync<Item>($"/items/{variacao.IdItemMercadoLivre}/description?api_version=2", descricao, Enumerable.Empty<KeyValuePair<string, string>>(), NavegarMercadoLivreModulo);
                        atualizadas++;
                    }
                }
                catch (System.Exception excecaoVariacao)
                {
                    falhas.Add(new System.Collections.Generic.KeyValuePair<string, string>(variacao.Nome, excecaoVariacao.GetBaseException().Message));
                }
            }

            // The ad is saved again only when new items were created, because updates do not
            // change any local id.
            if (novas.Any())
            {
                await AtualizarAnuncio(dto);
            }

            DialogoFactory.MostrarDialogoConfirma(
                $"{atualizadas} variação(ões) atualizada(s) e {novas.Count} publicada(s) na família '{dto.NomeFamilia}'." + DescreverFalhasPublicacao(falhas),
                false,
                HorizontalAlignment.Left);
        }

        /// <summary>
        /// Builds the fields shared by create and update: quantity, images, price, title, warranty
        /// terms, BRL currency, active status and a seller_sku attribute. The SKU is the product
        /// reference when that is set, and the kit reference otherwise.
        /// </summary>
        private Item CriarItemAnuncio(AnuncioDto dto)
        {
            var saleTerms = new System.Collections.Generic.List<SaleTerm> {
                SaleTerm.Criar().ComId("WARRANTY_TYPE").ComValueName(dto.Garantia.TipoGarantia),
                SaleTerm.Criar().ComId("WARRANTY_TIME").ComValueName($"{dto.Garantia.TempoGarantia} {dto.Garantia.TipoTempoGarantia}")
            };

            var item = Item.Criar()
                .ComAvailableQuantity(dto.QuantidadeDisponivel)
                .ComPictures(dto.Imagens.Select(img => Picture.Criar().ComSource(img.Url)))
                .ComPrice(dto.Preco)
                .ComTitle(dto.Titulo)
                .ComSaleTerms(saleTerms)
                .ComCurrencyId(Item.currencyBrl)
                .ComStatus(Status.active)
                .ComAttributes(new[] {
                    ItemAttribute.Criar().ComId("seller_sku")
                        .ComValueName(!dto.ProdutoServicoEmpresaReferencia.IsObjectIdDefaultOrEmpty()
                            ? dto.ProdutoServicoEmpresaReferencia
                            : dto.KitReferencia)
                });

            if (dto.PossuiGrade)
            {
                item = item.ComVariations(CriarVariacoesAnuncio(dto));
                if (!HelperString.IsNullOrEmpty(dto.TabelaMedidasId))
                {
                    // The chart id is added by joining it onto the item's current attributes.
                    item = item.ComAttributes(item.attributes.ToListEmptyWhenNull().Concat(new[] { ItemAttribute.Criar().ComId("SIZE_GRID_ID").ComValueName(dto.TabelaMedidasId) }));
                }
            }

            return item;
        }

        /// <summary>
        /// Each embedded variation gets its SKU attribute, plus the chart row id when the variation
        /// has one.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<ItemAttribute> AtributosVariacaoLegacy(AnuncioDto dto, VariacaoDto variacao)
        {
            var atributos = new System.Collections.Generic.List<ItemAttribute> {
                ItemAttribute.Criar().ComId("SELLER_SKU").ComValueName(variacao.Sku)
            };
            if (!HelperString.IsNullOrEmpty(variacao.LinhaTabelaMedidasId))
            {
                atributos.Add(ItemAttribute.Criar().ComId("SIZE_GRID_ROW_ID").ComValueName(variacao.LinhaTabelaMedidasId));
            }
            return atributos;
        }

        /// <summary>
        /// Each embedded variation gets its stored Mercado Livre id (so existing variations can be
        /// matched on update), its attribute combinations, SKU and row attributes, price and
        /// quantity (converted to an int). It also gets picture ids chosen by ImagensDaVariacao.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Variation> CriarVariacoesAnuncio(AnuncioDto dto)
        {
            // At most MaximoImagensPorVariacao non-empty URLs from the ad's images are kept, in
            // order, as the default for variations that have no image of their own.
            var imagensAnuncio = dto.Imagens.ToListEmptyWhenNull()
                .Select(imagem => imagem.Url.ToStringEmptyWhenNull())
                .Where(url => !url.IsNullOrEmpty())
                .Take(MaximoImagensPorVariacao)
                .ToList();

            return dto.Variacoes.ToListEmptyWhenNull().Select(variacao => Variation.Criar()
                .ComId(variacao.IdVariacaoMercadoLivre)
                .ComAttributeCombinations(variacao.Combinacoes.ToListEmptyWhenNull().Select(combinacao => AttributeCombination.Criar()
                    .ComId(combinacao.AtributoId)
                    .ComName(combinacao.AtributoNome)
                    .ComValueId(combinacao.ValueId)
                    .ComValueName(combinacao.ValueName)))
                .ComAttributes(AtributosVariacaoLegacy(dto, variacao))
                .ComPrice(variacao.Preco)
                .ComAvailableQuantity(variacao.QuantidadeDisponivel.ToInt())
                .ComPictureIds(ImagensDaVariacao(variacao, imagensAnuncio))).ToList();
        }

        /// <summary>
        /// The variation's picture id comes first, then its image URL, then the ad's shared image
        /// list.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> ImagensDaVariacao(VariacaoDto variacao, System.Collections.Generic.IEnumerable<string> imagensAnuncio)
        {
            if (!HelperString.IsNullOrEmpty(variacao.IdImagem))
            {
                return new[] { variacao.IdImagem };
            }
            if (!HelperString.IsNullOrEmpty(variacao.UrlImagem))
            {
                return new[] { variacao.UrlImagem };
            }
            return imagensAnuncio;
        }

        /// <summary>
        /// Saves through the service and uses the returned DTO, not the one passed in, to update
        /// the grid row on the main thread, because the awaited call may finish on another thread.
        /// </summary>
        private async Task AtualizarAnuncio(AnuncioDto dto)
        {
            var dtoAtualizado = await _service.Canal(service => service.AtualizarAsync(dto));
            ThreadPrincipal.Executar(() =>
            {
                Itens.Atualizar(dtoAtualizado);
                ProcessMessages();
                RecuperarFoco();
            });
        }

        /// <summary>
        /// Shows that Mercado Livre authentication is required and opens MercadoLivreView. A new
        /// GUID is passed as the ID parameter on every call, so no two requests carry the same
        /// value.
        /// </summary>
        private void NavegarMercadoLivreModulo()
        {
            ThreadPrincipal.Executar(() =>
            {
                DialogoFactory.MostrarDialogoConfirma("É necessário autenticar o usuário através da API do Mercado Livre.");
                NavigationService.Region.RequestNavigate(
                "MercadoLivreView",
                result => { },
                new NavigationParameters {
                    { "ID", Guid.NewGuid().ToString() }
                });
            });
        }

        /// <summary>
        /// On top of the base rules, only ads that are Ativo and not deleted can be edited.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar() && Itens.Selecionado.Dto.Status == StatusAnuncioMercadoLivre.Ativo &&
                   !Itens.Selecionado.Dto.Deletado;
        }

        /// <summary>
        /// Duplication follows the add permission rather than the platform permission.
        /// </summary>
        private bool PodeDuplicar()
        {
            return Itens != null && Itens.SelecionadoValido && PodeAdicionar();
        }

        /// <summary>
        /// Reloads the full DTO of the selected ad from the service, lets Duplicar() on the DTO
        /// prepare the copy, and opens the add form with a view model built from it. When the form
        /// reports a result of true, the list state switches to adding. Errors show only the
        /// exception message.
        /// </summary>
        private async Task Duplicar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Deseja duplicar o anúncio selecionado?") == MessageBoxResult.Yes)
            {
                try
                {
                    var dtoAnuncio = await _service.Canal(service => service.AtualizarDtoAsync(Itens.ObterDtoItemSelecionado()));
                    dtoAnuncio.Duplicar();
                    var viewmodel = new AnuncioMercadoLivreViewModel(dtoAnuncio);
                    viewmodel.ProjectedAsViewModel();
                    Navegar(ViewAdicionarFicha, navigationResult =>
                    {
                        if (navigationResult.Result != true) return;
                        Itens.Estado.AlterarAdicao();
                    }, new NavigationParameters { { typeof(AnuncioMercadoLivreViewModel).Name, viewmodel } });
                }
                catch (System.Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma(ex.Message);
                }
            }
        }

        #region Propriedades

        /// <summary>
        /// Runs Sincronizar for the selected published ad.
        /// </summary>
        public ICommand SincronizarCommand { get; set; }

        /// <summary>
        /// Runs SincronizarTudo over every eligible loaded ad.
        /// </summary>
        public ICommand SincronizarTudoCommand { get; set; }

        public ICommand AcessarAnuncioCommand { get; set; }

        /// <summary>
        /// Runs EnviarAnuncio, which creates the ad on Mercado Livre or updates it.
        /// </summary>
        public ICommand EnviarAnuncioCommand { get; set; }

        /// <summary>
        /// Runs EnviarTodosAnuncios over every loaded Ativo ad.
        /// </summary>
        public ICommand EnviarTodosAnunciosCommand { get; set; }

        public ICommand PararAnuncioCommand { get; set; }

        public ICommand AtivarAnuncioCommand { get; set; }

        public ICommand FecharAnuncioCommand { get; set; }

        public ICommand ExcluirAnuncioCommand { get; set; }

        /// <summary>
        /// Runs ImportarMercadoLivre. It has no guard, so it is always enabled.
        /// </summary>
        public ICommand ImportarMercadoLivreCommand { get; set; }

        /// <summary>
        /// Runs ReativarParaNovoAnuncio, which prepares a finalized ad to be published again as a
        /// new item.
        /// </summary>
        public ICommand ReativarParaNovoAnuncioCommand { get; set; }

        public ICommand DuplicarCommand { get; set; }

        #endregion
    }
}
