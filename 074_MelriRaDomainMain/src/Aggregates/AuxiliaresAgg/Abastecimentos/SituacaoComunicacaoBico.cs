/*
 * Records one communication status reading for a nozzle, identified by its number in the software
 * and tied to a company reference, with a timestamp, a concentrator status and a total-failure
 * flag, stored in the collection named by the attribute. Instances start empty from Criar and are
 * filled through the Com methods. Each Com method writes one property on the receiver and then
 * returns a fresh copy built from all current values and the same Id. So
 * Criar().ComSituacao(s).ComDataHora(d) leaves the first object holding only s and returns a third
 * object holding both s and d.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    [CollectionName("SituacoesComunicacaoBico")]
    public class SituacaoComunicacaoBico : EntityBase, Infrastructure.Data.Core.Interfaces.IEntityEmpresa
    {
        #region [ Construtores ]

        private SituacaoComunicacaoBico()
            : base()
        {

        }

        public SituacaoComunicacaoBico(
            ObjectId empresaReferencia,
            SituacaoComunicacaoConcentrador situacao,
            DateTime dataHora,
            int bicoNoSoftware,
            bool falhaTotal,
            ObjectId id = default(ObjectId))
            : base(id)
        {
            EmpresaReferencia = empresaReferencia;
            Situacao = situacao;
            DataHora = dataHora;
            BicoNoSoftware = bicoNoSoftware;
            FalhaTotal = falhaTotal;
        }

        #endregion

        #region [ Propriedades ]

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual SituacaoComunicacaoConcentrador Situacao { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        public virtual int BicoNoSoftware { get; protected set; }

        public virtual bool FalhaTotal { get; protected set; }

        #endregion

        #region [ Creates ]

        /// <summary>
        /// Returns an instance with every property at its default value, so callers must set each
        /// field they need through the Com methods.
        /// </summary>
        public static SituacaoComunicacaoBico Criar()
        {
            return new SituacaoComunicacaoBico();
        }

        /// <summary>
        /// Changes the receiver before building, so other references to this object also see the
        /// new company reference, not just the returned copy.
        /// </summary>
        public virtual SituacaoComunicacaoBico ComEmpresaReferencia(ObjectId empresareferencia)
        {
            this.EmpresaReferencia = empresareferencia;
            return Build();
        }

        public virtual SituacaoComunicacaoBico ComSituacao(SituacaoComunicacaoConcentrador situacao)
        {
            this.Situacao = situacao;
            return Build();
        }

        public virtual SituacaoComunicacaoBico ComDataHora(DateTime datahora)
        {
            this.DataHora = datahora;
            return Build();
        }

        public virtual SituacaoComunicacaoBico ComBicoNoSoftware(int biconosoftware)
        {
            this.BicoNoSoftware = biconosoftware;
            return Build();
        }

        public virtual SituacaoComunicacaoBico ComFalhaTotal(bool falhaTotal)
        {
            this.FalhaTotal = falhaTotal;
            return Build();
        }

        /// <summary>
        /// Passes the current Id along, so every copy made in a chain keeps the same entity
        /// identity.
        /// </summary>
        protected virtual SituacaoComunicacaoBico Build()
        {
            return new SituacaoComunicacaoBico(this.EmpresaReferencia, this.Situacao, this.DataHora, this.BicoNoSoftware, this.FalhaTotal, this.Id);
        }

        #endregion
    }
}
