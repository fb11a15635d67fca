using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    /// <summary>
    /// Classe responsável por criar uma instância de um concentrador, criar e controlar uma instância de monitoramento das situações desse concentrador
    /// </summary>
    /// <typeparam name="T">Tipo da factory concreta a ser instanciada para criar o concentrador concreto utilizado. Deve ser implementado utilizando padrão Factory Method</typeparam>
    public sealed class ConcentradorFactory<T> : IConcentradorFactory, IDisposable where T : IConcentradorMarcaFactory, new()
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every call on this factory goes
        /// to the same concrete concentrator chosen by T.
        /// </summary>
        private readonly IConcentrador _concentrador;
        /// <summary>
        /// Holds all four event subscriptions together so Dispose can drop them in one call; null
        /// after Dispose.
        /// </summary>
        private IDisposable _subscriptionMonitorar;

        /// <summary>
        /// Evento que notifica alteração no status da comunicação com o concentrador
        /// </summary>
        public event EventHandler<ConcentradorStatusEventArgs> AlterouStatusEvent;

        /// <summary>
        /// Evento que notifica perda de comunicação com o concentrador
        /// </summary>
        public event EventHandler<ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs> PerdeuComunicacaoTotalEvent;

        /// <summary>
        /// Evento que notifica retorno da comunicação com o concentrador
        /// </summary>
        public event EventHandler<ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs> RetornouComunicacaoTotalEvent;

        /// <summary>
        /// Evento que notifica falha na comunicação com o concentrador
        /// </summary>
        public event EventHandler<ConcentradorErroEventArgs> ErroEvent;

        /// <summary>
        /// Construtor padrão com a declaração de configuração do concentrador
        /// </summary>
        /// <param name="comunicacao">Referência de configurações de comunicação com o concentrador</param>
        public ConcentradorFactory(IConcentradorComunicacao comunicacao)
        {
            // Requires a public parameterless constructor on T (the new() constraint); a fresh
            // brand factory is made per instance and used only here.
            _concentrador = new T().CriarConcentrador(comunicacao); //Inicializa a instância do concentrador concreto
            // Must run after _concentrador is assigned, because FromEventPattern binds to that
            // instance by event name.
            AssinarEventos(); //Assina os eventos que notificam alterações nas situações de comunicação do concentrador para os manipuladores locais
        }

        /// <summary>
        /// Inscrever-se no monitoramento de alterações na comunicação com o Concentrador
        /// </summary>
        private void AssinarEventos()
        {
            // The event names below are strings looked up by reflection on the concrete type;
            // renaming an event there fails only when that subscription is made, not at compile
            // time.
            var sub = new CompositeDisposable();

            //AlterouStatusEvent - Este método é chamado quando ocorrer alguma mudança de situação da comunicação do concentrador
            sub.Add(Observable.FromEventPattern<ConcentradorStatusEventArgs>(_concentrador, "AlterouStatusEvent")
                               .Do(p =>
                               {
                                   // Forwarded on whatever thread the concentrator raises the
                                   // event; no scheduler is applied.
                                   OnAlterouStatusEvent(p.EventArgs);
                               })
                               .Subscribe());

            //PerdeuComunicacaoTotalEvent - Este método é notificado quando a comunicação com o concentrador indica perda de comunicação com todos os bicos
            sub.Add(Observable.FromEventPattern<ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs>(_concentrador, "PerdeuComunicacaoTotalEvent")
                               .Do(p =>
                               {
                                   // The event args are passed through unchanged, so handlers see
                                   // the same notification collection the concentrator built.
                                   OnPerdeuComunicacaoTotalEvent(p.EventArgs);
                               })
                               .Subscribe());

            //RetornouComunicacaoTotalEvent - Este método é notificado quando a comunicação com o concentrador indica que retornou o contato com os bicos, após uma notificação de perda de comunicação total
            sub.Add(Observable.FromEventPattern<ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs>(_concentrador, "RetornouComunicacaoTotalEvent")
                               .Do(p =>
                               {
                                   // Same pass-through as the loss event; the returned
                                   // notifications are not copied.
                                   OnRetornouComunicacaoTotalEvent(p.EventArgs);
                               })
                               .Subscribe());

            //ErroEvent - Este método é notificado quando ocorrer algum erro na comunicação com o concentrador
            sub.Add(Observable.FromEventPattern<Exception>(_concentrador, "ErroEvent")
                               .Do(p =>
                               {
                                   // Only the exception message crosses this boundary; the stack
                                   // trace and exception type are dropped before subscribers see
                                   // it.
                                   OnErroEvent(new ConcentradorErroEventArgs(p.EventArgs.Message));
                               })
                               .Subscribe());

            // Assigned only after all four subscriptions exist, so Dispose never sees a partly
            // built set.
            _subscriptionMonitorar = sub;
        }

        /// <summary>
        /// Inicia a comunicação do serviço com o concentrador
        /// </summary>
        public void IniciarComunicacao()
        {
            // Start-up failures are turned into ErroEvent instead of being thrown, so callers of
            // IniciarComunicacao never get an exception from here.
            try
            {
                _concentrador.IniciarComunicacao(); //Ocorrendo algum erro na comunicação com o concentrador, este erro será notificado através do evento ErroEvent
            }
            catch (Exception ex)
            {
                // If nobody has subscribed to ErroEvent, the failure is silently lost.
                OnErroEvent(new ConcentradorErroEventArgs(ex.Message));
            }
        }

        /// <summary>
        /// Termina a comunicação do serviço com o concentrador
        /// </summary>
        public void TerminarComunicacao()
        {
            // Unlike IniciarComunicacao, exceptions here propagate to the caller.
            _concentrador.TerminarComunicacao();
        }

        /// <summary>
        /// Método utilizado para obter todos os abastecimentos pendentes do concentrador
        /// </summary>
        /// <returns>Lista de IAbastecimento que corresponde aos dados obtidos do concentrador
        /// </returns>
        public IList<IAbastecimento> ObterAbastecimentosPendentes()
        {
            return _concentrador.ObterAbastecimentosPendentes();
        }

        /// <summary>
        /// Método utilizado para testar a comunicação do sistema com o concentrador. Este método foi criado para realizar testar a comunicação e usado em qualquer marca de concentrador.
        /// Observação: Este teste não retorna nenhum valor quando ocorre algum erro na comunicação, deoptando a responsabilidade do tratamento do erro em relação a ocorrência à quem chamou o método.
        /// </summary>
        /// <returns>String com respota do concentrador</returns>
        public string TestarComunicacao()
        {
            return _concentrador.TestarComunicacao();
        }

        /// <summary>
        /// Método utilizado para remover o abastecimento da RAM do concentrador
        /// </summary>
        /// <param name="abastecimento">Id do abastecimento para ser removido da RAM do concentrador</param>
        public void RemoverAbastecimento(string abastecimento)
        {
            _concentrador.RemoverAbastecimento(abastecimento);
        }

        /// <summary>
        /// Método utilizado para remover os abastecimentos da RAM do concentrador
        /// </summary>
        /// <param name="abastecimentos">Ids dos abastecimentos para serem removidos da RAM do concentrador</param>
        public void RemoverAbastecimentos(IList<string> abastecimentos)
        {
            // Removes one id at a time; if one removal throws, the ids after it are not attempted.
            // An empty list does nothing.
            foreach (var abastecimento in abastecimentos)
                _concentrador.RemoverAbastecimento(abastecimento);
        }

        /// <summary>
        /// Confirma na RAM do concentrador que o abastecimento foi recebido na base do Zenrizo
        /// </summary>
        /// <param name="idAbastecimento">Id do abastecimento</param>
        public void ConfirmarAbastecimentoNaBase(string idAbastecimento)
        {
            //chamar método de confirmação do abastecimento na base do concentrador
            _concentrador.ConfirmarAbastecimentoNaBase(idAbastecimento);
        }

        /// <summary>
        /// Altera o preço em um determinado bico do concentrador
        /// </summary>
        /// <param name="idBico">Id do bico no Zenrizo</param>
        /// <param name="preco">Valor que será alterado o preço do litro</param>
        public void AlterarPreco(string idBico, decimal preco)
        {
            _concentrador.AlterarPreco(idBico, preco);
        }

        /// <summary>
        /// Método para definir um preset para determinado bico que será aplicado a um próximo abastecimento
        /// </summary>
        /// <param name="idBico">Id do bico no Zenrizo</param>
        /// <param name="valor">Valor em moeda que será definido</param>
        public void DefinirPreset(string idBico, decimal valor)
        {
            _concentrador.DefinirPreset(idBico, valor);
        }

        /// <summary>
        /// Método para autorizar um abastecimento em um bico específico
        /// </summary>
        /// <param name="idBico">Id do bico no Zenrizo</param>
        public void AutorizarAbastecimento(string idBico)
        {
            _concentrador.AutorizarAbastecimento(idBico);
        }

        /// <summary>
        /// Método para parar um abastecimento em um bico específico pelo software
        /// </summary>
        /// <param name="idBico">Id do bico no Zenrizo</param>
        public void PararAbastecimento(string idBico)
        {
            _concentrador.PararAbastecimento(idBico);
        }

        /// <summary>
        /// Método para cancelar a autorização de um abastecimento
        /// </summary>
        /// <param name="idBico">Id do bico no Zenrizo</param>
        public void LiberarBico(string idBico)
        {
            _concentrador.LiberarBico(idBico);
        }

        /// <summary>
        /// Método para utilizado para manter um bico no Estado QTT
        /// </summary>
        /// <remarks>Status do concentrador é Bloqueado</remarks>
        /// <param name="idBico">Id do bico no Zenrizo</param>
        public void BloquearBico(string idBico)
        {
            _concentrador.BloquearBico(idBico);
        }

        /// <summary>
        /// Realiza a confirmação de bloqueio. Não abastece
        /// </summary>
        /// <remarks>Status do concentrador é Bloqueado</remarks>
        /// <param name="idBico">Id do bico no Zenrizo</param>
        public void ConfirmarBloqueio(string idBico)
        {
            _concentrador.ConfirmarBloqueio(idBico);
        }

        /// <summary>
        /// Método responsável por notificar alteração na comunicação com o concentrador
        /// </summary>
        /// <param name="eventArgs">Informações de situação do concentrador</param>
        private void OnAlterouStatusEvent(ConcentradorStatusEventArgs eventArgs)
        {
            // The null-conditional invoke makes raising with no subscribers a no-op.
            AlterouStatusEvent?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Método para notificar erros na comunicação com o concentrador
        /// </summary>
        /// <param name="eventArgs">Informações do erro do concentrador</param>
        private void OnErroEvent(ConcentradorErroEventArgs eventArgs)
        {
            ErroEvent?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Notifica perda de comunicação total com o concentrador
        /// </summary>
        private void OnPerdeuComunicacaoTotalEvent(ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs e)
        {
            PerdeuComunicacaoTotalEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Notifica retorno de comunicação total com o concentrador
        /// </summary>
        private void OnRetornouComunicacaoTotalEvent(ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs e)
        {
            RetornouComunicacaoTotalEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Remove todos os identificadores cadastrados e retorna o concentrador para o estado sem frentistas habilitados.
        /// </summary>
        public void RemoverIdentificadores()
        {
            _concentrador.RemoverIdentificadores();
        }

        /// <summary>
        /// Exporta atualização de Identificadores para o Concentrador.
        /// </summary>
        public Int32 CadastrarFrentistas(IList<string> cartoes)
        {
            return _concentrador.CadastrarFrentistas(cartoes);
        }

        /// <summary>
        /// Remove abastecimento repetidos
        /// </summary>
        /// <param name="abastecimento"></param>
        public void RemoverAbastecimentoRepetido(IAbastecimento abastecimento)
        {
            _concentrador.RemoverAbastecimentoRepetido(abastecimento);
        }

        /// <summary>
        /// Desabilita a subscrição
        /// </summary>
        public void Dispose()
        {
            // Only unsubscribes from the concentrator events; communication is not ended, so
            // TerminarComunicacao must be called separately. Safe to call twice because the field
            // is nulled.
            _subscriptionMonitorar?.Dispose();
            _subscriptionMonitorar = null;
        }
    }
}
