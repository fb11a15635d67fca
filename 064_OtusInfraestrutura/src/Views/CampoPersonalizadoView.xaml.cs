/*
 * Sets the initial keyboard focus when the custom field view loads. If the field list has items,
 * the first editor inside the first item's container gets focus. If the list is empty, the add
 * button gets focus instead. FindVisualChild does the search for that editor.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Editors;
using Otus.Infraestrutura.UserControls;

namespace Otus.Infraestrutura.Views
{
    /// <summary>
    /// Interação lógica para CampoPersonalizadoView.xaml
    /// </summary>
    public partial class CampoPersonalizadoView : CustomUserControl
    {
        public CampoPersonalizadoView()
        {
            InitializeComponent();

            Loaded += (sender, args) =>
            {
                if (itcCampos.HasItems)
                {
                    // If the first container has not been generated yet, the cast yields null, the
                    // search returns null, and no focus is set.
                    var txt =
                        FindVisualChild<BaseEdit>(
                            itcCampos.ItemContainerGenerator.ContainerFromIndex(0) as
                                ContentPresenter);

                    if (txt != null)
                    {
                        // Focus is queued on the dispatcher instead of being set directly inside
                        // the Loaded handler.
                        Dispatcher.BeginInvoke(
                            (ThreadStart) (() => txt.Focus()));
                    }
                }
                else
                {
                    btnAdicionar.Focus();
                }
            };
        }

        /// <summary>
        /// Depth-first search that tests each child before descending into it, so child 0's whole
        /// subtree is searched before child 1; the first match found is returned.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject depObj) where T : DependencyObject
        {
            // A null starting node yields null, which also covers a missing item container.
            if (depObj == null)
            {
                return null;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                var result = child as T;

                if (result != null)
                {
                    return result;
                }

                T childOfChild = FindVisualChild<T>(child);

                if (childOfChild != null)
                {
                    return childOfChild;
                }
            }

            // Returns null when no descendant of type T exists.
            return null;
        }
    }
}
