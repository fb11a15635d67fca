namespace Otus.Modulo.Perfis.ViewModels
{
    #region using
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    #endregion

    /// <summary>
    /// Usada na chamada da tela de perfis para ser inserida já populada com os dados do perfil na tabStack, e identificada como Página Principal
    /// </summary>
    public class PerfilAbaViewModel : AbaPrincipalViewModelBase
    {
        /// <summary>
        /// Fixed tab key and caption identify this as the main profile tab.
        /// </summary>
        public PerfilAbaViewModel(IViewModelPrincipal viewModel) : base("PERFIL", "Dados principais", viewModel)
        {
        }
    }
}
