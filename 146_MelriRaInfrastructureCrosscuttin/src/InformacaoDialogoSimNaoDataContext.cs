using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Threading;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Yes/no dialog that can answer yes on its own after a countdown of whole seconds.
    /// </summary>
    public class InformacaoDialogoSimNaoDataContext : DialogoDataContext
    {
        protected InformacaoDialogoSimNaoDataContext()
        {
        }

        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        /// <param name="segundosParaConfirmacaoAutomatica">Segundos para confirmação automática do diálogo sim/não.</param>
        /// <param name="horizontalContentAlignment">Alinhamento Horizontal do contéudo</param>
        protected InformacaoDialogoSimNaoDataContext(string mensagem, int  segundosParaConfirmacaoAutomatica, HorizontalAlignment horizontalContentAlignment)
            : base(mensagem, true, horizontalContentAlignment, true)
        {

            // Zero or a negative count means no countdown. The timer is never started, and
            // MostrarTemporizador stays false.
            if (segundosParaConfirmacaoAutomatica <= 0)
                return;

            MostrarTemporizador = true;
            TempoRestante = segundosParaConfirmacaoAutomatica;
           
            // The parameterless DispatcherSynchronizationContext takes the current thread's
            // dispatcher. The handler then runs on the thread that built the dialog, so the
            // property changes reach bindings there.
            Observable.Interval(TimeSpan.FromSeconds(1))
                .ObserveOn(new DispatcherSynchronizationContext())
                .Do(p =>
                {
                    // Example: starting from 3, the value shows 2, 1 and 0 on ticks one to three,
                    // and Sim runs on the third tick.
                    TempoRestante--;

                    // Sim runs only on the tick where the count reaches exactly zero.
                    if (TempoRestante != 0)
                        return;

                    Sim();
                    MostrarTemporizador = false;
                }).Subscribe();
        }

        /// <summary>
        /// Retorna ou altera se deve mostrar ou não o temporizador deste diálogo.
        /// </summary>
        public bool MostrarTemporizador
        {
            get { return GetProperty(() => MostrarTemporizador); }
            set { SetProperty(() => MostrarTemporizador, value); }
        }

        /// <summary>
        /// Retorna ou altera o tempo restante para a confirmação automática do diálogo.
        /// </summary>
        public int TempoRestante
        {
            get { return GetProperty(() => TempoRestante); }
            set { SetProperty(() => TempoRestante, value); }
        }

        public override string Titulo
        {
            get { return "Informação"; }
        }


        /// <summary>
        ///  Retorna ou altera a quantidade de segundos para a confirmação automática do diálogo simples.
        /// </summary>
        public int SegundosParaConfirmacaoAutomatica { get; set; }


        #region Diálogo simples Build

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoSimNaoDataContext.
        /// </summary>
        public static InformacaoDialogoSimNaoDataContext Criar()
        {
            return new InformacaoDialogoSimNaoDataContext();
        }

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoSimNaoDataContext.
        /// </summary>
        public InformacaoDialogoSimNaoDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        /// <param name="segundosParaConfirmacaoAutomatica">
        /// Retorna ou altera a quantidade de segundos para a confirmação automática do diálogo simples.
        /// </param>
        public InformacaoDialogoSimNaoDataContext ComSegundosParaConfirmacaoAutomatica(int segundosParaConfirmacaoAutomatica)
        {
            // This is stored only for Build. The countdown is set up in the constructor, so
            // changing the value on a built instance starts no timer.
            SegundosParaConfirmacaoAutomatica = segundosParaConfirmacaoAutomatica;
            return this;
        }

        /// <param name="horizontalContentAlignment">
        /// Retorna ou altera o alinhamento horizontal do contéudo a ser exibido no corpo deste diálogo
        /// Valores possíveis: <see cref="HorizontalAlignment"/>.
        /// </param>
        public InformacaoDialogoSimNaoDataContext ComHorizontalContentAlignment(HorizontalAlignment horizontalContentAlignment)
        {
            // Unlike the other Com methods, this one returns Build(), a new instance, so it has to
            // be the last call in a chain. Com calls made after it act on the built dialog.
            HorizontalContentAlignment = horizontalContentAlignment;
            return Build();
        }
        /// <summary>
        /// Constrói a instância deste diálogo simples.
        /// </summary>
        public virtual InformacaoDialogoSimNaoDataContext Build()
        {
            // The seconds go into the constructor but are not assigned to the new instance's
            // SegundosParaConfirmacaoAutomatica property, which reads zero there.
            return new InformacaoDialogoSimNaoDataContext(Mensagem, SegundosParaConfirmacaoAutomatica, HorizontalContentAlignment);
        }
        #endregion
    }
}
