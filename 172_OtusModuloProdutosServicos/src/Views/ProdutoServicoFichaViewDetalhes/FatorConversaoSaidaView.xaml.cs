/*
 * Code-behind for a WPF view that validates a description editor by hand. A routed-event handler
 * marks the editor's Text binding invalid when the field is blank and clears that mark otherwise.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Validation;
using System.Windows;
using System.Windows.Controls;

namespace Otus.Modulo.ProdutosServicos.Views.ProdutoServicoFichaViewDetalhes
{
    /// <summary>
    /// Interaction logic for FatorConversaoSaidaView.xaml
    /// </summary>
    public partial class FatorConversaoSaidaView : UserControl
    {
        public FatorConversaoSaidaView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The sender must be a TextEdit. For any other sender the cast yields null and the blank
        /// check is skipped.
        /// </summary>
        private void ValidarDescricao(object sender, RoutedEventArgs e)
        {
            var textEdit = sender as TextEdit;

            var bindingExpression = textEdit?.GetBindingExpression(TextEdit.TextProperty);

            // Whitespace-only text such as "   " counts as empty.
            if (textEdit != null && string.IsNullOrWhiteSpace(textEdit.Text))
            {
                var validationError = new ValidationError(new ExceptionValidationRule(), bindingExpression);


                validationError.ErrorContent = "A descrição não pode ficar vazia.";

                // Adds the message to the binding's validation errors so WPF shows it. The else
                // branch removes the error once text is present.
                Validation.MarkInvalid(bindingExpression, validationError);
            }
            else Validation.ClearInvalid(bindingExpression);
        }
    }
}
