/*
 * Holds one history entry of a romaneio: a SituacaoMovimentacao, a date, a user name and an
 * observation. The setters are protected, so outside code changes these values only through the
 * Com methods. An entry is made either through the public constructor, which checks the
 * observation first, or through Criar followed by chained Com calls that set fields on the same
 * instance without any check. Build copies the current four values into a new instance through the
 * public constructor, so the observation check runs at that point and the chained instance is left
 * unchanged.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.RomaneiosConhecimentoTransporteEletronico
{
    using System;

    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Domain.Main.Resources;

    public class HistoricoRomaneioConhecimentoTransporteEletronico
    {
        private SituacaoMovimentacao _situacao;
        public virtual SituacaoMovimentacao Situacao
    {
        get
        {
            return this._situacao;
        }
        protected set
        {
            this._situacao = value;
        }
    }
        private DateTime _data;
        public virtual DateTime Data
    {
        get
        {
            return this._data;
        }
        protected set
        {
            this._data = value;
        }
    }
        private string _nomeUsuario;
        public virtual string NomeUsuario
    {
        get
        {
            return this._nomeUsuario;
        }
        protected set
        {
            this._nomeUsuario = value;
        }
    }
        private string _observacao;
        public virtual string Observacao
    {
        get
        {
            return this._observacao;
        }
        protected set
        {
            this._observacao = value;
        }
    }
        /// <summary>
        /// Private and parameterless, so it is reached only through Criar; it leaves Situacao at
        /// its default, Data at DateTime.MinValue and both strings null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private HistoricoRomaneioConhecimentoTransporteEletronico()
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public HistoricoRomaneioConhecimentoTransporteEletronico(SituacaoMovimentacao situacao, DateTime data, string nomeUsuario, string observacao)
        {
            // Runs before any property is assigned, so if the length check against 5 and
            // int.MaxValue throws, no field of the new instance is set; the message names the
            // Observacao property and the runtime type name.
            AssertionConcern.AssertArgumentLength(observacao, 5, int.MaxValue, string.Format(Messages.exception_Invalido, "Observacao", this.GetType().Name));
            this.Situacao = situacao;
            this.Data = data;
            this.NomeUsuario = nomeUsuario;
            this.Observacao = observacao;
        }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual HistoricoRomaneioConhecimentoTransporteEletronico Build()
    {
        // Example: Criar().ComObservacao("ok").Build() hands the two-character observation to the
        // constructor, where it meets the lower bound of 5.
        return new HistoricoRomaneioConhecimentoTransporteEletronico(this.Situacao, this.Data, this.NomeUsuario, this.Observacao);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static HistoricoRomaneioConhecimentoTransporteEletronico Criar()
    {
        return new HistoricoRomaneioConhecimentoTransporteEletronico();
    }
    /// <summary>
    /// Each Com method mutates this instance and returns it so calls can be chained; none of them
    /// repeats the observation check.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual HistoricoRomaneioConhecimentoTransporteEletronico ComSituacao(SituacaoMovimentacao situacao)
    {
        this.Situacao = situacao;
        return this;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual HistoricoRomaneioConhecimentoTransporteEletronico ComData(DateTime data)
    {
        this.Data = data;
        return this;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual HistoricoRomaneioConhecimentoTransporteEletronico ComNomeUsuario(string nomeusuario)
    {
        this.NomeUsuario = nomeusuario;
        return this;
    }
    /// <summary>
    /// Unlike the constructor, this accepts any string, including null or one shorter than 5
    /// characters; the length check runs when Build is called.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual HistoricoRomaneioConhecimentoTransporteEletronico ComObservacao(string observacao)
    {
        this.Observacao = observacao;
        return this;
    }
}
}
