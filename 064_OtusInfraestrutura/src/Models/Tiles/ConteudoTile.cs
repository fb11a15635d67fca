/*
 * Bindable tile content that holds a description, an icon, an image path, a pin visibility, an
 * unpin command and an event publisher. Instances are assembled with Criar and then the Com*
 * methods. All of these except ComEventPublisher return a new object from Build, so the caller
 * must keep whatever the last call returned. Only FocoNosTiles raises change notification; the
 * other properties are plain.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.Models.Tiles
{
    public class ConteudoTile : BindableBase, IDisposable
    {
        protected ConteudoTile()
        {
        }

        /// <summary>
        /// Build uses this to copy the current values into a fresh instance.
        /// </summary>
        protected ConteudoTile(string descricao, IIcone icone, string caminhoImagem, Visibility mostrarPin,
            ICommand desfixarCommand, IEventPublisher eventPublisher)
        {
            Descricao = descricao;
            Icone = icone;
            CaminhoImagem = caminhoImagem;
            MostrarPin = mostrarPin;
            DesfixarNoInicioCommand = desfixarCommand;
            EventPublisher = eventPublisher;
        }

        public string Descricao { get; protected set; }

        public IIcone Icone { get; protected set; }

        public string CaminhoImagem { get; protected set; }

        public ICommand DesfixarNoInicioCommand { get; set; }

        #region Builder

        public static ConteudoTile Criar()
        {
            return new ConteudoTile();
        }

        public ConteudoTile ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public ConteudoTile ComIcone(IIcone icone)
        {
            Icone = icone;
            return Build();
        }

        public ConteudoTile ComCaminhoDeImagem(string caminhoImagem)
        {
            CaminhoImagem = caminhoImagem;
            return Build();
        }

        public ConteudoTile ComMostrarPin(Visibility mostrarPin)
        {
            MostrarPin = mostrarPin;
            return Build();
        }

        public ConteudoTile ComDesfixarCommand(ICommand command)
        {
            DesfixarNoInicioCommand = command;
            return Build();
        }

        /// <summary>
        /// Returns this instead of a new instance, so the publisher is set on the object already
        /// held, and the next Build copies it along.
        /// </summary>
        public ConteudoTile ComEventPublisher(IEventPublisher eventPublisher)
        {
            EventPublisher = eventPublisher;
            return this;
        }

        public IEventPublisher EventPublisher { get; protected set; }

        public Visibility MostrarPin { get; set; }

        /// <summary>
        /// Stored through BindableBase, so setting it raises PropertyChanged for bindings.
        /// </summary>
        public bool FocoNosTiles
        {
            get { return GetProperty(() => FocoNosTiles); }
            set { SetProperty(() => FocoNosTiles, value); }
        }

        #endregion

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Copies six values but not FocoNosTiles, so a built copy starts with it false. Subclasses
        /// can override this to build their own type.
        /// </summary>
        public virtual ConteudoTile Build()
        {
            return new ConteudoTile(Descricao, Icone, CaminhoImagem, MostrarPin, DesfixarNoInicioCommand, EventPublisher);
        }
    }
}
