/*
 * Three view models back the delivery screens. EntregaViewModel holds one delivery order and a
 * list of couriers, keeps the list's selection in step with the chosen courier, and builds the
 * control form. MapasAbaViewModel wraps another view model as a fixed "MAPA" tab and passes
 * validity and disposal through to it. MapasViewModel loads couriers from the delivery module
 * service and reloads their deliveries whenever the selected courier changes. AbrirMapa then
 * builds a round-trip route from the logged company's address through each listed delivery and
 * opens the generated result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Common;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    /// <summary>
    /// Edits the courier assigned to a single delivery order, choosing from a list that can grow
    /// through the person lookup.
    /// </summary>
    public class EntregaViewModel : ViewModelBase<EntregaDeliveryDto>, IViewModelPrincipal
    {
        #region [ Variáveis ]

        private readonly IWService _service;
        private readonly ISessaoService _sessaoService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IEventPublisher _eventPublisher;
        private readonly INotificacao _notificacao;

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// The list is filled before it is positioned, so the courier passed in is selected by
        /// matching Id; entregador is dereferenced here, so it must not be null. The Entregador
        /// property itself is not set by this constructor.
        /// </summary>
        public EntregaViewModel(IWService service,
                                ISessaoService sessaoService,
                                IImpressoraNaoFiscalService impressoraNaoFiscalService,
                                EntregaDeliveryDto pedido,
                                PessoaDto entregador,
                                IEnumerable<PessoaDto> entregadores,
                                IEventPublisher eventPublisher,
                                INotificacao notificacao)
        {
            _service = service;
            _sessaoService = sessaoService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _eventPublisher = eventPublisher;
            _notificacao = notificacao;
            EntregaDelivery = pedido;
            Entregadores = new Lista<PessoaDto>();
            Entregadores.Adicionar(entregadores);
            Entregadores.Posicionar(x => x.Id == entregador.Id);
        }

        #endregion

        #region [ Propriedades ]

        public EntregaDeliveryDto EntregaDelivery { get; set; }
        /// <summary>
        /// Assigning a courier runs ChangedCallback, which moves the list selection to the entry
        /// with the same Id.
        /// </summary>
        public PessoaDto Entregador
        {
            get => GetProperty(() => Entregador);
            set => SetProperty(() => Entregador, value, ChangedCallback);
        }

        private void ChangedCallback() => Entregadores.Posicionar(x => x.Id == Entregador.Id);

        public Lista<PessoaDto> Entregadores
        {
            get => GetProperty(() => Entregadores);
            set => SetProperty(() => Entregadores, value);
        }

        /// <summary>
        /// A new parameter object is built on every read. The validator rejects anyone whose
        /// Fisica.Entregador is EntregadorDtoNull and shows the centred message. An accepted person
        /// is handled on the main thread: if the Id is already listed, that entry is selected;
        /// otherwise the person is appended and the last item is selected.
        /// </summary>
        public ISelecaoCommandParameter EntregadorCommandParameter
        {
            get =>
                new SelecaoValidacaoCommandParameter<PessoaDto>(
                    "PessoaListaView",
                    pessoa => ThreadPrincipal.Executar(() =>
                    {
                        if (Entregadores.Existe(x => x.Id == pessoa.Id))
                        {
                            Entregadores.Posicionar(x => x.Id == pessoa.Id);
                            return;
                        }

                        Entregadores.Adicionar(pessoa);
                        Entregadores.PosicionarNoUltimo();
                    }),
                    new ValidateParameterPessoa<PessoaDto>(x => !x.Fisica.Entregador.Is<EntregadorDtoNull>(),
                        "Selecione uma pessoa do tipo 'Entregador'!", TipoPessoaCadastro.Entregador, System.Windows.HorizontalAlignment.Center));
        }

        #endregion

        #region [ Publicações ]

        public string ToTituloLista() => "Entregas";

        public override void ProjectedAsViewModel()
        {
        }

        public void AtualizarDto<T>(ref T dto)
        {
        }

        /// <summary>
        /// The form gets the same services this view model received.
        /// </summary>
        public IFormulario CriarFormulario() => new ControleDeEntregaFormulario(_service, _sessaoService, _impressoraNaoFiscalService, _eventPublisher, _notificacao);

        public string ToTituloFicha() => "Entregas";

        #endregion
    }

    /// <summary>
    /// Tab wrapper with constant title and subtitle; validity is read live from the wrapped view
    /// model.
    /// </summary>
    public class MapasAbaViewModel : IAbaViewModelBase
    {
        public MapasAbaViewModel(IViewModelBase vm)
        {
            ViewModel = vm;
        }

        /// <summary>
        /// Disposing the tab also disposes the view model it wraps.
        /// </summary>
        public void Dispose()
        {
            ViewModel.Dispose();
        }

        public string Titulo => "MAPA";
        /// <summary>
        /// No number is kept: Numero is null and SetarNumero returns this same instance.
        /// </summary>
        public short? Numero => null;
        public string SubTitulo => "Rotas para entregas";
        public bool Valido => ViewModel.Valido;
        public IViewModelBase ViewModel { get; }

        public IAbaViewModelBase SetarNumero(short numero)
        {
            return this;
        }
    }
    /// <summary>
    /// Route map screen for the deliveries of one selected courier.
    /// </summary>
    public class MapasViewModel : ViewModelDtoBase<object>
    {
        #region [ Variáveis ]

        private Otus.Infraestrutura.Services.GeradorDeRotasService _geradorDeRotasService;

        #endregion

        #region [ Construtor ]

        public MapasViewModel()
        {
            _geradorDeRotasService = new Otus.Infraestrutura.Services.GeradorDeRotasService();
            // ListaDeEntregas must exist before PreencherEntregadores runs, because the reload it
            // triggers starts by clearing this list.
            ListaDeEntregas = new Lista<EntregaDeliveryDto>();
            // The async void method runs synchronously up to its first await, so Entregadores is
            // already assigned when the constructor returns, but the couriers and deliveries
            // arrive later.
            PreencherEntregadores();
            AbrirMapaCommand = new DevExpress.Mvvm.DelegateCommand(AbrirMapa);
        }

        /// <summary>
        /// The handler is subscribed before the first courier is selected. The explicit reload
        /// afterwards loads the deliveries for that initial selection.
        /// </summary>
        private async void PreencherEntregadores()
        {
            Entregadores = new Lista<PessoaDto>();
            Entregadores.Adicionar(await Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IDeliveryModuleService, Task<IEnumerable<PessoaDto>>>(service => service.ObterEntregadoresAsync()));
            Entregadores.AlterouItemSelecionadoEvent += EntregadoresOnAlterouItemSelecionadoEvent;
            Entregadores.PosicionarNoPrimeiro();
            await AtualizarListaEntregas();
        }

        /// <summary>
        /// Each change of selected courier triggers a full reload of the delivery list.
        /// </summary>
        private async void EntregadoresOnAlterouItemSelecionadoEvent(object sender, PessoaDto pessoaDto) => await AtualizarListaEntregas();

        /// <summary>
        /// Clears the list, then requests every delivery with situation code 2 using an empty text
        /// filter, page 1 and a page size of 9999. Only entries whose courier Id matches the
        /// selected courier are kept. For example, if 5 deliveries return and 2 belong to the
        /// selected courier, the list ends with 2. On error the message is shown in a dialog and
        /// the list stays empty.
        /// </summary>
        public async Task AtualizarListaEntregas()
        {
            try
            {
                ListaDeEntregas.Limpar();

                var pesquisa = new MelriRa.Application.Main.Dto.PesquisaDto
                {
                    Informacao = new MelriRa.Application.Main.Dto.TextoNumericoDto { Texto = string.Empty },
                    Pagina = 1,
                    Tamanho = 9999
                };

                ListaDeEntregas.Adicionar((await Otus.Infraestrutura.Models.DadosSistema.GetService().Canal<IDeliveryModuleService, Task<IEnumerable<EntregaDeliveryDto>>>(service => service.ObterEntregasPorSituacaoAsync(2, pesquisa))).Where(x => x.Entregador.Id == Entregadores.ItemSelecionado?.Id));
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, horizontalAlignment:System.Windows.HorizontalAlignment.Center);
            }
        }

        public override void ProjectedAsViewModel()
        {
        }

        #endregion

        #region [ Publicações ]

        public void AbrirMapa()
        {
            if (!ListaDeEntregas.Itens.Any())
                return;

#pragma warning disable 4014
            Otus.Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Processando...");
            System.Threading.Tasks.Task.Run(() => ThreadPrincipal.Executar(() =>
            {
                try
                {
                    // A blank key throws here, so the catch below reports it and the finally still
                    // hides the loader.
                    if(string.IsNullOrWhiteSpace(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor))
                        throw new Exception(@"'Api_key' não definida nas configurações do sistema");

                    // The route service instance is reused across clicks, so earlier addresses are
                    // removed before new ones are added.
                    _geradorDeRotasService.LimparEnderecos();

                    var empresa = Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada;
                    // The company address is added first and again last, making the route a round
                    // trip: 3 deliveries give 5 addresses.
                    _geradorDeRotasService.AdicionarEndereco(empresa.Numero,
                        empresa.Logradouro,
                        empresa.Bairro,
                        empresa.Municipio.Nome,
                        empresa.Municipio.Uf.Sigla,
                        Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor
                    );

                    foreach (var entrega in ListaDeEntregas.Itens)
                        _geradorDeRotasService.AdicionarEndereco(entrega.Endereco, Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                    _geradorDeRotasService.AdicionarEndereco(empresa.Numero,
                        empresa.Logradouro,
                        empresa.Bairro,
                        empresa.Municipio.Nome,
                        empresa.Municipio.Uf.Sigla,
                        Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                    // The route is calculated before GerarRota is called, and the string GerarRota
                    // returns is opened with the system's default handler through Process.Start.
                    _geradorDeRotasService.CalcularRota(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Geral.GoogleMapsApiKey.Valor);

                    System.Diagnostics.Process.Start(_geradorDeRotasService.GerarRota());
                }
                catch (Exception e)
                {
                    HelperException.ShowLastException(e);
                }
                finally
                {
                    Otus.Infraestrutura.Models.LoaderProcessoService.EsconderLoader();
                }
            }));
#pragma warning restore 4014
        }

        #endregion

        #region [ Propriedades ]

        public Lista<EntregaDeliveryDto> ListaDeEntregas
        {
            get => GetProperty(() => ListaDeEntregas);
            set => SetProperty(() => ListaDeEntregas, value);
        }

        public Lista<PessoaDto> Entregadores
        {
            get => GetProperty(() => Entregadores);
            set => SetProperty(() => Entregadores, value);
        }

        /// <summary>
        /// Unlike the version in EntregaViewModel, this one has no courier-type validator and does
        /// not run on the main thread. A newly added person is appended but not selected.
        /// </summary>
        public ISelecaoCommandParameter EntregadorCommandParameter =>
            new SelecaoCommandParameter<PessoaDto>("PessoaListaView", dto =>
            {
                if (Entregadores.Existe(x => x.Id == dto.Id))
                {
                    Entregadores.Posicionar(x => x.Id == dto.Id);
                    return;
                }

                Entregadores.Adicionar(dto);
            }, true);

        public System.Windows.Input.ICommand AbrirMapaCommand { get; set; }


        #endregion

        #region [ IDisposable ]

        /// <summary>
        /// The handler is removed before the list references are released. The route service and
        /// the delivery list are disposed and set to null, so the instance must not be used after
        /// Dispose.
        /// </summary>
        public override void Dispose()
        {
            Entregadores.AlterouItemSelecionadoEvent -= EntregadoresOnAlterouItemSelecionadoEvent;
            _geradorDeRotasService.Dispose();
            _geradorDeRotasService = null;
            ListaDeEntregas.Dispose();
            ListaDeEntregas = null;
            base.Dispose();
        }

        #endregion
    }
}
