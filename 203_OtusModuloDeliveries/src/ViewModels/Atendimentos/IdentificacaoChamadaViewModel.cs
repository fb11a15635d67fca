/*
 * Drives the caller-identification step of a delivery order in a WPF/DevExpress MVVM screen: an
 * incoming-call event or a typed search text (Informacao) leads to a person search, then to either
 * a new-person form or the selection of an existing person. Selecting a person validates
 * segmentation and overdue debt, loads delivery start-up data from the server, fills in the
 * operation and presence indicators, price table and seller, and optionally replicates the last
 * order, announcing the result through IniciouNovaMovimentacao. The _pedidoAberto flag is shared
 * state that disables searching and silences incoming-call prompts once a person has been chosen.
 * Price table and seller changes raise their own events so item prices or sellers can be
 * recalculated elsewhere, and AtualizarDto finally copies all of this state into a
 * MovimentacaoDto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.IdentificacaoChamada;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Services;
using Otus.Modulo.Deliveries.ViewModels.Base;
using Otus.Modulo.Deliveries.Resources;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos
{
    /// <summary>
    /// The base class supplies Dto, whose Itens decide whether price-table and seller changes offer
    /// to update existing items.
    /// </summary>
    public class IdentificacaoChamadaViewModel : NavegacaoNaFicha<MovimentacaoDto, NavigationBase>
    {
        #region Fields

        private readonly IWService _service;
        private readonly INotificacao _notificacao;
        private readonly IIdentificadorDeChamadaService _identificadorDeChamadaService;
        private readonly IInteracaoBarraTarrefaService _interacaoBarraTarrefaService;
        /// <summary>
        /// Set to true in SelecionouPessoa just before the delivery data is requested, and reset
        /// only when a search or a selection throws; while true, PodePesquisarPessoa is false and
        /// incoming calls do not prompt.
        /// </summary>
        private bool _pedidoAberto;
        /// <summary>
        /// Holds the last incoming number even when an order is already open, so the call is not
        /// lost; IniciarAtendimento clears it after starting the search.
        /// </summary>
        public string NumeroEmEspera;
        /// <summary>
        /// Raised around the yes/no dialog in IniciarAtendimento so that repeated ring events
        /// arriving while the dialog is shown are ignored.
        /// </summary>
        private bool _recebendoChamada;

        #endregion


        #region Events

        /// <summary>
        /// Raised only after the user agrees to recalculate and only when the movement already has
        /// items.
        /// </summary>
        public event EventHandler<TabelaPrecoDto> AlterouTabelaPrecoCalcularItensEvent;
        public event EventHandler<PessoaDto> AlterouVendedorEvent;
        /// <summary>
        /// The key is the movement being started; the value is true when it was copied from the
        /// last order and false for a fresh one.
        /// </summary>
        public event EventHandler<KeyValuePair<MovimentacaoDto, bool>> IniciouNovaMovimentacao;

        #endregion


        #region Constructors

        public IdentificacaoChamadaViewModel(
            IWService service,
            MovimentacaoDto dto,
            NavigationBase navigation,
            INotificacao notificacao,
            IIdentificadorDeChamadaService identificadorDeChamadaService,
            IInteracaoBarraTarrefaService interacaoBarraTarrefaService)
            : base(dto, navigation)
        {
            _service = service;
            _notificacao = notificacao;
            _identificadorDeChamadaService = identificadorDeChamadaService;
            _interacaoBarraTarrefaService = interacaoBarraTarrefaService;

            // Search is enabled only while no order is open; saving depends on the Valid flag,
            // which covers the [Valid]-marked DadosPessoaViewModel.
            PesquisarPessoaCommand = new DelegateCommand(PesquisarPessoa, PodePesquisarPessoa);
            GravarPessoaCommand = new DelegateCommand(GravarPessoa, PodeGravarPessoa);
            MostrarHistoricoCommand = new DelegateCommand(MostrarHistorico);
            // Starts with a null-object movement because Dispose calls Dispose on this property
            // without a null check.
            DadosUltimaMovimentacao = new DadosUltimaMovimentacao(new MovimentacaoDtoNull());
            // The history panel state is kept as the text "0" or "1" and flipped by
            // MostrarHistorico.
            EstadoDaAnimacao = "0";
            // Unsubscribed in Dispose so the long-lived call service does not keep raising events
            // into a discarded view model.
            _identificadorDeChamadaService.RecebendoChamadaEvent += IdentificadorDeChamadaServiceOnRecebendoChamadaEvent;

            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
            RemoverVendedorCommand = new DelegateCommand(RemoverVendedor, PodeRemoverVendedor);
        }

        #endregion

        #region Search Customer

        /// <summary>
        /// Runs as async void, so every failure must be caught here; it searches all person types
        /// with the current Informacao, first page only, 100 per page, so at most 100 matches are
        /// ever considered.
        /// </summary>
        private async void PesquisarPessoa()
        {
            try
            {
                PesquisaDto objetoPesquisaTodos = new PesquisaDto
                {
                    Informacao = new PesquisaPessoaDto
                    {
                        Informacao = Informacao.ToStringEmptyWhenNull(),
                        TipoPessoaCadastro = TipoPessoaCadastro.Todos
                    },
                    Pagina = 1,
                    Tamanho = 100
                };

                PaginaEntityDto pagina = await _service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisaTodos));

                // OfType keeps only PessoaDto entries from the page list before the result is
                // processed.
                ProcessarRetornoPesquisa(pagina.Lista.OfType<PessoaDto>());
            }
            catch (Exception e)
            {
                // Clears the open-order flag so a new search or an incoming call can proceed after
                // a failed search.
                _pedidoAberto = false;
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Branches on the number of matches: none offers a new registration, exactly one is
        /// selected directly, and two or more open the list view for the user to choose.
        /// </summary>
        private async void ProcessarRetornoPesquisa(IEnumerable<PessoaDto> resultado)
        {
            List<PessoaDto> pagina = resultado.ToListEmptyWhenNull();

            if (!pagina.Any())
            {
                IniciarMovimentacaoComNovoCadastroDePessoa();

                return;
            }

            if (pagina.Count == 1)
            {
                await SelecionouPessoa(pagina.FirstOrDefault());

                return;
            }

            // The list view receives the original search text and returns the chosen person
            // through CallbackSelecaoPessoaCommandParameter, which runs the same selection path as
            // a single match.
            PessoaCommandParameter = new SelecaoCommandParameter<PessoaDto>("PessoaListaView",
                CallbackSelecaoPessoaCommandParameter);
            PessoaCommandParameter.Parametros.Add("InformacaoPesquisa", Informacao);

            Navegar(PessoaCommandParameter);
        }

        protected async void CallbackSelecaoPessoaCommandParameter(PessoaDto pessoa)
        {
            await SelecionouPessoa(pessoa);
        }

        private bool PodePesquisarPessoa()
        {
            return _pedidoAberto == false;
        }

        #endregion

        #region Save Customer

        private bool PodeGravarPessoa()
        {
            // Enables saving only while the person data passes validation.
            return Valid;
        }

        /// <summary>
        /// Copies the edited fields into the person DTO, then adds it when Id is empty or updates
        /// it otherwise; the returned DTO refreshes the form and a non-replicated movement event is
        /// raised with the current movement data.
        /// </summary>
        private async void GravarPessoa()
        {
            try
            {
                var pessoaDto = DadosPessoaViewModel.Dto;
                DadosPessoaViewModel.AtualizarDto(ref pessoaDto);

                PessoaDto dto;

                if (string.IsNullOrEmpty(pessoaDto.Id))
                {
                    dto = await _service.Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AdicionarAsync(pessoaDto));
                    _notificacao.MostrarNotificacao("Pessoa cadastrada com sucesso!");
                }
                else
                {
                    dto = await _service.Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AtualizarAsync(pessoaDto));

                    _notificacao.MostrarNotificacao("Pessoa atualizada com sucesso!");
                }

                DadosPessoaViewModel.AtualizarInformacoes(dto);
                OnIniciouNovaMovimentacao(DadosMovimentacaoViewModel.Dto, false);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Re-raises a child change as a change of the whole DadosPessoaViewModel property so that
        /// bindings and validation on it are re-evaluated, which in turn updates
        /// GravarPessoaCommand through Valid.
        /// </summary>
        private void DadosPessoaViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => DadosPessoaViewModel);
        }

        /// <summary>
        /// The guard order matters: calls during an open dialog and empty numbers are dropped, the
        /// number is then remembered, and only when no order is open does the user get asked.
        /// </summary>
        private void IdentificadorDeChamadaServiceOnRecebendoChamadaEvent(object sender, string numero)
        {
            if (_recebendoChamada) return;
            if (string.IsNullOrEmpty(numero)) return;
            NumeroEmEspera = numero;
            if (_pedidoAberto) return;
            IniciarAtendimento(numero);
        }

        /// <summary>
        /// Public so the waiting number can also be handled later by calling it directly with
        /// NumeroEmEspera.
        /// </summary>
        public void IniciarAtendimento(string numero)
        {
            _recebendoChamada = true;

            var messageBoxResult = DialogoFactory.MostrarDialogoSimNao(string.Format("Nova ligação de: {0}. Deseja abrir um pedido agora?", numero));

            // Cleared right after the dialog returns, whatever the answer, so the next ring can
            // prompt again.
            _recebendoChamada = false;

            if (messageBoxResult != MessageBoxResult.Yes) return;

            // On acceptance, the delivery module is brought forward before the number is placed in
            // Informacao and searched.
            _interacaoBarraTarrefaService.ChamarModulo(typeof(DeliveryViewModel));

            Informacao = numero;

            // PesquisarPessoa is async void, so it returns at its first await and NumeroEmEspera
            // is cleared before the search result is processed.
            PesquisarPessoa();

            NumeroEmEspera = string.Empty;
        }

        private void MostrarHistorico()
        {
            EstadoDaAnimacao = EstadoDaAnimacao == "0" ? "1" : "0";
        }
        #region TabelaPreco

        public ICommand RemoverTabelaPrecoCommand { get; set; }

        /// <summary>
        /// A new parameter is built on each read; its callback stores the chosen table and then
        /// offers item recalculation.
        /// </summary>
        public virtual SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView",
                    tabelaPreco =>
                    {
                        TabelaPreco = tabelaPreco;
                        VerificarRecalcularComNovaTabelaPreco(tabelaPreco);
                    }, true);
            }
        }

        /// <summary>
        /// Nothing is asked when the movement has no items; any dialog result other than No leads
        /// to the recalculation event.
        /// </summary>
        protected void VerificarRecalcularComNovaTabelaPreco(TabelaPrecoDto tabelaPrecoDto)
        {
            if (Dto.Itens.Any() == false)
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Deseja recalcular os preços dos itens da movimentação?") == MessageBoxResult.No)
                return;

            OnAlterouTabelaPrecoCalcularItensEvent(tabelaPrecoDto);
        }

        private void OnAlterouTabelaPrecoCalcularItensEvent(TabelaPrecoDto e)
        {
            AlterouTabelaPrecoCalcularItensEvent?.Invoke(this, e);
        }

        private bool PodeRemoverTabelaPreco()
        {
            // Removal is possible only while a real price table, not the null object, is set.
            return HelperObject.Is<TabelaPrecoDtoNull>(TabelaPreco) == false;
        }

        private void RemoverTabelaPreco()
        {
            // Removing the table also offers recalculation, passing the null-object table to the
            // event.
            TabelaPreco = new TabelaPrecoDtoNull();

            VerificarRecalcularComNovaTabelaPreco(TabelaPreco);
        }

        #endregion

        #region Seller

        public ICommand RemoverVendedorCommand { get; set; }

        public ISelecaoCommandParameter VendedorCommandParameter
        {
            get
            {
                // The person list is opened with ValidacaoVendedor, so only people registered as
                // sellers can be picked.
                return
                    new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", CallbackSetVendedor, ValidacaoVendedor);
            }
        }

        private ValidateParameterPessoa<PessoaDto> ValidacaoVendedor
        {
            get
            {
                // Accepts a person only when Fisica.Vendedor is exactly a VendedorDto, shows
                // Messages.CadastroTipoVendedor otherwise, and searches with the Vendedor person
                // type.
                return new ValidateParameterPessoa<PessoaDto>(
                    pessoaDto => HelperObject.IsExactlyObject<VendedorDto>(pessoaDto.Fisica.Vendedor),
                    Messages.CadastroTipoVendedor,
                    TipoPessoaCadastro.Vendedor);
            }
        }

        public ICommand PesquisarVendedorCommand
        {
            get { return new DelegateCommand<ICommand>(PesquisarVendedor); }
        }

        /// <summary>
        /// Searches by the typed seller name; navigation to the list goes through the command
        /// passed in as the argument, and the current seller's Id is passed along.
        /// </summary>
        private async void PesquisarVendedor(ICommand navegarCommand)
        {
            await
                PesquisaPessoa.ExecutarAsync(NomeVendedor, TipoPessoaCadastro.Vendedor, CallbackSetVendedor,
                    parametro => navegarCommand.Execute(parametro), true, ValidacaoVendedor,
                    null, null, Vendedor?.Id);
        }

        /// <summary>
        /// The seller is applied only from within the PIN validation callback; any exception is
        /// shown instead of being propagated.
        /// </summary>
        private void CallbackSetVendedor(PessoaDto dto)
        {
            try
            {
                CallbackSetVendedorEx.ValidarPin(dto, () =>
                {
                    SetarVendedor(dto);
                });
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Replacing an existing, different real seller requires the remove/change seller
        /// permission; when the permission check returns null, the current seller stays.
        /// </summary>
        private void SetarVendedor(PessoaDto dto)
        {
            if (HelperObject.IsExactlyObject<PessoaDto>(Vendedor)
                && Vendedor.Id != dto.Id
                && AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            Vendedor = dto;

            // Existing items are only offered the new seller when the movement has items and the
            // user answers Yes, and then only items without a seller are meant.
            if (Dto.Itens.Any() == false)
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Deseja atribuir o vendedor selecionado para os produtos que não possuem vendedor?") != MessageBoxResult.Yes)
                return;

            OnAlterouVendedorEvent(dto);
        }

        private void OnAlterouVendedorEvent(PessoaDto e)
        {
            AlterouVendedorEvent?.Invoke(this, e);
        }

        private bool PodeRemoverVendedor()
        {
            // Removal is enabled only while a real seller, not the null object, is set.
            return HelperObject.Is<PessoaDtoNull>(Vendedor) == false;
        }

        private void RemoverVendedor()
        {
            // Removing a real seller is blocked the same way as replacing one when the permission
            // check returns null.
            if (HelperObject.IsExactlyObject<PessoaDto>(Vendedor)
                && AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirRemoverTrocarVendedorTecnico>() == null)
                return;

            Vendedor = new PessoaDtoNull();
        }
        #endregion

        #region Seleção de Pessoa
        /// <summary>
        /// Runs the whole selection: warnings, debt checks, delivery start-up data, indicators,
        /// price table, seller and the choice between a new or replicated order; failures reset
        /// _pedidoAberto and are shown in a dialog.
        /// </summary>
        protected virtual async Task SelecionouPessoa(PessoaDto pessoa)
        {
            try
            {
                // The segmentation warning appears only when the segmentation is present, is not
                // the null object and is flagged to alert the operator; it is informational and
                // does not stop the selection.
                if (HelperObject.IsNotNull(pessoa.Segmentacao) && HelperObject.IsNot<SegmentacaoDtoNull>(pessoa.Segmentacao) && pessoa.Segmentacao.AlertarOperadorAoIndicarNaMovimentacao)
                {
                    DialogoFactory.MostrarDialogoConfirma($"Você está indicando uma pessoa que possui segmentação:\n{pessoa.Segmentacao.SegmentacaoToText}", false, HorizontalAlignment.Left);
                }

                // The person is refreshed from the server before the debt checks, so these use the
                // current overdue value.
                var pessoaDtoAtualizado = await _service.Canal<IPessoaModuleService, Task<PessoaDto>>(service => service.AtualizarDtoAsync(pessoa));

                // With an overdue amount, selection stops when the configured alert is not
                // confirmed with OK, or when the user lacks permission to sell to defaulters; in
                // both cases _pedidoAberto stays unchanged.
                if (pessoaDtoAtualizado.Cliente.ValorEmAtraso > 0M)
                {
                    if (ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor && DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(pessoaDtoAtualizado.Cliente.AvisoValorEmAtraso, "Situação 1. Verifique!") != MessageBoxResult.OK)
                    {
                        pessoa = new PessoaDtoNull();
                        return;
                    }

                    if (AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirVenderParaInadimplente>() == null)
                    {
                        pessoa = new PessoaDtoNull();
                        return;
                    }
                }

                // Set before the server call so a concurrent ring or search is blocked while the
                // order is being prepared.
                _pedidoAberto = true;

                DeliveryDto deliveryDto = await _service.Canal<IDeliveryModuleService, Task<DeliveryDto>>(service => service.ObterDadosInicializacaoDeliveryAsync(pessoaDtoAtualizado.Id));

                // The person's own operation indicator wins when it has a description; otherwise a
                // non-foreign person classified F, J or R gets the final-consumer indicator, and
                // anyone else gets the normal one.
                if (!HelperString.IsNullOrEmpty(pessoa.IndicadorOperacao.Descricao))
                {
                    deliveryDto.NovaMovimentacao.IndicadorOperacao = pessoa.IndicadorOperacao;
                }
                else
                {
                    if (!HelperObject.IsExactlyObject<EstrangeiroDto>(pessoa.Estrangeiro))
                    {
                        if (pessoa.Classificacao.Codigo == (short)TipoClassificacaoCadastro.F || pessoa.Classificacao.Codigo == (short)TipoClassificacaoCadastro.J || pessoa.Classificacao.Codigo == (short)TipoClassificacaoCadastro.R)
                            deliveryDto.NovaMovimentacao.IndicadorOperacao = IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal().ProjectedAsDto();
                        else
                            deliveryDto.NovaMovimentacao.IndicadorOperacao = IndicadoresOperacaoConsumidorFinal.ObterNormal().ProjectedAsDto();
                    }
                    else
                    {
                        deliveryDto.NovaMovimentacao.IndicadorOperacao = IndicadoresOperacaoConsumidorFinal.ObterNormal().ProjectedAsDto();
                    }                    
                }

                // A presence code of 5 from the server is kept; otherwise states are compared,
                // e.g. person in SP and company in RJ gives code 9, while equal states, or both
                // missing, give PESSOALMENTE.
                if (deliveryDto.NovaMovimentacao.IndicadorPresencaComprador.Codigo != 5)
                {
                    deliveryDto.NovaMovimentacao.IndicadorPresencaComprador = pessoa.EnderecoPrincipal?.Municipio?.UF?.Sigla != deliveryDto.NovaMovimentacao.Empresa.EnderecoPrincipal?.Municipio?.UF?.Sigla
                        ? IndicadoresPresencaComprador.ObterPorCodigo(9).ProjectedAsDto()
                        : IndicadoresPresencaComprador.ObterPorCodigo((short)TipoIndicadorPresenca.PESSOALMENTE).ProjectedAsDto();
                }

                // A fresh form is built from the refreshed person; removing the handler before
                // adding it keeps exactly one subscription.
                DadosPessoaViewModel = new DadosPessoaViewModel(pessoaDtoAtualizado);
                DadosPessoaViewModel.PropertyChanged -= DadosPessoaViewModelOnPropertyChanged;
                DadosPessoaViewModel.PropertyChanged += DadosPessoaViewModelOnPropertyChanged;

                // The client's own price table is used only when active, otherwise the default of
                // the new movement.
                TabelaPreco = pessoaDtoAtualizado.Cliente.TabelaPreco.Ativo ? pessoaDtoAtualizado.Cliente.TabelaPreco : deliveryDto.NovaMovimentacao.TabelaPreco;
                Vendedor = deliveryDto.NovaMovimentacao.VendedorResponsavel;

                // A client seller reference that parses to a non-default id overrides the default
                // seller; an inactive seller becomes the null object.
                if (HelperObjectId.IsDefaultOrEmpty(HelperObjectId.TryParseReferencia(pessoaDtoAtualizado.Cliente.VendedorReferencia)) == false)
                {
                    var vendedor = _service.Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoaDtoAtualizado.Cliente.VendedorReferencia));
                    Vendedor = vendedor.Ativo ? vendedor : new PessoaDtoNull();
                }

                MostrarTabelaPrecoVendedor = true;

                // Short-circuiting means the replication question is asked only when a last order
                // exists and the configuration requests it; any answer but Yes starts a fresh
                // movement.
                if (HelperObject.Is<MovimentacaoDtoNull>(deliveryDto.UltimaMovimentacao) || 
                    !ConfiguracaoDto.SolicitarReplicacaoUltimoDelivey || DialogoFactory.MostrarDialogoSimNao("Deseja replicar o último pedido?") != MessageBoxResult.Yes)
                {
                    DadosMovimentacaoViewModel = new DadosMovimentacaoViewModel(deliveryDto.NovaMovimentacao);
                    DadosUltimaMovimentacao = new DadosUltimaMovimentacao(deliveryDto.UltimaMovimentacao);
                    OnIniciouNovaMovimentacao(deliveryDto.NovaMovimentacao, false);
                }
                else
                {
                    // When replicating, every copied item gets the configured sales department and
                    // the person is cleared, so the copy starts as a new order for the selected
                    // person.
                    ConfiguracaoDepartamentoVenda configDepartamentoVenda = ConfiguracaoDto.ObterDepartamentoVenda();

                    foreach (ItemDto item in deliveryDto.UltimaMovimentacao.Itens)
                    {
                        item.DepartamentoReferencia = configDepartamentoVenda.DepartamentoVendaReferencia;
                    }

                    deliveryDto.UltimaMovimentacao.Pessoa = new PessoaDtoNull();
                    DadosMovimentacaoViewModel = new DadosMovimentacaoViewModel(deliveryDto.UltimaMovimentacao);
                    // In this branch the event is raised before DadosUltimaMovimentacao is
                    // replaced, the reverse of the fresh-order branch.
                    OnIniciouNovaMovimentacao(deliveryDto.UltimaMovimentacao, true);
                    DadosUltimaMovimentacao = new DadosUltimaMovimentacao(deliveryDto.UltimaMovimentacao);
                }
            }
            catch (Exception e)
            {
                _pedidoAberto = false;
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Becomes true once a person is selected or a new registration is started, revealing the
        /// price table and seller fields.
        /// </summary>
        public bool MostrarTabelaPrecoVendedor
        {
            get { return GetProperty(() => MostrarTabelaPrecoVendedor); }
            set { SetProperty(() => MostrarTabelaPrecoVendedor, value); }
        }

        #endregion

        #region New Delivery

        /// <summary>
        /// Offers to register the caller when the search found nobody; the new form defaults to
        /// classification F with an undefined operation indicator.
        /// </summary>
        public async void IniciarMovimentacaoComNovoCadastroDePessoa()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Cliente não localizado, deseja fazer um novo cadastro?") != MessageBoxResult.Yes)
                    return;

                DeliveryDto deliveryDto = await _service.Canal<IDeliveryModuleService, Task<DeliveryDto>>(service => service.ObterNovaMovimentacaoAsync());

                // O tipo de pessoa padrão e principal é pessoa física.
                DadosPessoaViewModel = new DadosPessoaViewModel(new PessoaDto
                {
                    Classificacao = new ClassificacaoDto { Codigo = (short)TipoClassificacaoCadastro.F },
                    IndicadorOperacao = new CodigoDescricaoDto { Codigo = -1, Descricao = "Não definido" },
                });
                MostrarTabelaPrecoVendedor = true;

                // The search text becomes the phone when it holds at least eight digits, e.g.
                // "(11) 3333-4444" gives "1133334444", ten digits; text with fewer digits becomes
                // the name.
                if (HelperString.ApenasNumeros(Informacao).Length >= 8)
                {
                    DadosPessoaViewModel.DadosTelefoneViewModel.Telefone = Informacao;
                }
                else
                {
                    DadosPessoaViewModel.Nome = Informacao;
                }

                DadosPessoaViewModel.PropertyChanged -= DadosPessoaViewModelOnPropertyChanged;
                DadosPessoaViewModel.PropertyChanged += DadosPessoaViewModelOnPropertyChanged;

                DadosMovimentacaoViewModel = new DadosMovimentacaoViewModel(deliveryDto.NovaMovimentacao);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        #endregion

        #endregion

        #region Properties

        #region Commands

        /// <summary>
        /// Kept so the list-view selection can be reached while it is open, and cleared in Dispose.
        /// </summary>
        public SelecaoCommandParameter<PessoaDto> PessoaCommandParameter { get; set; }

        public ICommand GravarPessoaCommand { get; set; }

        public ICommand MostrarHistoricoCommand { get; set; }

        public ICommand PesquisarPessoaCommand { get; set; }

        #endregion

        #region Data

        /// <summary>
        /// Marks this child view model for the validation that feeds Valid and PodeGravarPessoa.
        /// </summary>
        [Valid]
        public DadosPessoaViewModel DadosPessoaViewModel
        {
            get { return GetProperty(() => DadosPessoaViewModel); }
            set { SetProperty(() => DadosPessoaViewModel, value); }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }

        /// <summary>
        /// Each change of the seller rewrites NomeVendedor, which in turn runs the name-cleared
        /// check.
        /// </summary>
        public PessoaDto Vendedor
        {
            get { return GetProperty(() => Vendedor); }
            set
            {
                SetProperty(() => Vendedor, value, () =>
                {
                    NomeVendedor = ObterNomeVendedor();
                });
            }
        }

        /// <summary>
        /// After each change, an empty name triggers removal of the current seller.
        /// </summary>
        public string NomeVendedor
        {
            get
            {
                return GetProperty(() => NomeVendedor);
            }
            set
            {
                SetProperty(() => NomeVendedor, value, RemoverVendedorQuandoNomeApagado);

            }
        }

        /// <summary>
        /// Returns an empty string for a missing or null-object seller, so the name field never
        /// shows a placeholder.
        /// </summary>
        private string ObterNomeVendedor()
        {
            if (!HelperObject.IsNull(Vendedor) &&
                !HelperObject.Is<PessoaDtoNull>(Vendedor))
                return Vendedor.Nome;

            return string.Empty;
        }

        /// <summary>
        /// Clearing the seller name removes the seller; if the permission check keeps the seller,
        /// the name is written back and re-raised 50 ms later so the view shows it again.
        /// </summary>
        private void RemoverVendedorQuandoNomeApagado()
        {
            if (!HelperString.IsNullOrEmpty(NomeVendedor))
                return;

            if (HelperObject.IsNull(Vendedor) ||
                HelperObject.Is<PessoaDtoNull>(Vendedor))
                return;

            RemoverVendedor();

            if (HelperObject.Is<PessoaDtoNull>(Vendedor))
                return;

            //PROBLEMA: Após remover o vendedor, a variável de origem ainda permanece... 
            //Mudar algo na variável (append, por exemplo) força uma refresh no campo View.
            NomeVendedor = Vendedor.Nome;
            DormirAsync(50, x => RaisePropertyChanged(() => NomeVendedor));
        }

        public DadosUltimaMovimentacao DadosUltimaMovimentacao
        {
            get { return GetProperty(() => DadosUltimaMovimentacao); }
            set { SetProperty(() => DadosUltimaMovimentacao, value); }
        }

        public DadosMovimentacaoViewModel DadosMovimentacaoViewModel
        {
            get { return GetProperty(() => DadosMovimentacaoViewModel); }
            set { SetProperty(() => DadosMovimentacaoViewModel, value); }
        }

        public string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        /// <summary>
        /// Packs the movement and the replication flag into one pair for the subscribers.
        /// </summary>
        protected virtual void OnIniciouNovaMovimentacao(MovimentacaoDto e, bool replicando)
        {
            IniciouNovaMovimentacao?.Invoke(this, new KeyValuePair<MovimentacaoDto, bool>(e, replicando));
        }

        public string EstadoDaAnimacao
        {
            get { return GetProperty(() => EstadoDaAnimacao); }
            set { SetProperty(() => EstadoDaAnimacao, value); }
        }
        #endregion

        #endregion

        #region Overrides

        /// <summary>
        /// Detaches the person-form and call-service handlers before disposing the children;
        /// DadosUltimaMovimentacao is disposed without a null check because the constructor always
        /// sets it.
        /// </summary>
        public override void Dispose()
        {
            if (DadosPessoaViewModel != null)
            {
                DadosPessoaViewModel.PropertyChanged -= DadosPessoaViewModelOnPropertyChanged;
                DadosPessoaViewModel.Dispose();
                DadosPessoaViewModel = null;
            }

            _identificadorDeChamadaService.RecebendoChamadaEvent -= IdentificadorDeChamadaServiceOnRecebendoChamadaEvent;

            DadosUltimaMovimentacao.Dispose();
            DadosUltimaMovimentacao = null;

            DadosMovimentacaoViewModel?.Dispose();
            DadosMovimentacaoViewModel = null;

            PessoaCommandParameter = null;
        }

        /// <summary>
        /// Ignores anything that is not a MovimentacaoDto; price table and seller fall back to null
        /// objects, and a null-object person is swapped for a new PessoaDto so the form can fill
        /// it.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (dto as MovimentacaoDto == null)
                return;

            var movimentacaoDto = dto as MovimentacaoDto;
            movimentacaoDto.TabelaPreco = TabelaPreco ?? new TabelaPrecoDtoNull();
            movimentacaoDto.VendedorResponsavel = Vendedor ?? new PessoaDtoNull();
            var pessoaDto = movimentacaoDto.Pessoa.Is<PessoaDtoNull>() ? new PessoaDto() : movimentacaoDto.Pessoa;

            DadosPessoaViewModel?.AtualizarDto(ref pessoaDto);
            movimentacaoDto.Pessoa = pessoaDto;

            DadosMovimentacaoViewModel?.AtualizarDto(ref movimentacaoDto);
            // Type, calculation flag, document model and emission time are set after the movement
            // form writes its data, so they override whatever it wrote, and the base class runs
            // last.
            movimentacaoDto.Tipo = TipoMovimentacao.Saida;
            movimentacaoDto.CalculadoPeloSistema = true;
            movimentacaoDto.Modelo = new ModeloDocumentoFiscalDto();

            movimentacaoDto.DataHoraEmissao = HelperDate.Now;
            base.AtualizarDto(ref movimentacaoDto);
        }

        #endregion
    }
}
