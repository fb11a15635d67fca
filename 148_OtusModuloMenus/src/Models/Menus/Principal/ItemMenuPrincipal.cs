/*
 * Builds one main-menu entry that registers itself for quick access, owns a tile that can be
 * pinned to the start screen, and raises AbrirViewEvent when the user opens it. The constructor
 * stores the entry's data first, then registers with the quick-access service, then builds the
 * tile and wires its pin and unpin events to the tiles service. Pin state lives only in AnguloPin,
 * which the tile events, the toggle command and the tiles service's AdicionouTileEvent all update.
 * Call SetarSequencia before using AbrirViewCommand or Atalho, and Dispose to detach from the
 * tiles service.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Tiles;
using Otus.Modulo.Menus.Services;
using Prism.Regions;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ItemMenuPrincipal : BindableBase, IDisposable
    {
        private readonly ITilesService _tilesService;
        private readonly DalroTorRapidoService _acessoRapidoService;

        public event EventHandler<ItemMenuPrincipal> AbrirViewEvent;
        public ItemMenuPrincipal(IGrupo grupo, IClassificacao classificacao, IIcone icone, string descricao, string nomeModulo, string nomeView, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, string viewLista = "")
        {
            _tilesService = tilesService;
            _acessoRapidoService = acessoRapidoService;
            FixarNoInicioCommand = new DelegateCommand(FixarNaTelaInicial);
            Id = Guid.NewGuid().ToString();
            Grupo = grupo;
            Classificacao = classificacao;
            Icone = icone;
            Descricao = descricao;
            NomeModulo = nomeModulo;
            NomeView = nomeView;
            ViewLista = viewLista;
            // This runs after Id, Grupo, Icone, NomeView, Descricao and ViewLista are assigned,
            // because Parameters reads them to build the quick-access item.
            AdicionarItemAcessoRapido();
            // The unpin command's lambda reads Tile only when it is invoked, so it sees the tile
            // assigned on this line.
            Tile = TilePrincipal.Criar().ComCor(Grupo.Cor.Codigo).ComTamanho("Small").ComActionAbrirView(() => OnAbrirViewEvent(this)).ComConteudoTile(ConteudoTile.Criar().ComDescricao(Descricao)
                            .ComIcone(Icone)
                            .ComMostrarPin(Visibility.Visible).ComDesfixarCommand(new DelegateCommand(() => { Tile.OnDespinouTileEvent(); })));

            // Unpinning resets AnguloPin to 0, which makes Pin false, and removes this entry from
            // the tiles service.
            Tile.WhenDespinouTileEvent.Subscribe(args =>
            {
                AnguloPin = 0;
                _tilesService.RemoverTile(this);
            });

            // Pinning sets AnguloPin to -45 and adds the entry through AdicionarTile, the saving
            // counterpart of AdicionarTileSemSalvar.
            Tile.WhenPinouTileEvent.Subscribe(args =>
            {
                Pinar();
                _tilesService.AdicionarTile(this);
            });
            // The tiles service keeps a reference to this handler until Dispose removes it.
            _tilesService.AdicionouTileEvent += TilesServiceOnAdicionouTileEvent;
        }
        protected void AdicionarItemAcessoRapido()
        {
            _acessoRapidoService.AdicionarModulo(ItemAcessoRapido.Criar()
                .ComNomeModulo(NomeModulo)
                .ComViewPrincipal(NomeView)
                .ComDescricao(Descricao)
                .ComOpcoesBusca(OpcoesBusca)
                .ComParametros(Parameters)
                );
        }
        public IEnumerable<string> OpcoesBusca { get; protected set; }
        public string Id { get; }
        public IGrupo Grupo { get; }
        public IClassificacao Classificacao { get; }
        public IIcone Icone { get; }
        public string Descricao { get; }
        public string NomeModulo { get; }
        public string NomeView { get; }
        public string ViewLista { get; }
        public CustomDelegateCommand<ItemMenuPrincipal> AbrirViewCommand { get; set; }
        public ICommand FixarNoInicioCommand { get; set; }
        public KeyGestureCustom Atalho { get; protected set; }

        /// <summary>
        /// Until this runs, Atalho and AbrirViewCommand are null. It returns the same instance so
        /// it can be chained after construction.
        /// </summary>
        public ItemMenuPrincipal SetarSequencia(int sequencia)
        {
            Atalho = Classificacao.ObterTecla(sequencia);
            AbrirViewCommand = new CustomDelegateCommand<ItemMenuPrincipal>(Atalho, OnAbrirViewEvent);
            return this;
        }

        /// <summary>
        /// While DadosSistema.TurnoAberto is false, opening any of the six listed entry types only
        /// shows a confirmation dialog and raises nothing. Other types, or any type once the turn
        /// is open, go on to raise AbrirViewEvent.
        /// </summary>
        protected virtual void OnAbrirViewEvent(ItemMenuPrincipal e)
        {
            if (!DadosSistema.TurnoAberto)
            {
                if (e is RecebimentoItemMenuPrincipal
                    || e is PagamentoItemMenuPrincipal
                    || e is MovimentoContaItemMenuPrincipal
                    || e is MovimentacaoSaidaItemMenuPrincipal
                    || e is MovimentacaoEntradaItemMenuPrincipal
                    || e is PessoaItemMenuPrincipal)
                {
                    DialogoFactory.MostrarDialogoConfirma("É necessário realizar a abertura do turno! Acesse 'Auxiliares > Turnos' ou, 'Menu administrativo' no Ponto de vendas", false, HorizontalAlignment.Center);
                    return;
                }
            }
            AbrirViewEvent?.Invoke(this, e);
        }

        /// <summary>
        /// A new NavigationParameters is built on every read, so later changes to one copy do not
        /// reach other readers.
        /// </summary>
        public NavigationParameters Parameters
        {
            get
            {
                var parameters = new NavigationParameters();
                parameters.Add("ID", Id);
                parameters.Add("Cor", Grupo.Cor);
                parameters.Add("Icone", Icone);
                parameters.Add("NomeView", NomeView);
                parameters.Add("Descricao", Descricao);
                parameters.Add("ViewLista", ViewLista);
                return parameters;
            }
        }

        /// <summary>
        /// Toggles pinning by firing the tile's own events, so the subscribed handlers update
        /// AnguloPin and the tiles service.
        /// </summary>
        void FixarNaTelaInicial()
        {
            if (Pin)
                Tile.OnDespinouTileEvent();
            else Tile.OnPinouTileEvent();
        }

        public TilePrincipal Tile { get; protected set; }

        public int AnguloPin { get { return GetProperty(() => AnguloPin); } set { SetProperty(() => AnguloPin, value); } }

        /// <summary>
        /// Any nonzero angle counts as pinned. Pinar sets -45 and unpinning sets 0.
        /// </summary>
        public bool Pin => AnguloPin != 0;

        public void Pinar()
        {
            AnguloPin = -45;
        }

        /// <summary>
        /// The handler reacts only when both NomeModulo and NomeView match. It pins this entry and
        /// adds it without saving.
        /// </summary>
        void TilesServiceOnAdicionouTileEvent(object sender, Tuple<string, string> s)
        {
            if (s.Item1 != NomeModulo || s.Item2 != NomeView) return;
            Pinar();
            _tilesService.AdicionarTileSemSalvar(this);
        }

        public void Dispose()
        {
            _tilesService.AdicionouTileEvent -= TilesServiceOnAdicionouTileEvent;
        }

    }
}
