/*
 * Runs a fingerprint reader for user identification and enrolment. The constructor applies the
 * current client configuration and applies it again on every published ConfiguracaoClient event.
 * When the reader is switched on, it is created through the factory and the users returned by
 * ObterUsuariosImpressaoDigital are loaded into it. Cadastrar, Remover and ObterImpressaoDigital
 * all go through Executar, which shares the _ocupado flag so that only one reader operation starts
 * at a time; the operations clear that flag themselves when their reader call ends. Reader
 * messages raised during enrolment are passed on through MensagemEvent.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.LeitorBiometrico;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Services
{
    public class ImpressaoDigitalService : IImpressaoDigitalService
    {
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        /// <summary>
        /// Created only in ConfigurarLeitorBiometrico and null until then. The
        /// UtilizaLeitorBiometrico check in Executar keeps the public operations away from it while
        /// the reader is disabled.
        /// </summary>
        private ILeitorBiometricoService _leitorBiometrico;
        /// <summary>
        /// True only after users were loaded without error and the set had at least one key;
        /// ObterImpressaoDigital does nothing while it is false.
        /// </summary>
        private Boolean _leitorBiometricoConfigurado;
        /// <summary>
        /// Busy flag shared by the reader operations. Executar sets it before the action runs; it
        /// is cleared in Cadastrar's finally, after Remover's reader call, and at the start of the
        /// identification continuation.
        /// </summary>
        private Boolean _ocupado;

        public event EventHandler<String> MensagemEvent;

        public ImpressaoDigitalService(
            IConfiguracaoClientService configuracaoClientService,
            IUsuarioRepositoryRead usuarioRepositoryRead,
            IEventPublisher eventPublisher)
        {
            _usuarioRepositoryRead = usuarioRepositoryRead;
            UtilizarLeitorBiometrico(configuracaoClientService.ObterConfiguracao());
            eventPublisher.GetEvent<ConfiguracaoClient>().Subscribe(UtilizarLeitorBiometrico);
        }

        public Boolean UtilizaLeitorBiometrico { get; protected set; }

        private void UtilizarLeitorBiometrico(ConfiguracaoClient configuracaoClient)
        {
            var configuracao = configuracaoClient?.LeitorBiometrico;
            // A reader that is already enabled and stays enabled is left alone, so repeated
            // configuration events neither recreate it nor reload the users. In every other case
            // the flag is recomputed, and a null configuration or a null reader section disables
            // it.
            if (UtilizaLeitorBiometrico && configuracao != null && configuracao.UtilizarLeitorBiometrico) return;
    
            UtilizaLeitorBiometrico = configuracao != null && configuracao.UtilizarLeitorBiometrico;
            // Turning the reader off only clears the flag; the reader instance is kept, but
            // Executar no longer reaches it.
            if (UtilizaLeitorBiometrico) ConfigurarLeitorBiometrico();
        }

        private void ConfigurarLeitorBiometrico()
        {
            LeitorBiometricoServiceFactory.SetCurrent(new LeitorBiometricoIdBioServiceFactory());
            _leitorBiometrico = LeitorBiometricoServiceFactory.Create();
            CadastrarUsuarios();
        }

        private void CadastrarUsuarios()
        {
            var usuarios = _usuarioRepositoryRead.ObterUsuariosImpressaoDigital();
            // A null or empty user set leaves _leitorBiometricoConfigurado false, so
            // identification is never attempted. A reader exception is logged and also leaves it
            // false, instead of escaping from the constructor or the event handler.
            try
            {
                _leitorBiometrico.Cadastrar(usuarios);
                _leitorBiometricoConfigurado = usuarios != null && usuarios.Keys.Any();
            }
            catch (Exception e)
            {
                _leitorBiometricoConfigurado = false;
                LoggerFactory.CreateLog().LogError("Falha ao cadastrar usuários!", e);
            }

        }

        public TemplateImpressaoDigital Cadastrar(Int64 idImpressaoDigital)
        {
            TemplateImpressaoDigital templateImpressaoDigital = null;
            // Returns null when the reader is disabled, because Executar then skips the action.
            // When the reader is busy, the error callback rethrows, so the caller gets an
            // exception.
            Executar(
                () =>
                {
                    // Reader messages are relayed only while an enrolment runs. The finally block
                    // unsubscribes and frees the busy flag even when the reader's Cadastrar
                    // throws.
                    try
                    {
                        _leitorBiometrico.MensagemEvent += LeitorBiometricoOnMensagemEvent;
                        templateImpressaoDigital = _leitorBiometrico.Cadastrar(idImpressaoDigital);
                    }
                    finally
                    {
                        _ocupado = false;
                        _leitorBiometrico.MensagemEvent -= LeitorBiometricoOnMensagemEvent;
                    }
                },
                e =>
                {
                    throw e;
                });
            return templateImpressaoDigital;
        }

        private void LeitorBiometricoOnMensagemEvent(Object sender, String s)
        {
            OnMensagemEvent(s);
        }

        public void Remover(Int64 idImpressaoDigital)
        {
            // As with Cadastrar, a busy reader shows up as a thrown exception, and a disabled
            // reader makes the call a no-op.
            Executar(() =>
            {
                _leitorBiometrico.Remover(idImpressaoDigital);
                _ocupado = false;
            }, e =>
            {
                throw e;
            });
        }

        public void ObterImpressaoDigital(Action<UsuarioBase> onIdentificouUsuario, Action<Exception> onErro)
        {
            // When no users were loaded into the reader, nothing happens and neither callback is
            // called.
            if (!_leitorBiometricoConfigurado)
                return;
            
            Executar(
                () =>
                {
                    // The method returns as soon as the task starts. Identification runs on a
                    // thread-pool task and the continuation delivers the result, so both callbacks
                    // may run off the caller's thread.
                    Task.Run(() => _leitorBiometrico.Identificar())
                        .ContinueWith(task =>
                            {
                                // The flag is cleared before any callback runs, so a callback can
                                // start the next identification.
                                _ocupado = false;
                                if (task.IsFaulted)
                                {
                                    // task.Exception is the AggregateException that wraps the
                                    // reader's failure.
                                    onErro(task.Exception);
                                    return;
                                }

                                // Identificar yields a fingerprint id. When the repository has no
                                // user for it, that is reported through onErro rather than passed
                                // on as null.
                                var usuario = _usuarioRepositoryRead.PorImpressaoDigitalId(task.Result);
                                if (usuario == null)
                                {
                                    onErro(new Exception("Nenhum usuário localizado por impressão digital!"));
                                    return;
                                }

                                onIdentificouUsuario(usuario);
                            });
                },
                onErro);
        }

        private void Executar(Action acao, Action<Exception> onErro)
        {
            // A disabled reader makes every operation a silent no-op, with no callback.
            if (!UtilizaLeitorBiometrico) return;
            if (_ocupado)
            {
                onErro(new Exception("Leitor biométrico ocupado!"));
                return;
            }
    
            _ocupado = true;
            acao();
        }
        
        public Boolean IsOcupado() => _ocupado;

        private void OnMensagemEvent(String e)
        {
            MensagemEvent?.Invoke(this, e);
        }
    }
}
