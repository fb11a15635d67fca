/*
 * Keeps one session token per user name in memory and expires idle ones. AdicionarToken creates a
 * token or refreshes an existing one, AtualizarTimeOut and ValidarToken are called on later
 * requests, and the RemoverToken overloads end sessions. A background sweep every 5 seconds,
 * started in the constructor, marks tokens whose TimeOut has passed as offline and removes them.
 * Each sweep then publishes a list of the remaining online tokens with their time left. A
 * user-updated event pushes new roles into that user's live token.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Events;
using MelriRa.Application.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{

    public class TokenAppService : ITokenAppService, IDisposable
    {
        /// <summary>
        /// Keyed by user name, so each name holds at most one token at a time.
        /// </summary>
        private readonly ConcurrentDictionary<string, IToken> _tokens;
        private readonly IScheduler _scheduler;
        private readonly IEventPublisher _eventPublisher;
        private int _minutosTimeOut;

        /// <summary>
        /// Holds the event subscription and the sweep subscription so that Dispose can end both.
        /// </summary>
        private ConcurrentQueue<IDisposable> _compositeDisposable = new ConcurrentQueue<IDisposable>();

        public TokenAppService(IScheduler scheduler, IEventPublisher eventPublisher)
        {
            AssertionConcern.AssertArgumentNotNull(scheduler, "scheduler");
            AssertionConcern.AssertArgumentNotNull(eventPublisher, "eventPublisher");

            _tokens = new ConcurrentDictionary<string, IToken>();
            _scheduler = scheduler;
            _eventPublisher = eventPublisher;

            // Defaults to 5 minutes. Only tokens created or refreshed after a later SetarTimeOut
            // call use the new value.
            SetarTimeOut(5);
            AssinarEventos();
        }

        public void SetarTimeOut(int minutos)
        {
            // Tokens that already exist keep the timeout they were given.
            _minutosTimeOut = minutos;
        }

        private void AssinarEventos()
        {
            _compositeDisposable.Enqueue(_eventPublisher.GetEvent<UsuarioAtualizadoAppEvent>().Subscribe(@event =>
            {
                // Gives a logged-in user's token the changed roles without a new login; names with
                // no token are ignored.
                ObterToken(@event.Usuario?.Nome)?.AtualizarRoles(@event.Usuario?.Roles());
            }));

            // This subscription is the only thing that runs the sweep, so no token expires until
            // it starts, and none expire after Dispose.
            _compositeDisposable.Enqueue(Tokens.Subscribe());
        }

        /// <summary>
        /// Each read builds a new 5-second interval on the injected scheduler, so every subscriber
        /// runs its own sweep.
        /// </summary>
        public IObservable<IEnumerable<IToken>> Tokens => Observable.Interval(TimeSpan.FromSeconds(5), _scheduler).Do(x =>
        {
            var dataHora = DateTime.Now;

            // Expired tokens are marked offline first, so the next loop removes them in the same
            // tick.
            foreach (var token in _tokens.Values.Where(token => token.TimeOut < dataHora))
            {
                token.SetarOffLine();
            }

            // Removes every offline entry. The overload used always deletes the key, whether or
            // not the Guid matches.
            foreach (var par in _tokens.Where(y => !y.Value.OnLine))
            {
                RemoverToken(par.Key, par.Value.Guid);
            }
            _eventPublisher.Publish(new TokenAtualizadoAppEvent(_tokens.Where(y => y.Value.OnLine).Select(z =>
            {
                var tempo = z.Value.TimeOut;

                // Subtracting now's ticks leaves the time remaining, which is then formatted. For
                // example, a TimeOut of 10:04:30 at 10:02:00 shows "02:30 - name".
                tempo = tempo.AddTicks(-dataHora.Ticks);
                return tempo.ToString("mm:ss") + " - " + z.Key;
            })));
        }).Select(x => _tokens.Values);

        public int ObterNumeroTokensOnline(string idEmpresa, string idToken = null)
        {
            if (!string.IsNullOrEmpty(idToken))
            {
                // Leaves out the caller's own token, so the result counts only other online
                // sessions of the same company.
                return _tokens.Values.Count(x => x.IdEmpresa == idEmpresa && x.OnLine && x.Guid!=idToken);
            }
            return _tokens.Values.Count(x => x.IdEmpresa == idEmpresa && x.OnLine);
        }

        public string AdicionarToken(string idEmpresa, string nome,
            IReadOnlyDictionary<string, string[]> roles, string idToken = "")
        {
            AssertionConcern.AssertArgumentLength(nome, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "nome"));
            AssertionConcern.AssertArgumentNotNull(roles, "roles");
            AssertionConcern.AssertArgumentRange(roles.Count, 1, int.MaxValue, string.Format(Messages.exception_Invalida, "roles"));

            // With a caller-supplied id, a new token uses that id; otherwise the token is built
            // with null. TryAdd silently keeps the first entry if two calls race.
            if (!string.IsNullOrWhiteSpace(idToken) && !TokenExiste(nome))
            {
                _tokens.TryAdd(nome, new Token(idEmpresa, roles, _minutosTimeOut, idToken));
            }
            else if (!TokenExiste(nome))
            {
                _tokens.TryAdd(nome, new Token(idEmpresa, roles, _minutosTimeOut, null));
            }
            else
            {
                var token = ObterToken(nome);

                // An online session with a different id blocks the login unless the process was
                // started with a specific command-line argument.
                if (token != null && token.OnLine && token.Guid != idToken)
                {
                    if (!Environment.GetCommandLineArgs().Any(x => x.Equals("guacamole")))
                    {
                        throw new Exception("O usuário " + nome + " já está logado com credenciais diferentes!");
                    } 

                }
                // A re-login, or an offline token kept under the same name, gets a fresh timeout.
                SetarOnLine(nome);
            }
            // Returns the Guid of whichever token is now stored under the name.
            return ObterIdDoToken(nome);
        }

        public bool TokenExiste(string nome)
        {
            return !HelperObject.IsNull(ObterToken(nome));
        }

        private IToken ObterToken(string nome)
        {
            _tokens.TryGetValue(nome, out var value);
            return value;
        }

        private void SetarOnLine(string nome)
        {
            ObterToken(nome)?.AtualizarTimeOut(_minutosTimeOut);
        }

        public string ObterIdDoToken(string nome)
        {
            var token = ObterToken(nome);

            return token == null ? string.Empty : token.Guid;
        }

        public IReadOnlyDictionary<string, string[]> AtualizarTimeOut(string nome)
        {
            var token = ObterToken(nome);

            // An unknown name yields an empty role map, not null.
            if (token == null)
                return new Dictionary<string, string[]>();

            // Offline tokens keep their roles but are not revived by this call.
            if (!token.OnLine)
                return token.Roles;

            token.AtualizarTimeOut(_minutosTimeOut);

            return token.Roles;
        }

        public void RemoverToken(string nome, string idToken)
        {
            // The key is removed in every case. The token is only switched offline when it was
            // online and its Guid matches idToken.
            _tokens.TryRemove(nome, out var value); 
            if (value != null && value.OnLine && value.Guid == idToken)
            {
                value.SetarOffLine();
            }
        }

        public bool ValidarToken(string nome, string idToken)
        {
            var token = ObterToken(nome);

            if (token == null)
            {
                return false;
            }

            // Passing an id for an offline token fails. A blank id on an offline token is accepted
            // by the next check.
            if (!token.OnLine && !string.IsNullOrWhiteSpace(idToken))
            {
                return false;
            }

            if (!token.OnLine)
            {
                return true;
            }

            // An online token is valid only when the caller presents its exact Guid.
            return idToken == token.Guid && token.OnLine;
        }

        public void RemoverToken(string nome)
        {
            // Removes the entry whatever its id, unlike the two-argument overload.
            _tokens.TryRemove(nome, out var value);

            if (value != null && value.OnLine)
            {
                value.SetarOffLine();
            }
        }

        public void Dispose()
        {
            // Disposes every subscription queued by AssinarEventos, which stops the role updates
            // and the sweep.
            while (_compositeDisposable.Any())
            {
                _compositeDisposable.TryDequeue(out var disposable);
                disposable.Dispose();
            }
            _compositeDisposable = null;
        }
    }
}
