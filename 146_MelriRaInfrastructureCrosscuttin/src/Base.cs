using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Prism.Regions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Title, icon and identity of a screen, which it hands on to the screens it navigates to.
    /// </summary>
    public abstract class Base : BindableBase
    {
        protected Base(string titulo)
        {
            Titulo = titulo;
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        public IIcone Icone
        {
            get { return GetProperty(() => Icone); }
            set { SetProperty(() => Icone, value); }
        }

        /// <summary>
        /// Identity of the screen's navigation: a screen with the same ID is reused.
        /// </summary>
        public string Id { get; private set; }

        public void SetarId(string id)
        {
            Id = id;
        }

        /// <summary>
        /// A new collection on every read, holding the ID, the title and the icon.
        /// </summary>
        public virtual NavigationParameters Parameters => new NavigationParameters
        {
            { "ID", Id },
            { "Titulo", Titulo },
            { "Icone", Icone }
        };
    }
}
