/*
 * Drives a partial import of selected outgoing movements into a single target movement. When
 * navigation parameters arrive, it stores a callback and a target movement DTO, then asks the
 * service for import lines for the selected movement ids. It wraps each line in a per-line view
 * model, which has an editable stock type when the line has available stock. Saving sends the
 * target DTO plus every line's DTO to the service, calls FecharView and hands the returned
 * movement to the callback. Resetting needs confirmation and a permission, and it replaces the
 * line list with what the service returns. The Movimentacoes list decides whether parameters are
 * processed, enables saving and is disposed with the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public class ImportacaoParcialFichaViewModel : NavigationBase
    {
        /// <summary>
        /// Used by every remote call here, through Canal, which runs the service call and returns a
        /// task.
        /// </summary>
        private readonly IWService _service;

        /// <summary>
        /// The handler is subscribed here so it is in place before any navigation parameters are
        /// delivered.
        /// </summary>
        public ImportacaoParcialFichaViewModel(IWService service) : base("Importação parcial")
        {
            _service = service;
            ParametroInformado += OnParametroInformado;
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            ReiniciarQuantidadeCommand = new DelegateCommand(ReiniciarQuantidade, PodeReiniciarQuantidadeCommand);
        }

        private void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            var movimentacoesSelecionadas =
                navigationParameters["MovimentacoesSelecionadas"] as
                    IEnumerable<MovimentacaoBaseDto>;
            // Returns when the selected movements are absent or lines are already loaded, so a
            // later parameter notification never replaces a list that is already shown.
            if (movimentacoesSelecionadas == null || (Movimentacoes != null && Movimentacoes.Any()))
                return;

            // The callback and target DTO are stored before the asynchronous load starts, because
            // Gravar reads both.
            ProcessarAction(navigationParameters);
            ProcessarMovimentacaoDto(navigationParameters);
            ObterMovimentacoes(movimentacoesSelecionadas);
        }

        private void ProcessarAction(Prism.Regions.NavigationParameters navigationParameters)
        {
            var action =
                navigationParameters["AdicionarMovimentacaoImportada"] as
                    Action<MovimentacaoDto>;

            // A missing callback leaves any earlier one in place instead of clearing it.
            if (action != null)
                _action = action;
        }

        private void ProcessarMovimentacaoDto(Prism.Regions.NavigationParameters navigationParameters)
        {
            var movimentacaoDto =
                navigationParameters["MovimentacaoDto"] as
                    MovimentacaoDto;

            // When no DTO is passed, a new TransferenciaRapida movement is used. The flag is set
            // on the caller's own instance too, since the cast returns the same reference.
            _dto = movimentacaoDto ?? new MovimentacaoDto(TipoMovimentacao.TransferenciaRapida);
            _dto.CalculadoPeloSistema = true;
        }

        public AutorizacaoDto Autorizacao { get; set; }

        private void ObterMovimentacoes(
            IEnumerable<MovimentacaoBaseDto> movimentacoes)
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // Only the ids of the selected movements are sent. The continuation runs off the UI
            // thread, so updates to the list are marshalled through ThreadPrincipal.Executar.
            _service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<IEnumerable<MovimentacaoImportacaoParcialDto>>>(
                x => x.ObterMovimentacoesImportacaoParcial(movimentacoes.Select(i => i.Id)))
                .ContinueWith(task =>
                {
                    // The loader is hidden before the fault check, so it is cleared on both
                    // success and failure.
                    LoaderProcessoService.EsconderLoader();
                    ThreadPrincipal.Executar(() =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception, "");
                        }
                        else
                        {
                            // A line with available quantity 5 gets the editable view model. A
                            // line with 0 gets the base one, whose Quantidade stays at the default
                            // 0.
                            Movimentacoes =
                                task.Result.Select(x =>
                                    x.EstoqueDisponivel.Quantidade > 0
                                        ? new MovimentacaoImportacaoParcialViewModel(x)
                                        : new MovimentacaoImportacaoParcialViewModelBase(x)).ToList();
                        }
                    });
                });
        }

        #region Movimentacoes

        public IEnumerable<MovimentacaoImportacaoParcialViewModelBase> Movimentacoes
        {
            get { return GetProperty(() => Movimentacoes); }
            set { SetProperty(() => Movimentacoes, value); }
        }

        #endregion Movimentacoes

        #region Comandos

        private bool PodeGravar()
        {
            // Is false while nothing is loaded. For line quantities 0 and 2 it is true, because at
            // least one is positive.
            return Movimentacoes?.Any(x => x.Quantidade > 0) ?? false;
        }

        public ICommand GravarCommand { get; set; }

        private void Gravar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // Every line is sent, including lines whose quantity is zero.
            var movimentacoesImportacaoParcial = Movimentacoes.Select(x => x.ObterDto()).ToList();

            _service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<MovimentacaoDto>>(x => x.SalvarMovimentacoesImportacaoParcial(_dto, movimentacoesImportacaoParcial))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();
                    ThreadPrincipal.Executar(() =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception, "");
                        }
                        else
                        {
                            FecharView();
                            // The callback gets the movement returned by the service, and it is
                            // skipped when none was supplied.
                            _action?.Invoke(task.Result);
                        }
                    });
                });
        }

        private void ReiniciarQuantidade()
        {
            // Any answer other than Yes leaves the quantities untouched.
            if (
                DialogoFactory.MostrarDialogoSimNao(
                    @"Esse processo vai reiniciar as quantidades já entregues de todos os itens. Prosseguir?") !=
                MessageBoxResult.Yes)
            {
                return;
            }

            LoaderProcessoService.MostrarLoader("Processando...");

            // The current lines, including edits made in the stock types, are sent so the service
            // can compute the reset list.
            var movimentacoesImportacaoParcial = Movimentacoes.Select(x => x.ObterDto()).ToList();

            _service.Canal<IMovimentacaoSaidaModuleService, System.Threading.Tasks.Task<IEnumerable<MovimentacaoImportacaoParcialDto>>>(
                x => x.ReiniciarQuantidadeImportacaoParcial(movimentacoesImportacaoParcial))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception, "");
                    }
                    else
                    {
                        // On success the whole list is rebuilt with the same available-stock rule
                        // used when loading.
                        Movimentacoes =
                            task.Result.Select(x =>
                                x.EstoqueDisponivel.Quantidade > 0
                                    ? new MovimentacaoImportacaoParcialViewModel(x)
                                    : new MovimentacaoImportacaoParcialViewModelBase(x)).ToList();
                    }

                    // Runs whether or not the call failed: DormirSync receives 500 and a callback
                    // that calls RecuperarFoco and ProcessMessages.
                    DormirSync(500, () =>
                    {
                        RecuperarFoco();
                        ProcessMessages();
                    });
                });
        }

        private bool PodeReiniciarQuantidadeCommand()
        {
            // Enables the reset command only when the user holds PermitirReiniciarQuantidade for
            // MovimentacaoSaida.
            return
                DadosSistema.VerificarPermissao<MovimentacaoSaida,
                    PermitirReiniciarQuantidade>();
        }

        public ICommand ReiniciarQuantidadeCommand { get; set; }

        #endregion Comandos

        public override void Dispose()
        {
            // Unsubscribes first, then disposes each line so that editable lines release their
            // stock type view models.
            ParametroInformado -= OnParametroInformado;

            if (Movimentacoes != null)
            {
                foreach (var item in Movimentacoes)
                {
                    item.Dispose();
                }
            }

            base.Dispose();
        }

        private Action<MovimentacaoDto> _action;
        private MovimentacaoDto _dto;
    }

    /// <summary>
    /// Line view model for movements with available stock, whose quantity is edited through a stock
    /// type view model.
    /// </summary>
    public class MovimentacaoImportacaoParcialViewModel : MovimentacaoImportacaoParcialViewModelBase
    {
        public MovimentacaoImportacaoParcialViewModel(MovimentacaoImportacaoParcialDto dto) : base(dto)
        {
            // The stock type is built from the stock to import and the available stock, and its
            // view model part is kept.
            TipoEstoque = (new TipoEstoqueSaidaViewModel(dto.EstoqueImportar, dto.EstoqueDisponivel)).ObterTipoEstoque()
                .ViewModelBase;

            TipoEstoque.ProjectedAsViewModel();
            // Each time the stock type sets a quantity, its DTO is copied into the line DTO and
            // Quantidade follows it, so the two stay in step.
            TipoEstoque.ActionSetarQuantidade(() =>
            {
                dto.EstoqueImportar = TipoEstoque.Dto;
                Quantidade = TipoEstoque.Dto.Quantidade;
            });

            // Starts from the quantity already recorded for import.
            Quantidade = Dto.EstoqueImportar.Quantidade;
        }

        public TipoEstoqueBaseViewModel TipoEstoque
        {
            get { return GetProperty(() => TipoEstoque); }

            set { SetProperty(() => TipoEstoque, value); }
        }

        public override MovimentacaoImportacaoParcialDto ObterDto()
        {
            // A placeholder (exactly EstoqueDtoNull) or a normal stock is replaced by a plain
            // EstoqueDto. For example, Quantidade 3 on a normal stock gives Id equal to the
            // available stock's Id and Quantidade 3. Other stock kinds keep their detailed DTO.
            if (Dto.EstoqueImportar.IsExactlyObject<EstoqueDtoNull>() || Dto.EstoqueImportar.IsNormal)
            {
                Dto.EstoqueImportar = new EstoqueDto
                {
                    Id = Dto.EstoqueDisponivel.Id,
                    Quantidade = Quantidade
                };
            }

            // Every branch ends with the import stock pointing at the available stock's Id.
            Dto.EstoqueImportar.Id = Dto.EstoqueDisponivel.Id;

            // Returns the same Dto instance, which has been changed in place.
            return Dto;
        }

        public override void Dispose()
        {
            // Disposes only the stock type, since the base Dispose has no work.
            TipoEstoque.Dispose();
        }
    }

    /// <summary>
    /// Line view model for movements without available stock: it holds the DTO and a bound
    /// quantity, and ObterDto returns the DTO unchanged.
    /// </summary>
    public class MovimentacaoImportacaoParcialViewModelBase : BindableBase, IDisposable
    {
        public MovimentacaoImportacaoParcialViewModelBase(MovimentacaoImportacaoParcialDto dto)
        {
            Dto = dto;
        }

        public MovimentacaoImportacaoParcialDto Dto { get; }

        /// <summary>
        /// Read by PodeGravar to decide whether there is anything to save.
        /// </summary>
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        public virtual MovimentacaoImportacaoParcialDto ObterDto()
        {
            return Dto;
        }

        public virtual void Dispose()
        {
        }
    }
}
