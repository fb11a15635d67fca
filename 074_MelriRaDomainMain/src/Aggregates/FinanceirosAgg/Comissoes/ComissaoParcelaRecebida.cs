/*
 * Holds a commission linked to one received parcel through a document label and the ObjectId in
 * ReceberReferencia. Efetivar splits a pending commission when a parcel is only partly settled. In
 * all other cases it hands over to the base Comissao.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;


namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Comissoes
{
    public partial class ComissaoParcelaRecebida: Comissao
    {
        #region Propriedades e Métodos

        public virtual string Documento { get; protected set; }
        
        [Index("ReceberReferencia")]
        public virtual ObjectId ReceberReferencia { get; protected set; }

        /// <summary>
        /// Builds a new settled commission for another parcel. It is labelled "Documento - Ordem"
        /// and references that parcel's Id and its company's person history. It copies this
        /// commission's collaborator, base, percentage, person and deduction.
        /// </summary>
        public virtual Comissao ObterComissaoParcelaEfetivada(Parcela novaParcelaEfetivada)
        {
            return new ComissaoParcelaRecebida($"{novaParcelaEfetivada.Documento} - {novaParcelaEfetivada.Ordem}", novaParcelaEfetivada.Empresa.ObterPessoaHistorico(), novaParcelaEfetivada.Id, Colaborador, BaseCalculo, PercentualComissao, SituacaoComissao.Efetuado, Pessoa, AbatimentoComissao);
        }

        public override ProcessamentoComissoes Efetivar(Parcela parcela, Parcela parcelaParcial = null)
        {
            // The split happens only when a partial parcel is given and this commission is still
            // NaoEfetuado. An already settled commission, or a call without a partial parcel, goes
            // to base.Efetivar.
            if (parcelaParcial.IsNotNull() && Situacao == SituacaoComissao.NaoEfetuado)
            {
                var listaComissoes = new List<Comissao>();
                // Keeps this commission's Id, Versao and Ativo, now marked Efetuado, with the
                // parcel's ValorQuitacao as the calculation base.
                listaComissoes.Add(new ComissaoParcelaRecebida(Documento, parcela.Empresa.ObterPessoaHistorico(), ReceberReferencia, Colaborador, parcela.ValorQuitacao, PercentualComissao, SituacaoComissao.Efetuado, Pessoa, AbatimentoComissao, Ativo, Versao, Id));
                // Adds a pending commission for the partial parcel, based on its Valor at the same
                // percentage.
                listaComissoes.Add(new ComissaoParcelaRecebida($"{parcelaParcial.Documento}-{parcelaParcial.Ordem}", parcelaParcial.Empresa.ObterPessoaHistorico(), parcelaParcial.Id, Colaborador, parcelaParcial.Valor, PercentualComissao, SituacaoComissao.NaoEfetuado, Pessoa, AbatimentoComissao));

                return new ProcessamentoComissoes(listaComissoes, ObjectId.Empty);
            }
            else
            {
                return base.Efetivar(parcela, parcelaParcial);
            }
        }

        #endregion

        #region Construtores

        public ComissaoParcelaRecebida() :base() 
        {
        }

        #endregion
    }
}
