/*
 * Bindable helper for the open tables or contas entry of the toolbar. Its labels follow
 * DadosSistema.TipoMesaConta and TipoRestaurante on every read, and Habilitado can be set directly
 * or from the type of the selector's current panel.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class PainelMesasContasAbertas : UpdateViewBindableBase
    {
        public string CtrlF7CommandDescricao => $"{TipoMesasContasCliente} abertas";
        /// <summary>
        /// Mesa mode gives "Mesas", so the description reads "Mesas abertas"; any other
        /// TipoMesaConta gives "Contas abertas".
        /// </summary>
        public string TipoMesasContasCliente => DadosSistema.TipoMesaConta == MelriRa.Infrastructure.Crosscutting.Enum.TipoMesaContaCliente.Mesa ? "Mesas" : "Contas";

        public bool Habilitado
        {
            get { return GetProperty(() => Habilitado); }
            set { SetProperty(() => Habilitado, value); }
        }

        /// <summary>
        /// Enables only while seletorDireito.Painel is of type T; a null panel disables it.
        /// </summary>
        public virtual void Habilitar<T>(Seletor<IPainel> seletorDireito)
        {
            Habilitado = seletorDireito.Painel is T;
        }
        public void SetarHabilitado(bool habilitado)
        {
            Habilitado = habilitado;
        }

        public string ToolTip
        {
            get
            {
                return $"Clique com o botão direito do mouse sobre uma {DadosSistema.TipoRestaurante} " +
                       $"para emitir a conferência ou documento fiscal.";
            }
        }
    }
}
