/*
 * Finds an element of a given type in the main window's visual tree and gives it keyboard focus.
 * SetarFoco drives the search through FindChild, a depth-first walk that returns the first match,
 * and moves focus to the next element when nothing is found.
 */
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public static partial class GetElements
    {
        public static bool SetarFoco<T>(string informacao) where T : DependencyObject
        {
            var elemento = FindChild<T>(Application.Current.MainWindow, informacao);
            // Focus is cleared before either branch, so a failed search moves focus onward rather
            // than leaving it on the old element.
            Keyboard.ClearFocus();

            if (elemento == null)
            {
                var tr = new TraversalRequest(FocusNavigationDirection.Next);
                Application.Current.MainWindow.MoveFocus(tr);
                return false;
            }
            else
            {
                (elemento as FrameworkElement).Focus();
                return true;
            }

        }

        /// <summary>
        /// Visits children in index order and searches each non-matching child's subtree before its
        /// next sibling, stopping at the first result; a null parent or an empty subtree yields
        /// default(T).
        /// </summary>
        private static T FindChild<T>(DependencyObject parent, string informacao) where T : DependencyObject
        {
            if (parent == null)
                return default(T);

            T childFound = default(T);
            int childCount = VisualTreeHelper.GetChildrenCount(parent);

            for (int iChild = 0; iChild < childCount; iChild++)
            {
                var child = VisualTreeHelper.GetChild(parent, iChild);

                if (child is T)
                {
                    if (!string.IsNullOrEmpty(informacao))
                    {
                        // A typed match for which EncontraElemento returns true is skipped
                        // together with its subtree, because continue bypasses the recursive call
                        // below.
                        if (EncontraElemento(child as FrameworkElement, informacao))
                            continue;

                        childFound = (T)child;
                        break;
                    }
                    else
                    {
                        childFound = (T)child;
                        break;

                    }
                }

                childFound = FindChild<T>(child, informacao);
                if (ReferenceEquals(childFound, null))
                    continue;
                else
                    break;

            }

            return childFound;
        }

    }
}
