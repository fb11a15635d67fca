using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes
{
    /// <summary>
    /// Classe que gerencia notificações e contra notificações, utilizado pra notificar perda de comunicação no concentrado
    /// </summary>
    public class ConcentradorNotificacao : IConcentradorNotificacao, IDisposable
    {
        /// <summary>
        /// Variavel para verifica se a classe já foi descartada
        /// </summary>
        protected bool Disposed;

        /// <summary>
        /// Construtor da classe ConcentradorNotificacao
        /// </summary>
        /// <param name="situacao">Situação do estado de comunicação com o concentrador</param>
        /// <param name="dataHora">Data de notificação da situação</param>
        /// <param name="encerrante">Último encerrante</param>
        /// <param name="numeroBicoSoftware">Número do bico no concentrador</param>
        /// <param name="idBico">Id do bico do Zenrizo</param>
        public ConcentradorNotificacao(SituacaoComunicacaoConcentrador situacao, DateTime dataHora, decimal encerrante, int numeroBicoSoftware, string idBico)
        {
            // All values are fixed at construction; only NotificouPerda can change later.
            Situacao = situacao;
            DataHora = dataHora;
            Encerrante = encerrante;
            NumeroBicoSoftware = numeroBicoSoftware;
            IdBico = idBico;
            //Sempre deixa como false inicialmente
            NotificouPerda = false;
        }

        /// <summary>
        /// Situação da comunicação com o concentrador
        /// </summary>
        public SituacaoComunicacaoConcentrador Situacao { get; }

        /// <summary>
        /// Data da situação
        /// </summary>
        public DateTime DataHora { get; }

        /// <summary>
        /// Encerrante no momento da perda de comunicação com o concentrador
        /// </summary>
        public decimal Encerrante { get; }

        /// <summary>
        /// Número do bico no concentrador
        /// </summary>
        public int NumeroBicoSoftware { get; }

        /// <summary>
        /// Retorna se a perda de comunicação foi notificada
        /// </summary>
        public bool NotificouPerda { get; set; }

        /// <summary>
        /// Id do bico no Zenrizo
        /// </summary>
        public string IdBico { get; }

        /// <summary>
        /// Libera os recursos utilizado na classe
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize is kept even without a finalizer, so derived classes with unmanaged
            // state follow the standard dispose pattern.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Libera os recursos utilizado na classe
        /// </summary>
        /// <param name="disposing">Diz se a classe já foi descartada ou não</param>
        public virtual void Dispose(bool disposing)
        {
            // Guards against repeated Dispose; the base holds no resources, so it only records the
            // flag.
            if (Disposed) return;

            Disposed = true;
        }
    }
}
