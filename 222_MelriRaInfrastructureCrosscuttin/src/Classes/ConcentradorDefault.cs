using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    /// <summary>
    /// What every controller brand shares: the commands of the station mark the nozzle, and the
    /// brand's reading cycle sends what is marked to the controller and confirms it on the nozzle;
    /// the fuelings are kept by the nozzles until the station confirms them. A brand without its
    /// own exchange with the controller answers the communication calls with NotSupportedException.
    /// </summary>
    public abstract class ConcentradorDefault : IConcentrador
    {
        protected static ILogger Logger => LoggerFactory.CreateLog();

        protected ConcentradorDefault(IConcentradorComunicacao comunicacao)
        {
            Comunicacao = comunicacao;
        }

        public IConcentradorComunicacao Comunicacao { get; }

        public event EventHandler<ConcentradorStatusEventArgs> AlterouStatusEvent;

        public event EventHandler<ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs> PerdeuComunicacaoTotalEvent;

        public event EventHandler<ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs> RetornouComunicacaoTotalEvent;

        /// <summary>
        /// Bound by name by ConcentradorFactory, which hands the message on as its own ErroEvent.
        /// </summary>
        public event EventHandler<Exception> ErroEvent;

        protected IEnumerable<IBomba> Bombas => Comunicacao.Configuracoes.Where(c => c.Bombas != null).SelectMany(c => c.Bombas);

        protected IEnumerable<IBico> Bicos => Bombas.SelectMany(b => b.Bicos);

        public virtual void IniciarComunicacao()
        {
            throw SemComunicacao();
        }

        /// <summary>
        /// Nothing was started, so there is nothing to end.
        /// </summary>
        public virtual void TerminarComunicacao()
        {
        }

        public virtual string TestarComunicacao()
        {
            throw SemComunicacao();
        }

        public virtual int CadastrarFrentistas(IList<string> cartoes)
        {
            throw SemComunicacao();
        }

        public virtual void RemoverIdentificadores()
        {
            throw SemComunicacao();
        }

        private NotSupportedException SemComunicacao()
        {
            return new NotSupportedException($"A comunicação com o concentrador {GetType().Name} não está disponível.");
        }

        /// <summary>
        /// The commands below go to the nozzle with that id; an id no nozzle has is ignored.
        /// </summary>
        public virtual void AlterarPreco(string idBico, decimal preco)
        {
            ObterBico(idBico)?.AlterarPreco(preco);
        }

        public virtual void DefinirPreset(string idBico, decimal valor)
        {
            ObterBico(idBico)?.DefinirPreset(valor);
        }

        public virtual void AutorizarAbastecimento(string idBico)
        {
            ObterBico(idBico)?.AutorizarAbastecimento();
        }

        public virtual void PararAbastecimento(string idBico)
        {
            ObterBico(idBico)?.PararAbastecimento();
        }

        public virtual void LiberarBico(string idBico)
        {
            ObterBico(idBico)?.Liberar();
        }

        public virtual void BloquearBico(string idBico)
        {
            ObterBico(idBico)?.Bloquear();
        }

        public virtual void ConfirmarBloqueio(string idBico)
        {
            ObterBico(idBico)?.ConfirmarBloqueio();
        }

        protected IBico ObterBico(string idBico)
        {
            return Bicos.FirstOrDefault(b => b.IdBico == idBico);
        }

        public virtual void RemoverAbastecimento(string id)
        {
            foreach (var bico in Bicos)
                bico.ExcluirAbastecimento(id);
        }

        public virtual void ConfirmarAbastecimentoNaBase(string idAbastecimento)
        {
            foreach (var bico in Bicos)
                bico.ConfirmarAbastecimentoNaBase(idAbastecimento);
        }

        /// <summary>
        /// The fuelings the nozzles hold that the station has not confirmed yet, oldest first.
        /// </summary>
        public virtual IList<IAbastecimento> ObterAbastecimentosPendentes()
        {
            return Bicos.SelectMany(b => b.Abastecimentos).Where(a => !a.InseridoNaBase).OrderBy(a => a.DataInclusao).ToList();
        }

        public virtual void RemoverAbastecimentoRepetido(IAbastecimento abastecimento)
        {
            ObterBico(abastecimento.IdBico)?.ExcluirAbastecimento(abastecimento.Id);
        }

        /// <summary>
        /// Runs after a reading of the nozzles' status. When every pump is in error, the loss of all
        /// nozzles is told at once (each nozzle once per outage, since it is then marked as in total
        /// failure); when a pump in total failure answers again, the return is told with the
        /// nozzles that came back.
        /// </summary>
        protected virtual void DepoisLerStatus()
        {
            var bombas = Bombas.ToList();

            if (bombas.Any() && bombas.All(b => b.Erro) && bombas.SelectMany(b => b.Bicos).Any(b => !b.FalhaTotal))
            {
                var perdas = bombas.SelectMany(b => b.ObterNotificacoesPerdaImediata()).ToList();
                PerdeuComunicacaoTotalEvent?.Invoke(this, new ConcentradorNotificacaoPerdaComunicacaoTotalEventArgs(perdas));
                return;
            }

            if (!bombas.Any(b => b.VoltouComunicacaoFalhaTotal))
                return;

            var retornos = bombas.SelectMany(b => b.ObterNotificacoesVoltouComunicacaoFalhaTotal()).ToList();
            if (retornos.Any())
                RetornouComunicacaoTotalEvent?.Invoke(this, new ConcentradorNotificacaoRetornoComunicacaoFalhaTotalEventArgs(retornos));
        }

        protected void OnAlterouStatusEvent(ConcentradorStatusEventArgs e)
        {
            AlterouStatusEvent?.Invoke(this, e);
        }

        protected void OnErroEvent(Exception e)
        {
            ErroEvent?.Invoke(this, e);
        }

        protected void GravarLog(string mensagem)
        {
            Logger.Debug("{0}", mensagem);
        }
    }
}
