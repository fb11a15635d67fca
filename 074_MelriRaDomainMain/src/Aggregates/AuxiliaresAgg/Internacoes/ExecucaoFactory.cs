namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    using System;
    using System.Runtime.CompilerServices;

    ///////////
    /// <summary>
    /// Implementação de ExecucaoFactory
    /// </summary>
    ///
    ///////////
    public class ExecucaoFactory : FactoryEntityBase<ExecucaoFactory>
    {
        /// <summary>
        /// Defaults apply to any value never set: false for both flags, DateTime.MinValue for both
        /// dates and null for the strings.
        /// </summary>
        private DateTime dataHora;
        private bool realizado;
        /// <summary>
        /// This field is named dataHoraRealizado, but SetarDataHoraExecucao writes it and Criar
        /// passes it as the dataHoraExecucao argument.
        /// </summary>
        private DateTime dataHoraRealizado;
        private bool quandoNecessario;
        private string resumoProcedimento;
        private string controle;

        ///////////
        /// <summary>
        /// Seta controle da execução.
        /// </summary>
        ///
        ///////////
        /// <param name="controle">Controle.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ExecucaoFactory SetarControle(string controle)
        {
            // The control text is stored unchanged. No format or uniqueness is checked.
            this.controle = controle;
            return this;
        }

        ///////////
        /// <summary>
        /// Setar data Hoda da Medicamento.
        /// </summary>
        ///
        ///////////
        /// <param name="dataHora">Data hora.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ExecucaoFactory SetarDataHora(DateTime dataHora)
        {
            // This is the scheduled time. The time of execution goes through SetarDataHoraExecucao
            // instead.
            this.dataHora = dataHora;
            return this;
        }

        ///////////
        /// <summary>
        /// Setar resumo do procedimento.
        /// </summary>
        ///
        ///////////
        /// <param name="resumoProcedimento">Resumo do procedimento.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ExecucaoFactory SetarResumoProcedimento(string resumoProcedimento)
        {
            this.resumoProcedimento = resumoProcedimento;
            return this;
        }

        ///////////
        /// <summary>
        /// Setar indica se Foi efetuado.
        /// </summary>
        ///
        ///////////
        /// <param name="realizado">Indica se foi efetuado.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ExecucaoFactory SetarRealizado(bool realizado)
        {
            // Setting realizado does not fill in the execution time. That must be set separately
            // with SetarDataHoraExecucao.
            this.realizado = realizado;
            return this;
        }

        ///////////
        /// <summary>
        /// Setar data hora Execução.
        /// </summary>
        ///
        ///////////
        /// <param name="dataHoraRealizado">Data Hora da Execução.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ExecucaoFactory SetarDataHoraExecucao(DateTime dataHoraRealizado)
        {
            // The parameter name differs from the method name, but the value always ends up in
            // Execucao.DataHoraExecucao.
            this.dataHoraRealizado = dataHoraRealizado;
            return this;
        }

        ///////////
        /// <summary>
        /// Setar indica se é quando Necessario.
        /// </summary>
        ///
        ///////////
        /// <param name="quandoNecessario">indica sé quando Necessario.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ExecucaoFactory SetarQuandoNecessario(bool quandoNecessario)
        {
            // Stored as given, with no check against the other fields.
            this.quandoNecessario = quandoNecessario;
            return this;
        }

        ///////////
        /// <summary>
        /// Retorna uma nova instancia com todos valores passados.
        /// </summary>
        ///
        ///////////
        /// <returns>Entidade Execucao</returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Execucao Criar()
        {
            // The argument order must match the Execucao constructor: controle, dataHora, resumo,
            // realizado, quandoNecessario, then the execution time. Swapping the two DateTime or
            // the two bool arguments would still compile.
            return new Execucao(this.controle, this.dataHora, this.resumoProcedimento, this.realizado, this.quandoNecessario, this.dataHoraRealizado);
        }
    }
}
