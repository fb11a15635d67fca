using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RelacoesEspecieConta.Views;

namespace Otus.Modulo.RelacoesEspecieConta.ViewModels
{
    /// <summary>
    /// Module entry point. It opens RelacaoEspecieContaListaView in the ModuloRelacoesEspecieConta
    /// region.
    /// </summary>
    public class RelacoesEspecieContaViewModel : ModuloBase
    {
        #region [Construtor]

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="RelacoesEspecieContaViewModel"/>.
        /// </summary>
        /// <param name="regionManager">Define a visão principal do módulo a ser injetado.</param>
        public RelacoesEspecieContaViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRelacoesEspecieConta, typeof(RelacaoEspecieContaListaView).Name, new ResolucaoBase())
        {

        }

        #endregion
    }
}
