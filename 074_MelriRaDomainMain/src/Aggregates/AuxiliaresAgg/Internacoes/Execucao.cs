/*
 * Holds one scheduled item of a hospital stay: a control string, a scheduled date and time, a
 * procedure summary, a done flag, an as-needed flag and the time it was actually done.
 * ExecucaoFactory gathers these values through chained Setar calls and passes them to the
 * six-argument constructor in that parameter order. Its dataHoraRealizado field becomes
 * DataHoraExecucao here. As in Alta, every setter is protected, so after construction the values
 * change only inside a subclass. The constructor does not relate the flags to the timestamps, so
 * any combination is stored exactly as passed.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    using System;
    using System.Runtime.CompilerServices;

    ///////////
    /// <summary>
    /// Implementação de Execucao
    /// </summary>
    ///
    ///////////
    public class Execucao
    {
        /// <summary>
        /// Free text with no format enforced; null is allowed.
        /// </summary>
        private string controle;
        private DateTime dataHora;
        private string resumoProcedimento;
        /// <summary>
        /// Defaults to false when the empty constructor is used or SetarRealizado is never called
        /// on the factory.
        /// </summary>
        private bool realizado;
        /// <summary>
        /// Stored independently of realizado and of both timestamps; true does not clear or alter
        /// DataHoraExecucao.
        /// </summary>
        private bool quandoNecessario;
        /// <summary>
        /// Default is DateTime.MinValue. For example, a factory built with SetarRealizado(true) but
        /// without SetarDataHoraExecucao produces Realizado true with DataHoraExecucao equal to
        /// MinValue.
        /// </summary>
        private DateTime dataHoraExecucao;

        ///////////
        /// <summary>
        /// contrutor
        /// </summary>
        ///
        ///////////
        /// <param name="controle">Controle da execução.</param>
        /// <param name="dataHora">Data Hora da Medicamento.</param>
        /// <param name="resumoProcedimento">Resumo do procedimento.</param>
        /// <param name="realizado">Indica se foi efetuado.</param>
        /// <param name="quandoNecessario">Indica se é quando necessario.</param>
        /// <param name="dataHoraExecucao">Data hora em que foi efetuado.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Execucao(string controle, DateTime dataHora, string resumoProcedimento, bool realizado, bool quandoNecessario, DateTime dataHoraExecucao)
        {
            // Each assignment calls a virtual setter. The six steps are independent of one
            // another, so their order has no effect unless a subclass override reads another
            // property.
            this.Controle = controle;
            this.DataHora = dataHora;
            this.ResumoProcedimento = resumoProcedimento;
            this.Realizado = realizado;
            this.QuandoNecessario = quandoNecessario;
            // The value is kept even when realizado is false, so a caller cannot assume
            // DataHoraExecucao is MinValue just because the item is not done.
            this.DataHoraExecucao = dataHoraExecucao;
        }

        ///////////
        /// <summary>
        /// contrutor vazio
        /// </summary>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Execucao()
        {
        }

        ///////////
        /// <summary>
        /// Propriedade de Controle
        /// </summary>
        ///
        ///////////
        public virtual string Controle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.controle;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.controle = value;
            }
        }

        ///////////
        /// <summary>
        /// Propriedade de DataHora
        /// </summary>
        ///
        ///////////
        public virtual DateTime DataHora
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dataHora;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.dataHora = value;
            }
        }

        /// <summary>
        /// The procedure summary text follows the same pattern as the other properties: a public
        /// virtual getter, a protected setter, and a value set only by the constructor or a
        /// subclass.
        /// </summary>
        public virtual string ResumoProcedimento
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.resumoProcedimento;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.resumoProcedimento = value;
            }
        }

        ///////////
        /// <summary>
        /// Indica se Foi efetuado
        /// </summary>
        ///
        ///////////
        public virtual bool Realizado
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.realizado;
            }

            // Only this class or a subclass can flip Realizado after construction; outside code
            // must build a new Execucao to record a different state.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.realizado = value;
            }
        }

        ///////////
        /// <summary>
        /// Inidca se é quando Necessario
        /// </summary>
        ///
        ///////////
        public virtual bool QuandoNecessario
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.quandoNecessario;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.quandoNecessario = value;
            }
        }

        ///////////
        /// <summary>
        /// Propriedade de Data Hora execução
        /// </summary>
        ///
        ///////////
        public virtual DateTime DataHoraExecucao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dataHoraExecucao;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.dataHoraExecucao = value;
            }
        }
    }
}
