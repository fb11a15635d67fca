/*
 * Extension methods that find the deepest exception reachable through InnerException, up to seven
 * levels below the starting one. They either show its message in a DialogoFactory dialog and
 * return the user's choice, or return the message text. The AggregateException overloads first
 * pick a starting exception and hand it to the Exception overloads, which descend further from
 * there.
 */
using System;
using System.Linq;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public static class HelperException
    {
        /// <summary>
        /// Example: for an aggregate with inner exceptions A and B, where B wraps C with a
        /// non-empty message, the search starts from C; if that message is null or empty, or there
        /// are no inner exceptions, it starts from the aggregate, whose InnerException is its first
        /// inner exception.
        /// </summary>
        public static bool ShowLastException(this AggregateException ex, string message = "", bool yesNo = false, bool bloquearEnter = false)
        {
            Exception e = ex;
            if (ex.InnerExceptions.Any())
            {
                e = string.IsNullOrEmpty(ex.InnerExceptions.LastOrDefault()?.InnerException?.Message) ? ex : ex.InnerExceptions.LastOrDefault()?.InnerException;
            }
            return ShowLastException(e, message, yesNo, bloquearEnter);
        }

        public static bool ShowLastException(this Exception ex, string message = "", bool yesNo = false, bool bloquearEnter = false)
        {
            // Tries the longest chain first, so the first non-null result is the deepest exception
            // within seven levels; ex wrapping A wrapping B gives B, and ex with no inner
            // exception gives ex itself.
            var exceptionRetorno = ex?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException ??
                                   ex?.InnerException ?? ex;

            // A message containing "SafeHandle" shows no dialog and counts as a negative answer.
            if (exceptionRetorno.Message.Contains("SafeHandle"))
            {
                return false;
            }

            // The text is the exception message, a line break, then the extra message; the yes/no
            // dialog returns true only for Yes, otherwise the confirmation dialog returns true
            // only for OK.
            return yesNo
                ? DialogoFactory.MostrarDialogoSimNao($"{exceptionRetorno?.Message}{Environment.NewLine}{message}",
                    bloquearEnter) == MessageBoxResult.Yes
                : DialogoFactory.MostrarDialogoConfirma($"{exceptionRetorno?.Message}{Environment.NewLine}{message}",
                    bloquearEnter) == MessageBoxResult.OK;
        }
        
        public static string RetornarUltimaMensagemDaException(this AggregateException ex)
        {
            Exception e = ex;
            if (ex.InnerExceptions.Any())
            {
                e = string.IsNullOrEmpty(ex.InnerExceptions.LastOrDefault()?.InnerException?.Message) ? ex : ex.InnerExceptions.LastOrDefault()?.InnerException;
            }
            return RetornarUltimaMensagemDaException(e);
        }

        /// <summary>
        /// Same descent as ShowLastException; a null ex makes every chain null, so the result is
        /// null.
        /// </summary>
        public static string RetornarUltimaMensagemDaException(this Exception ex)
        {
            var exceptionRetorno = ex?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException?.InnerException ??
                                   ex?.InnerException?.InnerException ??
                                   ex?.InnerException ??
                                   ex;

            return exceptionRetorno?.Message;
        }
    }
}
