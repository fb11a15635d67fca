/*
 * Describes a combo-box field in a dialog. The label, item source, display member and optional add
 * command are fixed at construction. The selected item is kept in the base's
 * GetProperty/SetProperty store, so setting it raises a change notification.
 */
using System.Collections;
using System.Windows;
using System.Windows.Input;
using System.Linq.Expressions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class CampoComboDialogo: CampoDialogo
    {       
        public CampoComboDialogo(string rotulo, IEnumerable itens, string displayMember, object itemSelecionado, bool habilitado = true,
            ICommand adicionarCommand = null, string adicionarDescricao = null)
            : base(rotulo, habilitado)
        {                        
            DisplayMember = displayMember;
            AdicionarCommand = adicionarCommand;
            AdicionarDescricao = adicionarDescricao;

            Itens = itens;
            ItemSelecionado = itemSelecionado;            
        }

        public string DisplayMember { get; }
        public ICommand AdicionarCommand { get; }
        public string AdicionarDescricao { get; }

        /// <summary>
        /// The add button shows only when a command was supplied. A null command collapses it, so
        /// AdicionarDescricao matters only alongside a command.
        /// </summary>
        public Visibility AdicionarVisibility => AdicionarCommand != null ? Visibility.Visible : Visibility.Collapsed;

        public IEnumerable Itens { get; }

        public object ItemSelecionado
        {
            get { return GetProperty(() => ItemSelecionado); }
            set { SetProperty(() => ItemSelecionado, value); }
        }
    }
}
