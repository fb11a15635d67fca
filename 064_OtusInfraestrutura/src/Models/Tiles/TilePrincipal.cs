/*
 * Assembles main tiles with a fluent builder: Criar returns an empty template, and each Com method
 * stores one value and returns a new TilePrincipal made by Build from the current values. The
 * content tile is kept in _conteudoTile, which the constructor does not copy, so ComConteudoTile
 * must be the last call in a chain. Pin and unpin are private events raised by the On methods and
 * observed through the When properties; Dispose disposes every content tile held.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Infraestrutura.Models.Tiles
{
    public class TilePrincipal : Base, IDisposable
    {
        private ConteudoTile _conteudoTile;

        public IList<ConteudoTile> ConteudoTile { get; protected set; } = new List<ConteudoTile>();

        protected TilePrincipal()
            : base("")
        {
        }

        /// <summary>
        /// Puts the single content tile into the list; Cor, Tamanho, command and action are copied
        /// as given.
        /// </summary>
        protected TilePrincipal(ICor cor, string tamanho, ICommand executarCommand, Action actionAbrirView,
            ConteudoTile conteudoTile)
            : base("")
        {
            SetarId(null);
            Cor = cor;
            Tamanho = tamanho;
            ExecutarCommand = executarCommand;
            ActionAbrirView = actionAbrirView;
            ConteudoTile.Add(conteudoTile);
        }

        public ICor Cor { get; protected set; }

        public string Tamanho
        {
            get { return GetProperty(() => Tamanho); }
            protected set { SetProperty(() => Tamanho, value); }
        }

        public ICommand ExecutarCommand { get; protected set; }

        private event EventHandler DespinouTileEvent;

        /// <summary>
        /// Raises synchronously with this tile as sender and does nothing when no handler is
        /// attached.
        /// </summary>
        public virtual void OnDespinouTileEvent()
        {
            if (DespinouTileEvent != null)
            {
                DespinouTileEvent(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Each subscription attaches a handler to the private event and detaches it when the
        /// subscription is disposed.
        /// </summary>
        public IObservable<EventArgs> WhenDespinouTileEvent =>
            Observable
                .FromEventPattern<EventHandler, EventArgs>(
                    h => DespinouTileEvent += h,
                    h => DespinouTileEvent -= h)
                .Select(x => x.EventArgs);

        private event EventHandler PinouTileEvent;

        public virtual void OnPinouTileEvent()
        {
            if (PinouTileEvent != null)
            {
                PinouTileEvent(this, EventArgs.Empty);
            }
        }

        public IObservable<EventArgs> WhenPinouTileEvent =>
            Observable
                .FromEventPattern<EventHandler, EventArgs>(
                    h => PinouTileEvent += h,
                    h => PinouTileEvent -= h)
                .Select(x => x.EventArgs);

        public Action ActionAbrirView { get; set; }

        public static TilePrincipal Criar()
        {
            return new TilePrincipal();
        }

        public TilePrincipal ComCor(string cor)
        {
            Cor = new Cor(cor);
            return Build();
        }

        public TilePrincipal ComTamanho(string tamanho)
        {
            Tamanho = tamanho;
            return Build();
        }

        public TilePrincipal ComCommand(ICommand command)
        {
            ExecutarCommand = command;
            return Build();
        }

        public TilePrincipal ComActionAbrirView(Action action)
        {
            ActionAbrirView = action;
            return Build();
        }

        /// <summary>
        /// Example: Criar().ComConteudoTile(c).ComCor(x) yields a tile whose list holds null,
        /// because the tile returned by ComConteudoTile has no _conteudoTile to pass on.
        /// </summary>
        public TilePrincipal ComConteudoTile(ConteudoTile conteudoTile)
        {
            _conteudoTile = conteudoTile;
            return Build();
        }

        public TilePrincipal Build()
        {
            return new TilePrincipal(Cor, Tamanho, ExecutarCommand, ActionAbrirView, _conteudoTile);
        }

        /// <summary>
        /// Disposes each content tile in turn; the template from Criar has an empty list, so it
        /// disposes nothing.
        /// </summary>
        public void Dispose()
        {
            foreach (var conteudo in ConteudoTile)
            {
                conteudo.Dispose();
            }
        }
    }
}
