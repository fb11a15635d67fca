/*
 * Wraps a predicate over T together with the message to show when it fails; Execute validates and
 * reports, while PodeExecutar only answers.
 */
using System;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    public class ValidateParameter<T>
    {
        private readonly Func<T, bool> _validate;
        private readonly string _message;
        private readonly HorizontalAlignment _horizontalContentAlignment;

        public ValidateParameter(Func<T, bool> validate, string message, HorizontalAlignment horizontalContentAlignment = HorizontalAlignment.Center)
        {
            _validate = validate;
            _message = message;
            _horizontalContentAlignment = horizontalContentAlignment;
        }

        public bool Execute(T obj)
        {
            var retorno = _validate.Invoke(obj);

            if (!retorno)
            {
                // Only a failed check opens the dialog, passing the message, false and the stored
                // alignment to DialogoFactory.MostrarDialogoConfirma.
                DialogoFactory.MostrarDialogoConfirma(
                    _message, false, _horizontalContentAlignment);
            }
            
            return retorno;
        }

        public bool PodeExecutar(T obj)
        {
            // Runs the same predicate with no dialog, for can-execute checks; each call invokes
            // the predicate again.
            return _validate.Invoke(obj);
        }
    }
}
