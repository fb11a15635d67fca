using System;
using System.Collections.Concurrent;
using System.Threading;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// A lock known by its name: every HelperLock of the same name shares it. GetLock waits for it
    /// and hands back the hold, which releases it when disposed.
    /// </summary>
    public class HelperLock
    {
        private static readonly ConcurrentDictionary<string, object> Travas = new ConcurrentDictionary<string, object>();
        private readonly object _trava;

        public HelperLock(string nome)
        {
            _trava = Travas.GetOrAdd(nome, x => new object());
        }

        public IDisposable GetLock()
        {
            Monitor.Enter(_trava);
            return new Liberacao(_trava);
        }

        private sealed class Liberacao : IDisposable
        {
            private object _trava;

            public Liberacao(object trava)
            {
                _trava = trava;
            }

            public void Dispose()
            {
                var trava = Interlocked.Exchange(ref _trava, null);
                if (trava != null)
                    Monitor.Exit(trava);
            }
        }
    }
}
