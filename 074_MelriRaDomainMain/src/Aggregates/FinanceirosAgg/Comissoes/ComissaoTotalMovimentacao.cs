/*
 * Adds two fields to Comissao: an indexed ObjectId in MovimentacaoReferencia and a numeric
 * NumeroDocumento. It also has a parameterless constructor that passes through to the base.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes
{
    public class ComissaoTotalMovimentacao : Comissao
    {
        #region Propriedades

        [Index("MovimentacaoReferencia")]
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        /// <summary>
        /// Numeric, unlike the string Documento used by ComissaoParcelaRecebida.
        /// </summary>
        public virtual long NumeroDocumento { get; protected set; }

        #endregion

        #region Construtores

        public ComissaoTotalMovimentacao()
            : base()
        {
        }

        #endregion
    }
}
