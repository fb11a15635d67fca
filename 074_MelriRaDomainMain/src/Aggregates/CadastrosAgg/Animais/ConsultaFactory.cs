using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais
{
    /// <summary>
    /// Builder for Consulta: each Setar/Adicionar method stores one value and returns this for
    /// chaining, and Criar passes every stored value to the Consulta constructor in one call.
    /// Values never set reach Consulta as their defaults: null strings, DateTime.MinValue, false
    /// and zero.
    /// </summary>
    public class ConsultaFactory : FactoryEntityBase<ConsultaFactory>
    {
        #region Atributos
        private string _veterinarioReferencia;
        private string _anamnese;
        private string _suspeitaClinica;
        private string _sinaisClinicos;
        private string _diagnostico;
        private string _tratamento;
        private string _examesSolicitados;
        private string _observacao;
        private DateTime _dataConsulta;
        private bool _agendado;
        private IItem[] _itens;
        private long _faturado;
        #endregion

        #region Métodos
        /// <summary>
        /// Método para definir a propriedade VeterinarioReferencia da instância de Consulta
        /// </summary>
        /// <param name="veterinarioReferencia">Valor da propriedade VeterinarioReferencia</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarVeterinarioReferencia(string veterinarioReferencia)
        {
            this._veterinarioReferencia = veterinarioReferencia;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade Anamnese da instância de Consulta
        /// </summary>
        /// <param name="anamnese">Valor da propriedade Anamnese</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarAnamnese(string anamnese)
        {
            this._anamnese = anamnese;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade SuspeitaClinica da instância de Consulta
        /// </summary>
        /// <param name="suspeitaClinica">Valor da propriedade SuspeitaClinica</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarSuspeitaClinica(string suspeitaClinica)
        {
            this._suspeitaClinica = suspeitaClinica;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade SinaisClinicos da instância de Consulta
        /// </summary>
        /// <param name="sinaisClinicos">Valor da propriedade SinaisClinicos</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarSinaisClinicos(string sinaisClinicos)
        {
            this._sinaisClinicos = sinaisClinicos;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade Diagnostico da instância de Consulta
        /// </summary>
        /// <param name="diagnostico">Valor da propriedade Diagnostico</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarDiagnostico(string diagnostico)
        {
            this._diagnostico = diagnostico;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade Tratamento da instância de Consulta
        /// </summary>
        /// <param name="tratamento">Valor da propriedade Tratamento</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarTratamento(string tratamento)
        {
            this._tratamento = tratamento;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade ExamesSolicitados da instância de Consulta
        /// </summary>
        /// <param name="examesSolicitados">Valor da propriedade ExamesSolicitados</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarExamesSolicitados(string examesSolicitados)
        {
            this._examesSolicitados = examesSolicitados;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade Observacao da instância de Consulta
        /// </summary>
        /// <param name="observacao">Valor da propriedade Observacao</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarObservacao(string observacao)
        {
            this._observacao = observacao;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade DataConsulta da instância de Consulta
        /// </summary>
        /// <param name="dataConsulta">Valor da propriedade DataConsulta</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarDataConsulta(DateTime dataConsulta)
        {
            this._dataConsulta = dataConsulta;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade Agendado da instância de Consulta
        /// </summary>
        /// <param name="agendado">Valor da propriedade Agendado</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarAgendado(bool agendado)
        {
            this._agendado = agendado;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade Itens da instância de Consulta
        /// </summary>
        /// <param name="itens">Valor da propriedade Itens</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory AdicionarItens(params IItem[] itens)
        {
            // A null array keeps whatever was stored before, so after construction the field holds
            // at least an empty array. Calling with no arguments passes an empty array, which does
            // replace earlier items.
            if (itens.IsNull())
                return this;

            // The caller's array is stored as is and replaces earlier items; calling twice keeps
            // only the last set.
            this._itens = itens;
            return this;
        }
        /// <summary>
        /// Método para definir a propriedade Faturado da instância de Consulta
        /// </summary>
        /// <param name="faturado">Valor da propriedade Faturado</param>
        /// <returns>Retorna a própria instância para encadeamento de métodos.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaFactory SetarFaturado(long faturado)
        {
            this._faturado = faturado;
            return this;
        }
        /// <summary>
        /// Método para criar uma instância de Consulta
        /// </summary>
        /// <returns>Retorna a instância criada.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Consulta Criar()
        {
            // Argument order must match the Consulta constructor exactly; most values are strings,
            // so swapping two of them still compiles and silently stores text in the wrong field.
            return new Consulta(this._veterinarioReferencia, this._anamnese, this._suspeitaClinica, this._sinaisClinicos, this._diagnostico, this._tratamento, this._examesSolicitados, this._observacao, this._dataConsulta, this._agendado, this._itens, this._faturado);
        }
        #endregion

        #region Construtores
        /// <summary>
        /// Starts items as an empty array so Criar hands Consulta an empty array, not null, when
        /// AdicionarItens was never called or only received null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsultaFactory() : base()
        {
            this._itens = new IItem[] { };
        }
        #endregion
    }
}
