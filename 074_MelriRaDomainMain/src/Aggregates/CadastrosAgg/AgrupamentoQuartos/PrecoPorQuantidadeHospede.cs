using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos
{
    /// <summary>
    /// Entidade de dominio PrecoPorQuantidadeHospede.
    /// </summary> 
    public  class PrecoPorQuantidadeHospede : Entity
    {
        #region Variáveis locais

        /// <summary>
        /// Quantidade de Hospedes.
        /// </summary>
        private int _quantidadeHospede;

        /// <summary>
        /// Preco por Hospede.
        /// </summary>
        private decimal _preco;
        #endregion

        #region Propriedades

        /// <summary>
        /// Quantidade de Hospedes.
        /// </summary>
        public virtual int QuantidadeHospede
        {
            // Virtual members are required so NHibernate can build lazy-loading proxies over this
            // entity.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _quantidadeHospede; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _quantidadeHospede = value; }
        }

        /// <summary>
        /// Preco por Hospede.
        /// </summary>
        public virtual decimal Preco
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _preco; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _preco = value; }
        }
        #endregion                     
        
        #region Construtores
        /// <summary>
        /// Construtor customizado.
        /// </summary>
        /// <param name="quantidadeHospede">quantidadeHospede</param>		
        /// <param name="preco">preco</param>		
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrecoPorQuantidadeHospede(int quantidadeHospede, decimal preco, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(ativo, versao, id)
        {
            // The values are assigned through the virtual properties rather than the fields, so a
            // proxy that overrides them still sees the assignment. No range check is made: zero or
            // negative guest counts and prices are accepted as given.
            QuantidadeHospede = quantidadeHospede;
            Preco = preco;
        }

        /// <summary>
        /// Utilizado apenas pelo NHibernate.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PrecoPorQuantidadeHospede()
        {
            
        }
        #endregion
    }
}
