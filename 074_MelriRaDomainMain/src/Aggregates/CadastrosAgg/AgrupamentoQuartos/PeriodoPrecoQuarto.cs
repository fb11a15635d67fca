using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos
{
    /// <summary>
    /// Entidade de dominio PeriodoPrecoQuarto.
    /// </summary> 
    public  class PeriodoPrecoQuarto : Entity, IEntityEmpresa
    {
        #region Variáveis locais

        /// <summary>
        /// Empresa a qual corresponde este preço.
        /// </summary>
        private ObjectId _empresaReferencia;

        /// <summary>
        /// Agrupamento de quarto ao qual este preço faz referencia.
        /// </summary>
        private string _agrupamentoReferencia;

        /// <summary>
        /// Data inicial de vigencia deste periodo.
        /// </summary>
        private DateTime _dataVigenciaInicial;

        /// <summary>
        /// Data final de vigencia deste periodo.
        /// </summary>
        private DateTime _dataVigenciaFinal;

        /// <summary>
        /// Descrição 
        /// </summary>
        private string _descricao;

        private int _estadiaMinima;

        private IEnumerable<PrecoPorQuantidadeHospede> _precoPorQuantidadeHospede;
        #endregion

        #region Propriedades

        /// <summary>
        /// Empresa a qual corresponde este preço.
        /// </summary>
        public virtual ObjectId EmpresaReferencia
        {
            // The company reference is checked only in the custom constructor. Setting it
            // directly, or loading through the parameterless constructor, bypasses the non-empty
            // check.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _empresaReferencia; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _empresaReferencia = value; }
        }

        /// <summary>
        /// Agrupamento de quarto ao qual este preço faz referencia.
        /// </summary>
        public virtual string AgrupamentoReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _agrupamentoReferencia; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _agrupamentoReferencia = value; }
        }

        /// <summary>
        /// Data inicial de vigencia deste periodo.
        /// </summary>
        public virtual DateTime DataVigenciaInicial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataVigenciaInicial; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dataVigenciaInicial = value; }
        }

        /// <summary>
        /// Data final de vigencia deste periodo.
        /// </summary>
        public virtual DateTime DataVigenciaFinal
        {
            // No relation to DataVigenciaInicial is enforced when this is set.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _dataVigenciaFinal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _dataVigenciaFinal = value; }
        }

        /// <summary>
        /// Descrição 
        /// </summary>
        public virtual string Descricao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _descricao; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _descricao = value; }
        }

        /// <summary>
        /// The minimum stay stored for this period. It is not validated, so zero or a negative
        /// value can be held.
        /// </summary>
        public virtual int EstadiaMinima
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _estadiaMinima; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _estadiaMinima = value; }
        }

        /// <summary>
        /// The guest-price entries for this period, one PrecoPorQuantidadeHospede per guest count.
        /// This may be null when the entity is built without a list or loaded through the
        /// parameterless constructor.
        /// </summary>
        public virtual IEnumerable<PrecoPorQuantidadeHospede> PrecoPorQuantidadeHospede
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _precoPorQuantidadeHospede; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _precoPorQuantidadeHospede = value; }
        }
        #endregion                     

        #region Construtores
        /// <summary>
        /// Construtor customizado.
        /// </summary>
        /// <param name="empresaReferencia">Empresa a qual corresponde este preço.</param>		
        /// <param name="agrupamentoReferencia">Agrupamento de quarto ao qual este preço faz referencia.</param>		
        /// <param name="dataVigenciaInicial">Data inicial de vigencia deste periodo.</param>		
        /// <param name="dataVigenciaFinal">Data final de vigencia deste periodo.</param>		
        /// <param name="descricao">Descrição </param>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PeriodoPrecoQuarto(ObjectId empresaReferencia, string agrupamentoReferencia, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal, string descricao, IEnumerable<PrecoPorQuantidadeHospede> precoPorQuantidadeHospede, int estadiaMinima, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId))                 : base(ativo, versao, id)            
        {            
            // The company reference is the only argument validated. A default or empty ObjectId
            // fails through AssertionConcern before any property is assigned, so the entity is
            // never partly built. The other arguments, including a null list, null strings and
            // reversed dates, are accepted unchanged.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_NaoPodeSerNulo, "EmpresaReferencia", GetType().Name));
            EmpresaReferencia = empresaReferencia;
            AgrupamentoReferencia = agrupamentoReferencia;
            DataVigenciaInicial = dataVigenciaInicial;
            DataVigenciaFinal = dataVigenciaFinal;
            Descricao = descricao;
            // The caller's sequence is kept by reference. Changes the caller makes to the
            // underlying collection after construction show through this property.
            PrecoPorQuantidadeHospede = precoPorQuantidadeHospede;
            EstadiaMinima = estadiaMinima;
        }

        /// <summary>
        /// Utilizado apenas pelo NHibernate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PeriodoPrecoQuarto()
        {
            
        }
        #endregion
    }
}
