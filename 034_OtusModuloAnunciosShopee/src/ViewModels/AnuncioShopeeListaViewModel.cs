/*
 * View model for the list of Shopee listings: it adds to the generic entity list the commands that
 * publish, sync, pause, activate, delete and re-enable listings through the Shopee API service
 * reached via DadosSistema. Each command pairs an action with a Pode* predicate that reads the
 * selected item's Dto, so the buttons follow the listing's IdShopee, Status, Deletado flag and the
 * InteragirPlataforma permission. The remote calls mostly run inside ExecutarComTratamento, which
 * shows the loader, turns AuthenticationException into a jump to the Shopee module and reports
 * other errors. After a remote change the Dto is saved through AtualizarAnuncio, which replaces
 * the row in Itens on the main thread. MontarAnuncio, MontarVariacoes and MontarListaAtributos
 * turn a Dto into the request bodies for item creation and update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Authentication;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Editors.Helpers;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.AnunciosShopee.Views;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Anuncios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Variacoes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Prism.Regions;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{
    public class AnuncioShopeeListaViewModel : ListaEntity<AnuncioDto, AnuncioShopeeViewModel, IAnuncioShopeeModuleService, AnuncioShopee>
    {
        /// <summary>
        /// Channel factory used for two things: reading product data for
        /// IProdutoServicoModuleService and saving listings through IAnuncioShopeeModuleService.
        /// </summary>
        private readonly IWService _service;

        /// <summary>
        /// The add and edit form view names go to the base class, which uses them when navigating
        /// for Adicionar and Editar.
        /// </summary>
        public AnuncioShopeeListaViewModel(IWService service, ISessao sessao, IEntityAtivos<AnuncioDto, IAnuncioShopeeModuleService> ativos,
                                                                               IEntityInativos<AnuncioDto, IAnuncioShopeeModuleService> inativos)
            : base(sessao, typeof(AnuncioShopeeFichaAdicionarView).Name, typeof(AnuncioShopeeFichaAtualizarView).Name, ativos, inativos)
        {
            _service = service;

            AtualizarCategoriasCommand = new AsyncCommand(AtualizarCategorias);

            SincronizarCommand = new AsyncCommand(Sincronizar, PodeSincronizar);

            SincronizarTudoCommand = new AsyncCommand(SincronizarTudo, PodeSincronizarTudo);

            // Opening the listing in the browser and querying its status share the same predicate,
            // so both need a permalink, a positive IdShopee, status Ativo and not deleted.
            AcessarAnuncioCommand = new DelegateCommand(AcessarAnuncio, PodeAcessarAnuncio);

            ConsultarStatusAnuncioCommand = new AsyncCommand(ConsultarStatusAnuncio, PodeAcessarAnuncio);

            EnviarAnuncioCommand = new AsyncCommand(EnviarAnuncio, PodeEnviarAnuncio);

            EnviarTodosAnunciosCommand = new AsyncCommand(EnviarTodosAnuncios, PodeEnviarTodosAnuncios);

            AtivarAnuncioCommand = new AsyncCommand(AtivarAnuncio, PodeAtivarAnuncio);

            PausarAnuncioCommand = new AsyncCommand(PausarAnuncio, PodePausarAnuncio);

            ExcluirAnuncioCommand = new AsyncCommand(ExcluirAnuncio, PodeExcluirAnuncio);

            // No predicate here, so import is always enabled; the authentication check runs inside
            // the action.
            ImportarShopeeCommand = new DelegateCommand(ImportarShopee);

            ReativarParaNovoAnuncioCommand = new AsyncCommand(ReativarParaNovoAnuncio, PodeReativarParaNovoAnuncio);
        }

        public string EnviarAtualizar
        {
            get { return GetProperty(() => Itens.Selecionado.Dto.IdShopee != 0 ? "F8 - Enviar anúncio" : "F8 - Atualizar anúncio"); }
            set { SetProperty(() => EnviarAtualizar, value); }
        }

        private async Task AtualizarCategorias()
        {
            // The category refresh is wrapped so that a missing login redirects to the Shopee
            // module instead of showing a raw error.
            await ExecutarComTratamento(async () => await DadosSistema.GetShopeeApiService().AtualizarCategoriasAsync(), "Atualizando categorias...");
        }

        #region Addincionar / Editar / Importar

        /// <summary>
        /// The base add form opens only after the Shopee login is confirmed; when it is not,
        /// ValidarAutenticacaoShopee has already redirected or shown the error.
        /// </summary>
        protected override async void Adicionar()
        {
            bool autenticado = await ValidarAutenticacaoShopee();
            if (autenticado)
                base.Adicionar();
        }

        protected override async Task Editar()
        {
            bool autenticado = await ValidarAutenticacaoShopee();
            if (autenticado)
                await base.Editar();
        }

        /// <summary>
        /// Editing is only allowed for listings in status Ativo that were not deleted on Shopee;
        /// paused or deleted ones are handled by the activate and re-enable commands.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar() && Itens.Selecionado.Dto.Status.In(StatusAnuncioShopee.Ativo) && !Itens.Selecionado.Dto.Deletado;
        }

        private async void ImportarShopee()
        {
            bool autenticado = await ValidarAutenticacaoShopee();
            if (!autenticado) return;

            // Opens the import form with a fresh AnuncioShopeeImportarViewModel; the result comes
            // back through the Navigated event wired up on the next line, not through the
            // callback.
            Navegar("AnuncioShopeeImportarFichaView", result => { }, new NavigationParameters { { typeof(AnuncioShopeeImportarViewModel).Name, new AnuncioShopeeImportarViewModel() } });

            // Subscribing after the navigation request lets the handler catch the later navigation
            // back from the import form to this list.
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // Unsubscribing first makes the handler fire once per import, whatever the outcome of
            // the checks below.
            NavigationService.Navigated -= NavigationServiceOnNavigated;

            // Only a navigation that carries an AnuncioDto under "DtoIncluir" and lands on the
            // list view opens the add form, pre-filled with that imported Dto.
            if (!(regionNavigationEventArgs.NavigationContext.Parameters["DtoIncluir"] is AnuncioDto dtoIncluir)) return;
            if (regionNavigationEventArgs.Uri.OriginalString != typeof(AnuncioShopeeListaView).Name) return;

            Adicionar(dtoIncluir);
        }
        #endregion

        #region Sincronizar

        private bool PodeSincronizar()
        {
            // Syncing needs a listing already on Shopee (permalink and positive IdShopee), active,
            // not deleted, and the user's permission to interact with the platform.
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && !string.IsNullOrEmpty(Itens.Selecionado.Dto.Permalink)
                   && Itens.Selecionado.Dto.IdShopee > 0
                   && Itens.Selecionado.Dto.Status.In(StatusAnuncioShopee.Ativo)
                   && !Itens.Selecionado.Dto.Deletado
                   && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task Sincronizar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("O preço e o estoque do anúncio na Shopee serão atualizados com os dados do sistema. Deseja continuar?") != MessageBoxResult.Yes) return;
            // The Dto is captured before the async work so later changes of the selected row do
            // not redirect the update.
            var dto = Itens.Selecionado.Dto;

            // Runs one sync with its own loader, so an authentication error redirects to the
            // Shopee module and any other error, such as the unlinked-variation exception, is
            // shown as a message.
            await ExecutarComTratamento(() => SincronizarPrecoEstoque(dto), "Atualizando preço e estoque do anúncio...");
        }

        private bool PodeSincronizarTudo()
        {
            // Only a valid selection and the permission are checked; which listings are eligible
            // is decided inside SincronizarTudo.
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task SincronizarTudo()
        {
            if (DialogoFactory.MostrarDialogoSimNao("O preço e o estoque dos anúncios listados serão atualizados na Shopee com os dados do sistema. Deseja continuar?") != MessageBoxResult.Yes) return;

            // Only listings already on Shopee, not deleted and active take part; the list is fixed
            // before the loop so the batch does not follow changes to Itens.
            var anuncios = Itens.Data.Select(x => x.Dto).Where(x => x.IdShopee > 0 && !x.Deletado && x.Status.In(StatusAnuncioShopee.Ativo)).ToList();

            int sincronizados = 0;
            var falhas = new List<string>();

            // One loader covers the whole batch; SincronizarPrecoEstoque is called directly rather
            // than through ExecutarComTratamento, so no per-item "Concluído!" dialog appears.
            LoaderProcessoService.MostrarLoader("Atualizando preço e estoque dos anúncios...");

            try
            {
                foreach (var dto in anuncios)
                {
                    try
                    {
                        await SincronizarPrecoEstoque(dto);
                        sincronizados++;
                    }
                    catch (AuthenticationException)
                    {
                        // A missing login stops the whole batch: it escapes the per-item catch and
                        // reaches the outer handler, while any other error only marks that listing
                        // as failed.
                        throw;
                    }
                    catch (Exception erro)
                    {
                        falhas.Add($"{dto.Titulo}: {erro.Message}");
                    }
                }
            }
            catch (AuthenticationException)
            {
                // After an authentication failure the summary is skipped; listings synced before
                // the failure keep their new values on Shopee.
                NavegarShopeeModulo();
                return;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }

            // Example: 5 eligible listings with 2 failures give "Anúncios sincronizados: 3."
            // followed by two lines of "Title: error message".
            var mensagem = $"Anúncios sincronizados: {sincronizados}.";

            if (falhas.Any())
                mensagem += $"{Environment.NewLine}{Environment.NewLine}Não sincronizados:{Environment.NewLine}{string.Join(Environment.NewLine, falhas)}";

            DialogoFactory.MostrarDialogoConfirma(mensagem);
        }

        /// <summary>
        /// Pushes price and stock of one listing to Shopee, either as a single item or per model
        /// for listings with variations, and throws on errors instead of handling them so batch and
        /// single callers can report in their own way.
        /// </summary>
        private async Task SincronizarPrecoEstoque(AnuncioDto dto)
        {
            //verificar se está utilizando informações cadastrais para sincronizar o estoque e preço, se sim, atualiza o dto local.
            if (dto.UtilizarInformacaoCadastroSincronismo && !HelperString.IsNullOrEmpty(dto.ProdutoServicoEmpresaReferencia))
            {
                // Reads the linked product; when its stock is a grade stock, each variation takes
                // the balance of the grade entry whose stock Id equals the variation's Sku, and
                // variations without a match keep their current quantity.
                var produtoCadastro = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new string[] { dto.ProdutoServicoEmpresaReferencia })).FirstOrDefault();
                var estoqueGrade = produtoCadastro.ProdutoEmpresa.Estoque as EstoqueGradeDto;

                if (estoqueGrade != null)
                {
                    dto.Variacoes.ForEach(x =>
                    {
                        var quantidadeSaldo = estoqueGrade.Grades.FirstOrDefault(g => g.Estoque.Id == x.Sku);

                        if (quantidadeSaldo != null)
                            x.QuantidadeDisponivel = HelperObject.ToInt(quantidadeSaldo.Estoque.QuantidadeSaldo);
                    });

                    // With grade stock every variation gets the same price, the product's current
                    // sale price.
                    dto.Variacoes.ForEach(x => x.Preco = produtoCadastro.Preco.PrecoVendaVigente);
                }

                // atualizar qtd total e preço do anúncio principal após verificar informações do cadastro
                dto.QuantidadeDisponivel = Convert.ToInt32(produtoCadastro.ProdutoEmpresa.Estoque.QuantidadeSaldo);
                // The listing's own total and price follow the product's stock balance and sale
                // price whether or not the stock is a grade.
                dto.Preco = produtoCadastro.Preco.PrecoVendaVigente;
            }

            // Listings without variations need only two item-level calls, price then stock, and
            // never look at Variacoes.
            if (!dto.PossuiGrade)
            {
                await DadosSistema.GetShopeeApiService().AtualizarPrecoAnuncioShopeeAsync(dto.IdShopee, dto.Preco);
                await DadosSistema.GetShopeeApiService().AtualizarEstoqueAnuncioShopeeAsync(dto.IdShopee, dto.QuantidadeDisponivel);
                return;
            }

            // Variações sem ModelIdShopee são vinculadas pelo SKU às variações retornadas pela Shopee.
            if (dto.Variacoes.Any(x => x.ModelIdShopee == 0))
            {
                // Fetched only when some variation still has no model id, for example after
                // CadastrarAnuncioShopee found no model with the same SKU.
                var variacoes = await DadosSistema.GetShopeeApiService().ObterVariacoesAsync(dto.IdShopee);

                // A null response gives an empty map, models without SKU are ignored, and for a
                // repeated SKU the first model returned wins; variations whose SKU is not in the
                // map stay at 0.
                var modelIdPorSku = (variacoes.response?.model ?? new List<Model>())
                    .Where(m => !string.IsNullOrEmpty(m.model_sku))
                    .GroupBy(m => m.model_sku)
                    .ToDictionary(g => g.Key, g => g.First().model_id);

                dto.Variacoes.ForEach(v =>
                {
                    if (v.ModelIdShopee == 0 && modelIdPorSku.ContainsKey(v.Sku))
                        v.ModelIdShopee = modelIdPorSku[v.Sku];
                });
            }

            // Variations still at model id 0 are left out, and variations sharing a model id are
            // merged into one entry.
            var variacoesPreco = dto.Variacoes.Where(x => x.ModelIdShopee != 0).ToList()
                .GroupBy(x => x.ModelIdShopee).ToList();

            // Thrown when no variation is linked to a Shopee model, so nothing would be sent; the
            // message tells the user to fill in "Model Shopee" in the Variações tab.
            if (!variacoesPreco.Any())
                throw new Exception("Nenhuma variação deste anúncio está vinculada às variações da Shopee. Edite o anúncio, acesse a aba \"Variações\" e informe o \"Model Shopee\" de cada variação antes de sincronizar.");

            // Example: two variations on model 7 with prices 10 and 12 and stock 3 and 2 send
            // price (10, 7) and stock (5, 7); the price comes from the first variation of the
            // group, the stock is the sum.
            var preco = variacoesPreco.Select(g => new Tuple<decimal, long>(g.First().Preco, g.Key));
            var estoques = variacoesPreco.Select(g => new Tuple<int, long>(g.Sum(x => x.QuantidadeDisponivel), g.Key));

            await DadosSistema.GetShopeeApiService().AtualizarPrecoAnuncioGradeShopeeAsync(dto.IdShopee, preco);
            await DadosSistema.GetShopeeApiService().AtualizarEstoqueAnuncioGradeShopeeAsync(dto.IdShopee, estoques);
        }

        #endregion

        #region Anuncio

        private bool PodeAcessarAnuncio()
        {
            return Itens.IsNotNull() && Itens.SelecionadoValido && !string.IsNullOrEmpty(Itens.Selecionado.Dto.Permalink) && Itens.Selecionado.Dto.IdShopee > 0 && !Itens.Selecionado.Dto.Deletado && Itens.Selecionado.Dto.Status.In(StatusAnuncioShopee.Ativo);
        }

        private void AcessarAnuncio()
        {
            // Opens the permalink with the system's default handler for the URL, usually the web
            // browser.
            System.Diagnostics.Process.Start(Itens.Selecionado.Dto.Permalink);
        }

        private async Task ConsultarStatusAnuncio()
        {
            // Reads the current item status straight from Shopee and shows it; errors here are not
            // routed through ExecutarComTratamento.
            var anuncio = await DadosSistema.GetShopeeApiService().ConsultarAnuncioShopeeAsync(Itens.Selecionado.Dto.IdShopee);
            DialogoFactory.MostrarDialogoConfirma($"Status: {anuncio.item_status}");

        }

        private bool PodeExcluirAnuncio()
        {
            // Deletion is only offered for paused listings that are on Shopee and not yet deleted.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.IdShopee > 0 && !Itens.Selecionado.Dto.Deletado && Itens.Selecionado.Dto.Status.In(StatusAnuncioShopee.Pausado) && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task ExcluirAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao("O anúncio e todos os dados vinculados a ele serão excluídos da Shopee. Deseja continuar?") != MessageBoxResult.Yes) return;

            var dto = Itens.Selecionado.Dto;

            // The Dto was captured before the dialog-free remote call so the local flags below are
            // applied to the same listing that was deleted on Shopee.
            await ExecutarComTratamento(async () => { await DadosSistema.GetShopeeApiService().DeletarAnuncioShopeeAsync(dto.IdShopee); }, "Excluindo anúncio...");

            // The listing is kept locally as paused, deleted and inactive, which hides it from
            // every command that requires not deleted.
            dto.Status = StatusAnuncioShopee.Pausado;
            dto.Deletado = true;
            dto.Ativo = false;

            await AtualizarAnuncio(dto);
        }

        private bool PodeReativarParaNovoAnuncio()
        {
            // Same conditions as deletion and activation: a paused listing on Shopee that was not
            // deleted.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.IdShopee > 0 && !Itens.Selecionado.Dto.Deletado && Itens.Selecionado.Dto.Status.In(StatusAnuncioShopee.Pausado) && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task ReativarParaNovoAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Excluir dados do anúncio anterior e permitir anunciá-lo como um novo item?") != MessageBoxResult.Yes) return;

            try
            {
                var dto = Itens.Selecionado.Dto;
                // Clearing IdShopee and the permalink and setting status Ativo makes the next
                // EnviarAnuncio take the create path and publish it as a new Shopee item.
                dto.Status = StatusAnuncioShopee.Ativo;
                dto.AlertasShopee = string.Empty;
                dto.IdShopee = 0;
                dto.Permalink = string.Empty;

                await AtualizarAnuncio(dto);
            }
            catch (Exception err)
            {
                // Errors while saving are shown to the user; nothing on Shopee is touched here.
                HelperException.ShowLastException(err);
            }
        }

        private bool PodePausarAnuncio()
        {
            // Pause is offered for any listing on Shopee that is not deleted and not already
            // paused.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.IdShopee > 0 && !Itens.Selecionado.Dto.Deletado && !Itens.Selecionado.Dto.Status.In(StatusAnuncioShopee.Pausado) && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task PausarAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Ao pausar o anúncio, ele ficará indisponível para compradores na Shopee. Você poderá ativá-lo novamente quando quiser. Deseja continuar?") != MessageBoxResult.Yes) return;

            var dto = Itens.Selecionado.Dto;

            // Local status changes only after the remote call returns, and the saved Dto then
            // refreshes the row in the list.
            await ExecutarComTratamento(async () => { await DadosSistema.GetShopeeApiService().DesativarAnuncioShopeeAsync(dto.IdShopee); }, "Pausando anúncio...");

            dto.Status = StatusAnuncioShopee.Pausado;

            await AtualizarAnuncio(dto);
        }

        private bool PodeAtivarAnuncio()
        {
            // Activation is the opposite of pausing and needs a paused, not deleted listing on
            // Shopee.
            return Itens.IsNotNull() && Itens.SelecionadoValido && Itens.Selecionado.Dto.IdShopee > 0 && !Itens.Selecionado.Dto.Deletado && Itens.Selecionado.Dto.Status.In(StatusAnuncioShopee.Pausado) && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task AtivarAnuncio()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Ao ativar o anúncio, ele ficará disponível para compradores na Shopee. Deseja continuar?") != MessageBoxResult.Yes) return;

            var dto = Itens.Selecionado.Dto;

            await ExecutarComTratamento(async () => { await DadosSistema.GetShopeeApiService().AtivarAnuncioShopeeAsync(dto.IdShopee); }, "Ativando anúncio...");

            dto.Status = StatusAnuncioShopee.Ativo;

            await AtualizarAnuncio(dto);
        }

        #endregion

        #region Anuncio Shopee

        private bool PodeEnviarTodosAnuncios()
        {
            // Only a valid selection and permission are required; the listings to send are chosen
            // inside EnviarTodosAnuncios.
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task EnviarTodosAnuncios()
        {
            try
            {
                // Lazy query over the listed items; it is enumerated only in the loop after the
                // confirmation, and only active listings are sent.
                var anuncios = Itens.Data.Select(x => x.Dto).Where(x => x.Status.In(StatusAnuncioShopee.Ativo));

                if (DialogoFactory.MostrarDialogoSimNao("Anúncios já enviados para a Shopee serão atualizados. Deseja continuar?") != MessageBoxResult.Yes) return;

                var idsNaoSincronizados = new Lista<long>();
                var idsSincronizados = new Lista<long>();

                foreach (var dto in anuncios)
                {
                    try
                    {
                        // Listings with a Shopee id are updated, the others are created; after
                        // creation dto.IdShopee holds the new id, which is what gets recorded.
                        if (dto.IdShopee > 0)
                        {
                            await AtualizarAnuncioShopee(dto);
                            idsSincronizados.Adicionar(dto.IdShopee);
                        }
                        else
                        {
                            await CadastrarAnuncioShopee(dto);
                            idsSincronizados.Adicionar(dto.IdShopee);
                        }
                    }
                    catch (Exception)
                    {
                        // Errors inside the create or update call are already reported by
                        // ExecutarComTratamento; this catch only sees those raised outside it,
                        // such as while building the body in MontarAnuncio.
                        idsNaoSincronizados.Adicionar(dto.IdShopee);
                    }
                }

                // The summary and the list refresh run on the main thread because this code
                // resumes after awaits; the summary only shows when at least one listing was sent.
                ThreadPrincipal.Executar(() =>
                {
                    if (idsSincronizados.Itens.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma($"Total de anúncios enviados: {idsSincronizados.Itens.Count}.\n {(idsNaoSincronizados.Itens.Any() ? $"Anúncios não enviados: {string.Join(", ", idsNaoSincronizados.Itens)}" : "")}");
                    }

                    // Reruns the search from its first page so the list shows the ids and statuses
                    // that were just saved.
                    Pesquisa.Contexto.PesquisarCommand.Execute(1);

                    ProcessMessages();
                    RecuperarFoco();
                });
            }
            catch (Exception err)
            {
                HelperException.ShowLastException(err);
            }
        }



        private bool PodeEnviarAnuncio()
        {
            // Sending is allowed only for active listings, both for new and already published
            // ones.
            return Itens.IsNotNull()
                   && Itens.SelecionadoValido
                   && Itens.Selecionado.Dto.Status == StatusAnuncioShopee.Ativo
                   && DadosSistema.VerificarPermissao<AnuncioShopee, InteragirPlataforma>();
        }

        private async Task EnviarAnuncio()
        {
            try
            {
                var dto = Itens.Selecionado.Dto;

                if (dto.IdShopee > 0)
                {
                    if (DialogoFactory.MostrarDialogoSimNao("Este anúncio já foi enviado para a Shopee. Deseja enviar uma atualização?") == MessageBoxResult.Yes)
                    {
                        // The predicate is checked again after the dialog, in case the selection
                        // changed while the dialog was open.
                        if (!PodeEnviarAnuncio()) return;

                        await AtualizarAnuncioShopee(dto);
                    }
                }
                else
                {
                    await CadastrarAnuncioShopee(dto);
                }
            }
            catch (Exception err)
            {
                HelperException.ShowLastException(err);
            }
        }

        private async Task CadastrarAnuncioShopee(AnuncioDto dto)
        {
            // The body is built before the loader is shown, so errors from the product lookup in
            // MontarAnuncio reach the caller instead of ExecutarComTratamento.
            var body = MontarAnuncio(dto);

            await ExecutarComTratamento(async () =>
            {
                var response = await DadosSistema.GetShopeeApiService().EnviarAnuncioShopeeAsync(body);

                // The new item id and a permalink made from the shop id and item id are stored on
                // the Dto before the variations are created, because MontarVariacoes puts
                // dto.IdShopee in its request.
                dto.IdShopee = response.response.item_id;
                dto.Permalink = $"https://shopee.com.br/product/{DadosSistema.GetShopeeApiService().ObterShopId()}/{response.response.item_id}";

                if (dto.PossuiGrade)
                {
                    // Blocks the current thread for five seconds between creating the item and
                    // creating its variations.
                    System.Threading.Thread.Sleep(5000);

                    var variacoes = MontarVariacoes(dto);
                    var criado = await DadosSistema.GetShopeeApiService().CriarVariacoesAsync(variacoes);
                    var models = criado.response?.model;

                    foreach (var variacao in dto.Variacoes)
                    {
                        // Each variation is linked to the created model with the same SKU; without
                        // a match, or with no models in the response, it gets 0 and is resolved
                        // later by SKU in SincronizarPrecoEstoque.
                        variacao.ModelIdShopee = models?.FirstOrDefault(v => v.model_sku == variacao.Sku)?.model_id ?? 0;
                    }
                }

                // Saves the Dto with the new ids so later sends go down the update path.
                await AtualizarAnuncio(dto);
            }, "Enviando anúncio...");
        }

        private async Task AtualizarAnuncioShopee(AnuncioDto dto)
        {
            var body = MontarAnuncio(dto);

            await ExecutarComTratamento(async () =>
            {
                // The response is not read; on success the Dto is saved and the row refreshed.
                var response = await DadosSistema.GetShopeeApiService().AtualizarAnuncioShopeeAsync(body);
                await AtualizarAnuncio(dto);
            }, "Atualizando anúncio...");
        }

        #endregion

        #region Codigos Comuns Anúncio
        /// <summary>
        /// Builds the item body from the Dto, and as a side effect overwrites the Dto's price and
        /// quantity from the linked product when cadastre-based sync is on.
        /// </summary>
        public Anuncio MontarAnuncio(AnuncioDto dto)
        {
            //verificar se está utilizando informações cadastrais para sincronizar o estoque e preço, se sim, atualiza o dto local.
            if (dto.UtilizarInformacaoCadastroSincronismo && !HelperString.IsNullOrEmpty(dto.ProdutoServicoEmpresaReferencia))
            {
                var produtoCadastro = _service.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new string[] { dto.ProdutoServicoEmpresaReferencia })).FirstOrDefault();

                // atualizar qtd total e preço do anúncio principal após verificar informações do cadastro
                dto.QuantidadeDisponivel = Convert.ToInt32(produtoCadastro.ProdutoEmpresa.Estoque.Quantidade);
                dto.Preco = produtoCadastro.Preco.PrecoVendaVigente;
            }

            #region Logistica
            // Montando informações de logística
            var logistics = dto.Logistica.Where(x => x.Selecionada).Select(x => LogisticInfo.Criar()
                .ComNome(x.Nome)
                .ComTamanhoId(x.IdTamanho)
                .ComTaxaEnvio(x.TaxaEnvio)
                .ComHabilitado(x.Ativo)
                .ComLogisticaId(x.IdTransportadora)
                .ComFreteGratis(x.FreteGratis && x.IdTransportadora != 90023)).ToList(); // transportadora personalizada deve ficar sem frete grátis
            #endregion

            #region Codigos Anúncio
            // Dimensions are copied as they are; weight goes separately through ComPeso.
            var dimencoes = Dimension.Criar()
                .ComAltura(dto.Dimencoes.Altura)
                .ComLargura(dto.Dimencoes.Largura)
                .ComComprimento(dto.Dimencoes.Comprimento);

            // Wholesale tiers are copied one for one into the API type; an empty list gives no
            // tiers.
            var wholesales = dto.Wholesale.Select(x => new Wholesale
            {
                min_count = x.min_count,
                max_count = x.max_count,
                unit_price = x.unit_price
            }).ToList();
            #endregion

            // Status is sent as the enum name and category id is converted to int; stock goes as
            // one seller stock entry at location "BRZ".
            var body = Anuncio.Criar()
                    .ComOriginalPrice(dto.Preco)
                    .ComDescription(dto.Descricao)
                    .ComPeso(dto.Dimencoes.Peso)
                    .ComItemName(dto.Titulo)
                    .ComItemStatus(dto.Status.ToString())
                    .ComDimension(dimencoes)
                    .ComLogisticInfo(logistics)
                    .ComAttributeList(MontarListaAtributos(dto))
                    .ComCategoryId(dto.CategoriaId.ToInt())
                    .ComImage(new Imagens
                    {
                        image_id_list = dto.Imagens.Imagens.Select(x => x.Id).ToList(),
                    }).ComPreOrder(new PreOrder { is_pre_order = dto.SobEncomenda, days_to_ship = dto.DiasParaEnvio }).ComItemSku(dto.ProdutoServicoCodigoInterno).ComCondition(dto.Condicao).ComBrand(new Brand()
                    {
                        brand_id = dto.IdMarca,
                        original_brand_name = dto.DescricaoMarca,
                    }).ComItemDangerous(0)
                    .ComSellerStock(new List<SellerStock>
                    {
                        new SellerStock
                        {
                            // The fixed location code is the same one used for model stock in
                            // MontarVariacoes.
                            location_id = "BRZ",
                            stock = dto.QuantidadeDisponivel,
                        }
                    })
                    .ComGtin(dto.ProdutoServicoEmpresaCodigoBarras == "" ? "00" : dto.ProdutoServicoEmpresaCodigoBarras)
                    .ComWholesale(wholesales);

            // A video upload id sends that video; for an already published item without one an
            // empty list is sent, while a new item gets no video field at all.
            if (!HelperString.IsNullOrEmpty(dto.VideoUploadId))
            {
                body.ComVideo(new List<string> { dto.VideoUploadId });
            }
            else if (dto.IdShopee != 0)
            {
                body.ComVideo(new List<string>());
            }

            // Setting item_id is what ties the body to an existing item for the update call; new
            // items leave it unset.
            if (dto.IdShopee != 0)
            {
                body.item_id = dto.IdShopee;
            }

            // A size chart template id takes precedence over a size chart image id; with neither,
            // no size chart is sent.
            if (dto.IdModeloTabelaMedidas > 0)
            {
                body.ComSizeChartInfo(new SizeChartInfo { size_chart_id = dto.IdModeloTabelaMedidas });
            }
            else if (!HelperString.IsNullOrEmpty(dto.IdImagemTabelaMedidas))
            {
                body.ComSizeChartInfo(new SizeChartInfo { size_chart = dto.IdImagemTabelaMedidas });
            }

            return body;
        }

        /// <summary>
        /// Builds the variation request from the Dto's grid of rows (Linha) and columns (Coluna);
        /// option order follows first appearance in Variacoes, and tier_index values are positions
        /// in those lists.
        /// </summary>
        public CriarVariacoes MontarVariacoes(AnuncioDto dto)
        {
            var linhas = dto.Variacoes.Select(x => x.Linha).Distinct().ToList();
            var colunas = dto.Variacoes.Select(x => x.Coluna).Distinct().ToList();

            // Quando só existem colunas (uma única linha), o eixo delas passa a ser o único tier
            // da Shopee; quando existem linhas e colunas, a estrutura é em duas camadas
            // (Tier1 = Linhas, Tier2 = Colunas).
            var somenteColunas = linhas.Count == 1 && colunas.Count > 1;
            // Examples: rows {P} and columns {Blue, Green} give only columns, one tier named "P";
            // rows {P, M} and columns {Blue, Green} give two tiers "Linhas" and "Colunas"; rows
            // {P, M} and column {Blue} give one tier named "Blue" with options P and M.
            var tier2 = !somenteColunas && colunas.Count > 1;

            var infoTierVariations = new List<InfoTierVariation>();

            if (somenteColunas)
            {
                // In the columns-only case the single row value names the tier and each column
                // option takes the image of the first variation in that column.
                infoTierVariations.Add(new InfoTierVariation
                {
                    variation_id = 0,
                    variation_name = linhas.First(),
                    variation_option_list = colunas.Select(x => new VariationOption
                    {
                        variation_option_id = 0,
                        variation_option_name = x,
                        image_id = dto.Variacoes.FirstOrDefault(v => v.Coluna == x)?.IdImagem
                    }).ToList()
                });
            }
            else
            {
                // With one tier the single column value names it, with two tiers it is named
                // "Linhas"; option images come from the first variation of each row, and a 1 by 1
                // grid gives one tier with one option.
                infoTierVariations.Add(new InfoTierVariation
                {
                    variation_id = 0,
                    variation_name = tier2 ? "Linhas" : colunas.First(),
                    variation_option_list = linhas.Select(x => new VariationOption
                    {
                        variation_option_id = 0,
                        variation_option_name = x,
                        image_id = dto.Variacoes.FirstOrDefault(v => v.Linha == x)?.IdImagem
                    }).ToList()
                });
            }

            if (tier2)
            {
                // The second tier carries no images, so images attach only to the first tier.
                infoTierVariations.Add(new InfoTierVariation
                {
                    variation_id = 0,
                    variation_name = "Colunas",
                    variation_option_list = colunas.Select(x => new VariationOption
                    {
                        variation_option_id = 0,
                        variation_option_name = x
                    }).ToList()
                });
            }

            var dimension = Dimension.Criar()
                 .ComAltura(dto.Dimencoes.Altura)
                 .ComLargura(dto.Dimencoes.Largura)
                 .ComComprimento(dto.Dimencoes.Comprimento);

            // One model per variation; with two tiers the name is "Row, Column", for example "M,
            // Green" with tier_index [1, 1] in the two-tier example.
            var modelList = dto.Variacoes.Select(x =>
            {
                var model = new Model
                {
                    model_id = 0,
                    model_name = somenteColunas ? x.Coluna
                                               : tier2 ? $"{x.Linha}, {x.Coluna}"
                                                       : x.Linha,
                    tier_index = somenteColunas ? new List<int> { colunas.IndexOf(x.Coluna) }
                                : tier2 ? new List<int> { linhas.IndexOf(x.Linha), colunas.IndexOf(x.Coluna) }
                                        : new List<int> { linhas.IndexOf(x.Linha) },
                    promotion_id = 0,
                    original_price = dto.Preco,
                    price_info = new List<PriceInfo>
                    {
                        new PriceInfo
                        {
                            // original_price is the listing price and current_price the variation
                            // price, both rounded to two decimals; the top-level original_price
                            // stays unrounded.
                            original_price = dto.Preco.ArredondarParaDuasCasasDecimais(),
                            current_price = x.Preco.ArredondarParaDuasCasasDecimais(),
                        }
                    },
                    has_promotion = false,
                    model_sku = x.Sku,
                    pre_order = new PreOrder
                    {
                        is_pre_order = dto.SobEncomenda,
                        days_to_ship = dto.DiasParaEnvio,
                    },
                    seller_stock = new List<SellerStock>
                    {
                        new SellerStock
                        {
                            // Each model's stock goes to the same fixed location as the item stock
                            // in MontarAnuncio.
                            location_id = "BRZ",
                            stock = x.QuantidadeDisponivel
                        }
                    },
                    gtin_code = "00",
                    model_status = "MODEL_NORMAL",
                    weight = ObjectToDoubleConverter.TryConvertToDouble(dto.Dimencoes.Peso),
                    dimension = dimension,
                    is_fulfillment_by_shopee = false,
                };
                return model;
            }).ToList();

            // Uses dto.IdShopee, so it only makes sense after the item exists on Shopee.
            var variacao = CriarVariacoes.Criar()
                .ComItemId(dto.IdShopee)
                .ComTierVariacao(infoTierVariations)
                .ComModel(modelList);

            return variacao;
        }

        /// <summary>
        /// Converts the Dto attributes into the API attribute list; attributes with no usable value
        /// are left out entirely.
        /// </summary>
        public List<AttributeList> MontarListaAtributos(AnuncioDto dto)
        {
            var lista = new List<AttributeList>();

            foreach (var atributo in dto.Atributos)
            {
                var valuesList = new List<AttributeValue>();

                // Each as-cast is null for other attribute types, so at most one of the three
                // branches below can add values.
                var atributoTexto = atributo as AtributoTextoDto;
                var atributoLista = atributo as AtributoListaDto;
                var atributoListaSelecionavel = atributo as AtributoListaSelecionavelDto;

                // Text values send their ValueId, or 0 when it is empty, together with the typed
                // text and unit; blank text adds nothing.
                if (!string.IsNullOrWhiteSpace(atributoTexto?.Valor))
                {
                    valuesList.Add(new AttributeValue
                    {
                        value_id = atributoTexto.ValueId.IsNullOrEmpty() ? 0 : atributoTexto.ValueId.ToInt(),
                        original_value_name = atributoTexto.Valor,
                        value_unit = atributoTexto.Unidade
                    });
                }
                else if (atributoLista != null && atributoLista.OpcaoSelecionada.IsNotNull() && !string.IsNullOrWhiteSpace(atributoLista.OpcaoSelecionada.Valor))
                {
                    // A single-choice list sends its selected option, and only when that option
                    // has a non-blank value.
                    valuesList.Add(new AttributeValue
                    {
                        value_id = atributoLista.OpcaoSelecionada.Id.ToInt(),
                        original_value_name = atributoLista.OpcaoSelecionada.Valor,
                        value_unit = atributoLista.OpcaoSelecionada.Unidade
                    });
                }
                else if (atributoListaSelecionavel?.OpcoesSelecionadas != null && atributoListaSelecionavel.OpcoesSelecionadas.Any())
                {
                    // A multi-choice list sends one value per selected option, skipping options
                    // with blank values.
                    foreach (var opcao in atributoListaSelecionavel.OpcoesSelecionadas.Where(p => !string.IsNullOrWhiteSpace(p.Valor)))
                    {
                        valuesList.Add(new AttributeValue
                        {
                            value_id = opcao.Id.ToInt(),
                            original_value_name = opcao.Valor,
                            value_unit = opcao.Unidade
                        });
                    }
                }

                // Only attributes that produced at least one value are added.
                if (valuesList.Any())
                {
                    var attributeList = new AttributeList
                    {
                        attribute_id = atributo.Id.ToInt(),
                        attribute_value_list = valuesList,
                        original_attribute_name = atributo.Titulo
                    };
                    lista.Add(attributeList);
                }
            }

            return lista;
        }

        /// <summary>
        /// Turns a description into plain text: no carriage returns, no control characters other
        /// than line feed, no surrogate characters and no accents; null or blank input gives an
        /// empty string.
        /// </summary>
        public static string SanitizarDescricaoPlainText(string textoOriginal)
        {
            if (string.IsNullOrWhiteSpace(textoOriginal))
                return string.Empty;

            // Normaliza quebras de linha
            textoOriginal = textoOriginal.Replace("\r\n", "\n").Replace("\r", "\n");

            // Remove controles exceto \n
            StringBuilder stringBuilder = new StringBuilder();
            // Characters are checked one by one, so both halves of a surrogate pair are dropped,
            // which removes characters outside the basic plane such as emoji.
            foreach (var ch in textoOriginal)
            {
                if (ch == '\n' || (!char.IsControl(ch) && !char.IsSurrogate(ch)))
                    stringBuilder.Append(ch);
            }

            // Remove diacríticos sem alterar conteúdo "útil"
            string normalizado = new string(stringBuilder.ToString()
                .Normalize(NormalizationForm.FormD)
                .Where(ch => System.Globalization.CharUnicodeInfo.GetUnicodeCategory(ch) != System.Globalization.UnicodeCategory.NonSpacingMark)
                .ToArray());

            // Trim runs last, so line feeds at the ends are removed as well.
            return normalizado.Trim();
        }
        #endregion

        #region Helper
        /// <summary>
        /// Saves the Dto through the listing service and puts the returned copy into Itens, so the
        /// list shows what was saved and not the local object.
        /// </summary>
        private async Task AtualizarAnuncio(AnuncioDto dto)
        {
            var dtoAtualizado = await _service.Canal<IAnuncioShopeeModuleService, Task<AnuncioDto>>(service => service.AtualizarAsync(dto));

            // The list update, message pumping and focus restore happen on the main thread because
            // this method resumes after an await.
            ThreadPrincipal.Executar(() =>
            {
                Itens.Atualizar(dtoAtualizado);
                ProcessMessages();
                RecuperarFoco();
            });
        }

        private void NavegarShopeeModulo()
        {
            // Runs on the main thread since callers can be on a continuation; a new GUID as "ID"
            // gives each navigation to "ShopeeView" a distinct parameter.
            ThreadPrincipal.Executar(() =>
            {
                DialogoFactory.MostrarDialogoConfirma("Você não está autenticado na Shopee. O módulo Shopee será aberto para você entrar.");
                NavigationService.Region.RequestNavigate("ShopeeView", result => { }, new NavigationParameters { { "ID", Guid.NewGuid().ToString() } });
            });
        }

        /// <summary>
        /// Common wrapper for a remote action: shows the loader, confirms "Concluído!" only on
        /// success, redirects to the Shopee module on AuthenticationException and shows any other
        /// error; it does not rethrow, so callers go on after a failure.
        /// </summary>
        private async Task ExecutarComTratamento(Func<Task> acao, string mensagemLoader)
        {
            try
            {
                LoaderProcessoService.MostrarLoader(mensagemLoader);
                await acao();
                DialogoFactory.MostrarDialogoConfirma("Concluído!");
            }
            catch (AuthenticationException)
            {
                NavegarShopeeModulo();
            }
            catch (Exception err)
            {
                HelperException.ShowLastException(err);
            }
            finally
            {
                // The loader is hidden in every case, including redirect and error.
                LoaderProcessoService.EsconderLoader();
            }
        }

        private async Task<bool> ValidarAutenticacaoShopee()
        {
            var apiShopee = DadosSistema.GetShopeeApiService();

            // A stored and still valid token skips the remote check and the loader.
            if (apiShopee.PossuiToken() && apiShopee.IsTokenValido()) return true;

            bool autenticado;

            try
            {
                LoaderProcessoService.MostrarLoader("Validando autenticação com a Shopee...");
                autenticado = await apiShopee.ValidarAutenticacaoAsync();
            }
            catch (Exception erro)
            {
                // An error during the check shows the exception and returns false without opening
                // the Shopee module.
                HelperException.ShowLastException(erro);
                return false;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }

            // Only an explicit negative answer from the check sends the user to the Shopee module
            // to log in.
            if (!autenticado)
                NavegarShopeeModulo();

            return autenticado;
        }
        #endregion

        #region Props
        public ICommand AtualizarCategoriasCommand { get; set; }

        public ICommand SincronizarCommand { get; set; }

        public ICommand SincronizarTudoCommand { get; set; }

        public ICommand AcessarAnuncioCommand { get; set; }

        public ICommand ConsultarStatusAnuncioCommand { get; set; }

        public ICommand EnviarAnuncioCommand { get; set; }

        public ICommand EnviarTodosAnunciosCommand { get; set; }

        public ICommand PausarAnuncioCommand { get; set; }

        public ICommand AtivarAnuncioCommand { get; set; }

        public ICommand ExcluirAnuncioCommand { get; set; }

        public ICommand ImportarShopeeCommand { get; set; }

        public ICommand ReativarParaNovoAnuncioCommand { get; set; }
        #endregion
    }
}
