/*
 * Drives a screen that lines up the iFood menu's categories, items and complements with codes in
 * this system, and then applies or reverts that mapping on the server. Data comes either from a
 * navigation parameter or from the server in Carregar, and Preencher turns it into child view
 * models. Those children get two callbacks: a cached summary lookup
 * (ObterResumoItem/ObterResumoComplemento) and AtualizarIndicadores, which recounts pending and
 * duplicate links. Aplicar and Desfazer confirm with the user, run through ExecutarNoServidor,
 * show the result and reload everything.
 */
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.PedidosIfood.ViewModels
{
    public class RemapeamentoIfoodFichaViewModel : NavigationBase
    {
        #region Campos

        /// <summary>
        /// Channel factory to the server contract, used for loading, summaries, applying and
        /// reverting.
        /// </summary>
        private readonly IWService _service;
        /// <summary>
        /// True while Preencher builds the child view models, so callbacks fired during
        /// construction do not run AtualizarIndicadores on half-filled lists; Preencher then runs
        /// it once at the end.
        /// </summary>
        private bool _preenchendo;
        /// <summary>
        /// Summary cache keyed as "item|destino|codigo" or "complemento|tipo|codigo"; Preencher
        /// clears it, so every reload fetches summaries again.
        /// </summary>
        private readonly Dictionary<string, ResumoRemapeamentoIfoodDto> _resumos =
            new Dictionary<string, ResumoRemapeamentoIfoodDto>();

        #endregion

        #region [CONSTRUTOR]
        public RemapeamentoIfoodFichaViewModel(IWService service)
            : base("Mapear cardápio do iFood")
        {
            _service = service;
            Categorias = new ObservableCollection<RemapeamentoCategoriaViewModel>();
            Complementos = new ObservableCollection<RemapeamentoComplementoViewModel>();
            DescricaoGravar = "Aplicar no iFood";

            // Saving is possible as soon as at least one category or one complement is loaded,
            // even if nothing was changed.
            GravarCommand = new AsyncCommand(Aplicar,
                () => Categorias.Any() || Complementos.Any());

            // Reverting is offered only when the loaded data reports a previous mapping.
            DesfazerCommand = new AsyncCommand(Desfazer,
                () => !string.IsNullOrEmpty(UltimoRemapeamento));

            MinimizarCommand = new DelegateCommand(Minimizar);
            // The can-execute delegate always returns false, so maximizing is never possible from
            // here.
            MaximizarCommand = new DelegateCommand(() => { }, () => false);

            // Each time navigation parameters arrive, the screen is filled again from them or from
            // the server.
            ParametroInformado += async (sender, parametros) => await Iniciar(parametros);
        }

        private async Task Iniciar(NavigationParameters parametros)
        {
            // A ready DTO passed in navigation is used without a server call; any other value for
            // this entry triggers a fresh load.
            if (parametros["Remapeamento"] is RemapeamentoIfoodDto remapeamento)
                Preencher(remapeamento);
            else
                await Carregar();
        }

        #endregion

        #region MinimizarCommand

        public ICommand MinimizarCommand { get; }
        public ICommand MaximizarCommand { get; }

        private void Minimizar()
        {
            // Leaves this screen by navigating the work region to IniciaisView, passing along the
            // current parameters and ignoring the navigation result.
            NavigationService.Region.RegionManager.Regions[Regioes.TrabalhoRegion]
                .RequestNavigate("IniciaisView", result => { }, Parameters);
        }
        #endregion

        #region Propriedades

        public ObservableCollection<RemapeamentoCategoriaViewModel> Categorias { get; }
        public ObservableCollection<RemapeamentoComplementoViewModel> Complementos { get; }
        public string DescricaoGravar { get; }
        public ICommand GravarCommand { get; }
        public ICommand DesfazerCommand { get; }

        /// <summary>
        /// Status text rebuilt by AtualizarIndicadores.
        /// </summary>
        public string Pendencias
        {
            get { return GetProperty(() => Pendencias); }
            private set { SetProperty(() => Pendencias, value); }
        }

        public string UltimoRemapeamento
        {
            get { return GetProperty(() => UltimoRemapeamento); }
            private set { SetProperty(() => UltimoRemapeamento, value); }
        }

        /// <summary>
        /// Computed from UltimoRemapeamento, whose setter does not notify for it, so Preencher
        /// raises its change by hand.
        /// </summary>
        public string DicaDesfazer
        {
            get
            {
                return string.IsNullOrEmpty(UltimoRemapeamento)
                    ? "Nenhum mapeamento para reverter nesta loja"
                    : $"Último mapeamento: {UltimoRemapeamento}";
            }
        }

        #endregion

        #region Carga

        private async Task Carregar()
        {
            LoaderProcessoService.MostrarLoader("Lendo o cardápio do iFood...");

            // The continuation hides the loader on success and on failure; on failure it shows the
            // exception and leaves the current lists as they were.
            await _service.Canal<IPedidoIfoodModuleService, Task<RemapeamentoIfoodDto>>(x => x.ObterRemapeamento())
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // The observable collections bound to the view are rebuilt on the main thread.
                    ThreadPrincipal.Executar(() => Preencher(task.Result));
                });
        }

        private void Preencher(RemapeamentoIfoodDto remapeamento)
        {
            _preenchendo = true;

            var destinos = remapeamento.Destinos.ToList();
            // The first option is "do not change", followed by one per destination labelled by its
            // kind, e.g. a menu destination "Almoço" becomes "Menu: Almoço" and any other becomes
            // "Cardápio: ...".
            var opcoesItem = new[] { OpcaoRemapeamento.NaoAlterar() }
                .Concat(destinos.Select(destino => new OpcaoRemapeamento(destino.Codigo,
                    $"{(destino.Menu ? "Menu" : "Cardápio")}: {destino.Descricao}")))
                .ToList();

            var opcoesComplemento = remapeamento.OpcoesComplemento.ToList();
            _resumos.Clear();

            Complementos.Clear();
            // Complements must be built before categories, because the categories receive the
            // per-product lookup built from them.
            foreach (var complemento in remapeamento.Complementos)
            {
                Complementos.Add(new RemapeamentoComplementoViewModel(complemento, opcoesComplemento,
                    ObterResumoComplemento, AtualizarIndicadores));
            }

            // When several complements share a ProductId, only the first one is kept in the
            // lookup.
            var complementosPorProduto = Complementos.GroupBy(x => x.Dto.ProductId)
                .ToDictionary(x => x.Key, x => x.First());

            Categorias.Clear();
            foreach (var categoria in remapeamento.Categorias)
            {
                Categorias.Add(new RemapeamentoCategoriaViewModel(categoria, opcoesItem, destinos,
                    ObterResumoItem, AtualizarIndicadores, complementosPorProduto));
            }

            UltimoRemapeamento = remapeamento.UltimoRemapeamento;
            RaisePropertyChanged(() => DicaDesfazer);
            // The flag is cleared before the single recount, otherwise AtualizarIndicadores would
            // return early.
            _preenchendo = false;
            AtualizarIndicadores();
        }

        private void AtualizarIndicadores()
        {
            if (_preenchendo)
                return;

            var todosItens = Categorias.SelectMany(x => x.Itens).ToList();
            // Items with a code that are not paused are grouped by catalog and code, and every
            // member of a group of two or more counts as duplicate. Example: two items in catalog
            // C1 both set to code 10 share the key "C1|10" and are both flagged; a paused third
            // one is not.
            var duplicados = new HashSet<RemapeamentoItemViewModel>(todosItens
                .Where(x => !string.IsNullOrEmpty(x.Codigo) && !x.Pausar)
                .GroupBy(x => x.CatalogId + "|" + x.Codigo)
                .Where(x => x.Count() > 1)
                .SelectMany(x => x));

            // Every item is reset on each run, so a duplicate that gets resolved loses its flag.
            foreach (var item in todosItens)
            {
                item.Duplicado = duplicados.Contains(item);
            }

            var itensPendentes = todosItens.Count(x => x.Pendente);
            var complementosPendentes = Complementos.Count(x => x.Pendente);

            var pendencias = new List<string>();

            if (itensPendentes > 0)
                pendencias.Add(itensPendentes == 1
                    ? "1 item sem correspondência"
                    : $"{itensPendentes} itens sem correspondência");

            if (complementosPendentes > 0)
                pendencias.Add(complementosPendentes == 1
                    ? "1 complemento sem correspondência"
                    : $"{complementosPendentes} complementos sem correspondência");

            // Counts items, not codes, so two items sharing one code report "2 itens".
            if (duplicados.Any())
                pendencias.Add($"{duplicados.Count} itens apontando para o mesmo item do sistema");

            // Example: 1 pending item and 3 pending complements give "1 item sem correspondência ·
            // 3 complementos sem correspondência"; with no pending entries the all-linked text is
            // shown.
            Pendencias = pendencias.Any() ? string.Join(" · ", pendencias) : "Tudo ligado ao sistema";
        }

        private Task<ResumoRemapeamentoIfoodDto> ObterResumoItem(string codigoDestino, bool menu, string codigoItem)
        {
            // The cache key leaves out the menu flag, so the same destination and item code share
            // one cached summary whatever that flag is.
            return ObterResumo($"item|{codigoDestino}|{codigoItem}",
                () => _service.Canal<IPedidoIfoodModuleService, Task<ResumoRemapeamentoIfoodDto>>(
                    x => x.ObterResumoItemRemapeamento(codigoDestino, menu, codigoItem)));
        }

        private Task<ResumoRemapeamentoIfoodDto> ObterResumoComplemento(string codigo,
            TipoComplementoIfood tipo)
        {
            // The complement type is part of the key, so the same code under different types is
            // cached separately.
            return ObterResumo($"complemento|{tipo}|{codigo}",
                () => _service.Canal<IPedidoIfoodModuleService, Task<ResumoRemapeamentoIfoodDto>>(
                    x => x.ObterResumoComplementoRemapeamento(codigo, tipo)));
        }

        private async Task<ResumoRemapeamentoIfoodDto> ObterResumo(string chave,
            Func<Task<ResumoRemapeamentoIfoodDto>> obter)
        {
            // A hit returns the stored summary without calling the server; on a miss the result is
            // stored only if the call succeeds, since an exception propagates before the
            // assignment.
            if (_resumos.TryGetValue(chave, out var saved))
                return saved;

            return _resumos[chave] = await obter();
        }

        #endregion

        private async Task Aplicar()
        {
            // Counts are taken before any dialog, so the confirmation text reflects the state at
            // the moment of clicking.
            var categoriasAlteradas = Categorias.Count(x => x.Alterar);
            var itensAlterados = Categorias.SelectMany(x => x.Itens).Count(x => x.Alterar);
            var complementosAlterados = Complementos.Count(x => x.Alterar);
            var itensRepetidos = Categorias.SelectMany(x => x.Itens).Count(x => x.Duplicado);
            var complementosPagosPendentes = Complementos.Count(x => x.Pendente && x.Pago);

            // With nothing to change, the user may still choose to send the mapping so the server
            // rechecks product and complement-group links; any answer but Yes stops here.
            if (categoriasAlteradas + itensAlterados + complementosAlterados == 0 &&
                DialogoFactory.MostrarDialogoSimNao(
                    "Nenhum código será trocado. Conferir os vínculos dos produtos e grupos de " +
                    "complementos mesmo assim?") != System.Windows.MessageBoxResult.Yes)
                return;

            // With changes, the summary built below must be confirmed, otherwise nothing is sent.
            if (categoriasAlteradas + itensAlterados + complementosAlterados > 0 &&
                DialogoFactory.MostrarDialogoSimNao(MontarMensagemAplicar(categoriasAlteradas,
                    itensAlterados, complementosAlterados, itensRepetidos,
                    complementosPagosPendentes)) != System.Windows.MessageBoxResult.Yes)
                return;

            // All categories are sent, but only complements that have a system code chosen.
            var remapeamento = new RemapeamentoIfoodDto
            {
                Categorias = Categorias.Select(x => x.ParaDto()).ToList(),
                Complementos = Complementos.Where(x => !string.IsNullOrEmpty(x.Codigo))
                    .Select(x => x.ParaDto()).ToList()
            };

            await ExecutarNoServidor("Atualizando o cardápio do iFood...",
                x => x.AplicarRemapeamento(remapeamento));
        }

        /// <summary>
        /// Example: categorias 1, itens 3, others 0 give the header, "• 1 categoria", "• 3 itens",
        /// a blank line, the notice about order codes, a blank line and "Deseja continuar?".
        /// </summary>
        private static string MontarMensagemAplicar(int categorias, int itens, int complementos,
            int repetidos, int pagosPendentes)
        {
            var linhas = new List<string> { "Serão atualizados no iFood:" };
            if (categorias > 0)
                linhas.Add(categorias == 1 ? "• 1 categoria" : $"• {categorias} categorias");
            if (itens > 0)
                linhas.Add(itens == 1 ? "• 1 item" : $"• {itens} itens");
            if (complementos > 0)
                linhas.Add(complementos == 1 ? "• 1 complemento" : $"• {complementos} complementos");

            linhas.Add(string.Empty);
            linhas.Add("Após a atualização, os pedidos do iFood passarão a utilizar os códigos " +
                       "cadastrados no sistema.");

            var alertas = new List<string>();
            if (repetidos > 0)
                alertas.Add(repetidos == 1
                    ? "Existe 1 item do iFood apontando para o mesmo item do sistema que outro."
                    : $"Existem {repetidos} itens do iFood apontando para o mesmo item do sistema.");

            // Paid complements without a match add two alerts: one counting them and one saying
            // such orders will be rejected and cancelled.
            if (pagosPendentes > 0)
            {
                alertas.Add(pagosPendentes == 1
                    ? "Existe 1 complemento com valor no iFood sem correspondência no sistema."
                    : $"Existem {pagosPendentes} complementos com valor no iFood sem correspondência no sistema.");
                alertas.Add(pagosPendentes == 1
                    ? "Pedidos que incluírem esse complemento serão rejeitados e cancelados."
                    : "Pedidos que incluírem qualquer um desses complementos serão rejeitados e cancelados.");
            }

            // The "Atenção" block appears only when there is at least one alert.
            if (alertas.Any())
            {
                linhas.Add(string.Empty);
                linhas.Add("Atenção");
                linhas.AddRange(alertas);
            }

            linhas.Add(string.Empty);
            linhas.Add("Deseja continuar?");
            return string.Join(Environment.NewLine, linhas);
        }

        private async Task Desfazer()
        {
            // The prompt names the mapping being reverted; any answer but Yes leaves it in place.
            if (DialogoFactory.MostrarDialogoSimNao(
                    $"Reverter o mapeamento de {UltimoRemapeamento}?\n\n" +
                    "Os códigos voltam a ser os que estavam no iFood antes dele.") !=
                System.Windows.MessageBoxResult.Yes)
                return;

            await ExecutarNoServidor("Revertendo o mapeamento...", x => x.DesfazerRemapeamento());
        }

        /// <summary>
        /// Shared path for applying and reverting: it shows the loader, calls the server, shows the
        /// result text and reloads so the lists, cache and last-mapping info match the server.
        /// </summary>
        private async Task ExecutarNoServidor(string mensagem,
            Func<IPedidoIfoodModuleService, Task<ResultadoRemapeamentoIfoodDto>> executar)
        {
            LoaderProcessoService.MostrarLoader(mensagem);

            var resultado = await _service
                .Canal<IPedidoIfoodModuleService, Task<ResultadoRemapeamentoIfoodDto>>(executar)
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        // A fault yields null, so the check below skips both the result dialog and
                        // the reload.
                        return null;
                    }

                    return task.Result;
                });

            if (HelperObject.IsNull(resultado))
                return;

            DialogoFactory.MostrarDialogoConfirma(resultado.ToText);

            // Reloading goes through Carregar, which shows its own loader and refills the screen
            // through Preencher.
            await Carregar();
        }
    }
}
