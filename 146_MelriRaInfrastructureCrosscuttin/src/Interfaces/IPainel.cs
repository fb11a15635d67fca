namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    /// <summary>
    /// The panel contract that connects a view model to the life of its view.
    /// </summary>
    public interface IPainel
    {
        /// <summary>
        /// Closes the panel.
        /// </summary>
        void FecharMethod();

        /// <summary>
        /// Ferramenta para ser implementada pelo model assim que a view for carregada do independencia entre o model e a camada de interface do usuario
        /// </summary>
        void Load();

        /// <summary>
        /// Ferramenta para ser implementada pelo model quando a view for fechada
        /// </summary>
        void UnLoad();

        /// <summary>
        /// Tells whether going back is allowed from this panel.
        /// </summary>
        bool PodeVoltar();
    }
}
