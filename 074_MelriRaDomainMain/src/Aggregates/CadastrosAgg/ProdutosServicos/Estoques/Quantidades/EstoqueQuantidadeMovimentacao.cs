/*
 * Abstract base for stock quantity records that come from issued documents, adding the emission
 * date, the operation nature and a conversion flag. Two non-unique compound indexes pair the
 * person and the stock references with the emission date. It derives the consigned quantity and
 * the net unit price from Quantidade and TotalLiquido, and it reports the emission date as the
 * movement date.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MongoDB.Bson;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades
{
    [CompoundIndex("PessoaReferencia_1_DataEmissao_1", new[] { nameof(PessoaReferencia), nameof(DataEmissao) }, Unique = false)]
    [CompoundIndex("EstoqueReferencia_1_DataEmissao_1", new[] { nameof(EstoqueReferencia), nameof(DataEmissao) }, Unique = false)]
    public abstract class EstoqueQuantidadeMovimentacao : EstoqueQuantidadeTipo
    {
        public EstoqueQuantidadeMovimentacao() { }

        /// <summary>
        /// data de emissão do documento
        /// </summary>
        [Index]
        public virtual DateTime DataEmissao { get; protected set; }

        public virtual INaturezaOperacao NaturezaOperacao { get; protected set; }

        /// <summary>
        /// quantidade quando a natureza de operação é de estoque consignado
        /// </summary>
        public virtual decimal QuantidadeConsignada
        {
            get
            {
                // NaturezaOperacao is dereferenced here, so it must be set; a consigned-stock
                // nature returns Quantidade (for example 12), and any other nature returns 0.
                if (NaturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.EstoqueConsignado) return 0;
                return Quantidade;
            }
        }

        /// <summary>
        /// totalLiquido / quantidade
        /// </summary>
        public virtual decimal PrecoUnitarioLiquido => (TotalLiquido / Quantidade).ArredondarParaDuasCasasDecimais();


        [Index]
        public virtual bool Conversao { get; protected set; }

        // Derived movement records are therefore dated by DataEmissao rather than by the inclusion
        // date.
        public override DateTime DataMovimento => DataEmissao;
    }
}
