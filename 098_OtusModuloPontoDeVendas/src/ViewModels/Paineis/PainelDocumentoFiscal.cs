/*
 * Declares the state of a point-of-sale fiscal document panel: repository and service
 * dependencies, Rx subscription holders, state flags, a state object, a thread-safe item queue and
 * two private events. It is one part of a partial class, and the shown members are declarations
 * plus one small setter. The readonly fields can only be assigned by a field initializer or a
 * constructor of the class. Under the parameterless constructor, only the fields with initializers
 * hold values; the rest stay null, false or zero.
 */
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using Akka.Actor;
using DevExpress.Data.ODataLinq.Helpers;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Interfaces.AppServices.Cardapios;
using MelriRa.Application.Main.Interfaces.AppServices.Impressoras;
using MelriRa.Application.Main.Interfaces.AppServices.MenusRapido;
using MelriRa.Application.Main.Interfaces.AppServices.ProdutosServicos;
using MelriRa.Domain.Core.Repositories;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.DiferenciadasFormasPagamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FormasPagamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ModelosDocumentosFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CodigosBarras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Lotes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Variacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Caixas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentosPix;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PagamentosConvenio;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Vendas;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Command;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Pdv.Videos;
using MelriRa.Infrastructure.Crosscutting.PixPinPad;
using MelriRa.Infrastructure.Crosscutting.ServiceReferenceConcentrador;
using MelriRa.Infrastructure.Crosscutting.Tef;
using MelriRa.Infrastructure.Crosscutting.Tef.Models;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Configurations;
using Otus.Infraestrutura.Dto;
using Otus.Infraestrutura.Dto.Luzzi;
using Otus.Infraestrutura.Exceptions;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Helpers;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Interfaces.Balanca;
using Otus.Infraestrutura.Interfaces.Sessoes;
using Otus.Infraestrutura.Interfaces.Utilitarios.DadosTipos;
using Otus.Infraestrutura.Models.Sessoes;
using Otus.Infraestrutura.Models.Tef;
using Otus.Modulo.PontoDeVendas.Actions;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Aggregates.Arquivos.AltereAqui;
using Otus.Modulo.PontoDeVendas.Aggregates.Luzzi;
using Otus.Modulo.PontoDeVendas.Aggregates.Promocoes;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.Aggregates.Senhas;
using Otus.Modulo.PontoDeVendas.Atores;
using Otus.Modulo.PontoDeVendas.DTO;
using Otus.Modulo.PontoDeVendas.DTO.Farmacia;
using Otus.Modulo.PontoDeVendas.Filtros;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Shared;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs.DocumentosFiscais.CupomFiscal;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs.DocumentosFiscais.Devolucao;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs.Ifood;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs.Itens;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs.Itens.BuscadorItem.CupomFiscal.EmissaoGeral;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs.Itens.BuscadorItem.DevolucaoOrcamento.DevolucaoAtual;
using Otus.Modulo.PontoDeVendas.ViewModels.Dialogs.Itens.BuscadorItem.OrdemServico;
using Otus.Modulo.PontoDeVendas.ViewModels.Itens;
using Unity;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        #region Declarações
        /// <summary>
        /// Readonly dependencies cannot be replaced after construction, so a change of repository
        /// or service means building a new panel.
        /// </summary>
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;

        private readonly IRepositoryBaseWrite<PreDocumentoFiscal> _preDocumentoFiscalRepositoryWrite;
        private readonly IRepositoryRead<PreDocumentoFiscal> _preDocumentoFiscalRepositoryRead;

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        private readonly IRepositoryWrite<Movimentacao> _movimentacaoRepositoryWrite;

        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;

        private readonly IRepositoryRead<PromocaoScanntech> _promocaoScanntechRepositoryRead;

        private readonly IBalancaService _balancaService;
        private readonly IEmissorService _emissorService;

        private readonly IEventPublisher _eventPublisher;
        private readonly IWService _service;

        /// <summary>
        /// Not readonly, unlike the dependencies around it, so it can be reassigned at any time
        /// after construction.
        /// </summary>
        private Pessoa _empresa;

        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread, so code reached from
        /// it must not touch WPF controls directly.
        /// </summary>
        private readonly BackgroundWorker _bwItens;

        /// <summary>
        /// Readonly, so it can only be set in a constructor; under the shown parameterless
        /// constructor it stays 0.
        /// </summary>
        private readonly double _largura;

        /// <summary>
        /// These holders are reassignable; a CompositeDisposable disposes every subscription it
        /// holds when disposed, so overwriting one without disposing it first leaves its
        /// subscriptions running.
        /// </summary>
        private CompositeDisposable _eventosCardapioDispose;
        private CompositeDisposable _eventosObservacaoDispose;
        private CompositeDisposable _eventosMenuRapidoDispose;
        private IDisposable _eventoFaturarPedidoIfoodDispose;
        private PerfilEmpresaSessao _perfilEmpresa;

        /// <summary>
        /// Public read with protected set: callers outside this class and its subclasses can read
        /// these values but cannot replace them.
        /// </summary>
        public IProdutoServicoEmpresaRepositoryRead ProdutoServicoEmpresaRepositoryRead { get; protected set; }
        public IRepositoryRead<Impressora> ImpressoraRepositoryRead { get; protected set; }
        public ICardapioRepositoryRead CardapioRepositoryRead { get; protected set; }
        public IMenuRapidoRepositoryRead MenuRapidoRepositoryRead { get; protected set; }
        public ISessaoService SessaoService { get; protected set; }
        public PreDocumentoFiscal PreDocumentoFiscal { get; protected set; }
        /// <summary>
        /// Gives outside callers a way past the protected setter; the value is stored as given,
        /// null included, without checks.
        /// </summary>
        public void SetarPreDocumentoFiscal(PreDocumentoFiscal preDocumentoFiscal)
        {
            PreDocumentoFiscal = preDocumentoFiscal;
        }

        /// <summary>
        /// These flags start false and have no synchronization, so they are only reliable when read
        /// and written from the same thread.
        /// </summary>
        private bool _importandoParaDocumentoFiscal;
        private bool _recarregandoPreDocumentoFiscal;
        private bool _cancelando;
        #endregion

        #region PDV OFFLINE

        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;
        private readonly IFarmaciaService _farmaciaService;

        /// <summary>
        /// A public field, not a property, so changing it raises no property-change notification.
        /// </summary>
        public bool PdvEstadoOffline = false;

        /// <summary>
        /// Field initializers run before any constructor body, so every instance starts with the
        /// state object returned by this call.
        /// </summary>
        private IEstadoDocumentoFiscal _estado = DocumentoFiscalCarregando.Criar();

        /// <summary>
        /// Readonly with an initializer, so the queue is never null. ConcurrentQueue lets one
        /// thread enqueue while another dequeues without locking, and items come out in first-in,
        /// first-out order.
        /// </summary>
        private readonly ConcurrentQueue<ItemDocumentoFiscal> _itens = new ConcurrentQueue<ItemDocumentoFiscal>();

        /// <summary>
        /// A private event stays null until a handler subscribes, so raising it needs a null check
        /// such as the ?. operator.
        /// </summary>
        private event EventHandler<IEstadoDocumentoFiscal> EstadoDocumentoFiscalChangedEvent;

        /// <summary>
        /// Starts false; nothing in this part of the class sets it.
        /// </summary>
        private bool _setouTabelaPrecoConsumidorSemItemLancado = false;

        #endregion PDV OFFLINE

        private readonly IRepositoryBaseWrite<PreDocumentoFiscalPausado> _preDocumentoFiscalPausadoRepositoryWrite;
        /// <summary>
        /// Public and mutable with no initializer, so it is null until something outside the
        /// constructor assigns it.
        /// </summary>
        public Seletor<IPainel> SeletorEsquerdo;
        /// <summary>
        /// Private, so only code inside this class can subscribe to it or raise it; it carries a
        /// bool argument.
        /// </summary>
        private event EventHandler<bool> PdvOfflineEvent;

        #region Construtor
        /// <summary>
        /// The body is empty, but the initializers of _estado, _itens, PdvEstadoOffline and
        /// _setouTabelaPrecoConsumidorSemItemLancado still run.
        /// </summary>
        public PainelDocumentoFiscal()
        {
        }
        #endregion

        /// <summary>
        /// A public field despite the underscore naming used for private fields, so any caller can
        /// read or change it; it defaults to false.
        /// </summary>
        public bool _podeVerificarPdvOffline;
    }
}
