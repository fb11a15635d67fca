/*
 * Taskbar interaction contract: raises ChamandoModulo with a main view model type, navigates Prism
 * regions, checks whether a view is open and receives the collection of open items.
 */
using System;
using System.Collections.ObjectModel;
using Prism.Regions;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IInteracaoBarraTarrefaService
    {
        event EventHandler<Type> ChamandoModulo;

        void ChamarModulo(Type viewModelPrincipal);

        /// <summary>
        /// region defaults to TrabalhoRegion and parametros to null.
        /// </summary>
        void Navegar(string view, string region = "TrabalhoRegion", NavigationParameters parametros = null);

        bool ModuloAberto(string view);

        void SetarItensAbertos(ObservableCollection<IItemBarraTarefa> itens);
    }
}
