/*
 * Defines the printer record kept in the Impressoras collection. The constructor checks the
 * description and the paper advance, copies every setting into properties with protected setters,
 * and then feeds the words of the description to AdicionarInformacaoPesquisa. After construction,
 * state changes only through this class, its subclasses or the parameterless MongoDB constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Impressoras;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras
{
    [CollectionName("Impressoras")]
    public class Impressora : MelriRa.Domain.Core.Entity
    {
        public Impressora(
            string descricao,
            string caminho,
            int avancoPapel,
            bool imprimirEmFormadoDeEtiquetaDeConsumo,
            string mensagemRodapeEtiquetaConsumo,
            bool imprimirSenhaEtiquetaConsumo,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId(),
            IEnumerable<DiaFuncionamento> diasFuncionamento = null) :

            base(ativo, versao, id)
        {
            // Descricao is checked against a minimum length of 1 and a maximum of Int32.MaxValue
            // before any property is assigned. The error message is built with String.Format from
            // the exception_Invalido resource.
            AssertionConcern.AssertArgumentLength(
               descricao, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "Descricao", "Ambiente de produção"));

            // AvancoPapel is checked against the range 0 to Int32.MaxValue, so a negative paper
            // advance is the case this guards.
            AssertionConcern.AssertArgumentRange(
               avancoPapel, 0, Int32.MaxValue, String.Format(Messages.exception_Invalido, "AvancoPapel", "Ambiente de produção"));
            
            Descricao = descricao;
            Caminho = caminho;
            AvancoPapel = avancoPapel;
            ImprimirEmFormadoDeEtiquetaDeConsumo = imprimirEmFormadoDeEtiquetaDeConsumo;
            MensagemRodapeEtiquetaConsumo = mensagemRodapeEtiquetaConsumo;
            ImprimirSenhaEtiquetaConsumo = imprimirSenhaEtiquetaConsumo;
            // The parameter defaults to null, so callers that omit it pass null into
            // ToListEmptyWhenNull.
            DiasFuncionamento = diasFuncionamento.ToListEmptyWhenNull();


            // This must run after Descricao is assigned because it reads that property. Split()
            // with no arguments breaks on whitespace, so "Impressora Cozinha" yields the terms
            // "Impressora" and "Cozinha".
            this.AdicionarInformacaoPesquisa(Descricao.Split());
        }


        public virtual string Descricao { get; protected set; }

        public virtual string Caminho{ get; protected set; }

        public virtual int AvancoPapel { get; protected set; }

        public virtual bool ImprimirEmFormadoDeEtiquetaDeConsumo { get; protected set; }

        public virtual string MensagemRodapeEtiquetaConsumo { get; protected set; }

        public virtual bool ImprimirSenhaEtiquetaConsumo { get; protected set; }

        public virtual IEnumerable<DiaFuncionamento> DiasFuncionamento { get; protected set; }




        #region Construtores para uso do mongo
        /// <summary>
        /// Constructor utilizado pelo MongoDB 
        /// </summary>
        public Impressora() : base() {   }
        #endregion
    }
}
