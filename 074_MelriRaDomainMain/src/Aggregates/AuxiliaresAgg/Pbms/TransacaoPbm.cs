/*
 * Models a PBM transaction tied to a company through EmpresaReferencia and tagged with the
 * TransacoesPbm collection name. Instances come from the full constructor or from Criar followed
 * by a chain of Com… calls. Each Com… call sets one value on the current object, then returns a
 * fresh copy built from all current values, so the chain continues on the copy. Totals are
 * computed on read from the authorized products, and two one-way flags mark cancellation and
 * parcel generation.
 */
using System;
using MongoDB.Bson;
using System.Linq;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms
{
    [CollectionNameAttribute("TransacoesPbm")]
    public class TransacaoPbm : EntityVersao, IEntityEmpresa
    {
        #region Construtor(es)

        /// <summary>
        /// Reached only through Criar; it leaves every property at its default, so
        /// ProdutosAutorizados stays null until a value is supplied.
        /// </summary>
        private TransacaoPbm() {}

        public TransacaoPbm(string numeroAutorizacao,
            string nsu,
            string cnpjConvenio,
            IEnumerable<ProdutoAutorizado> produtosAutorizados,
            DocumentoFiscalPbm documentoFiscal,
            TipoPbm tipoPbm,
            ObjectId empresaReferencia,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId)) : base(versao, id)
        {
            NumeroAutorizacao = numeroAutorizacao;
            Nsu = nsu;
            CnpjConvenio = cnpjConvenio;
            ProdutosAutorizados = produtosAutorizados;
            DocumentoFiscal = documentoFiscal;
            TipoPbm = tipoPbm;
            EmpresaReferencia = empresaReferencia;
            // Every constructed instance starts uncancelled, including copies made by GerarCopia.
            Cancelado = false;
        }

        #endregion


        #region Propriedade(s)

        public virtual string NumeroAutorizacao { get; protected set; }
        public virtual string Nsu { get; protected set; }
        public virtual string CnpjConvenio { get; protected set; }
        public virtual IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; protected set; }
        public virtual DocumentoFiscalPbm DocumentoFiscal { get; protected set; }
        public virtual TipoPbm TipoPbm { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual bool Cancelado { get; protected set; }

        /// <summary>
        /// Summed afresh on each read; products totalling 10.50 and 4.25 give 14.75, and an empty
        /// sequence gives 0. Enumerable.Sum throws on a null source, so an instance from Criar
        /// needs ComProdutosAutorizados before this is read.
        /// </summary>
        public virtual decimal ValorTotal
        {
            get
            {
                return ProdutosAutorizados.Sum(x => x.Total);
            }
        }

        /// <summary>
        /// Same rules as ValorTotal, using each product's TotalRepasse instead of Total.
        /// </summary>
        public virtual decimal ValorTotalRepasse
        {
            get
            {
                return ProdutosAutorizados.Sum(x => x.TotalRepasse);
            }
        }

        #endregion

        #region Método(s)

        /// <summary>
        /// Unlike the Com… methods, this returns the same instance rather than a copy.
        /// </summary>
        public virtual TransacaoPbm SetarParcelaGerada()
        {
            ParcelaGerada = true;

            return this;
        }

        /// <summary>
        /// Not a constructor parameter, so copies made by GerarCopia start with it false.
        /// </summary>
        public virtual bool ParcelaGerada { get; protected set; }

        public static TransacaoPbm Criar()
        {
            return new TransacaoPbm();
        }

        /// <summary>
        /// The value is written to this instance too, so the object the chain came from also
        /// changes; callers continue with the returned copy.
        /// </summary>
        public virtual TransacaoPbm ComNumeroAutorizacao(string numeroAutorizacao)
        {
            NumeroAutorizacao = numeroAutorizacao;

            return GerarCopia();
        }

        public virtual TransacaoPbm ComNsu(string nsu)
        {
            Nsu = nsu;

            return GerarCopia();
        }

        public virtual TransacaoPbm ComCnpjConvenio(string cnpjConvenio)
        {
            CnpjConvenio = cnpjConvenio;

            return GerarCopia();
        }

        public virtual TransacaoPbm ComProdutosAutorizados(IEnumerable<ProdutoAutorizado> produtosAutorizados)
        {
            ProdutosAutorizados = produtosAutorizados;

            return GerarCopia();
        }

        public virtual TransacaoPbm ComDocumentoFiscal(DocumentoFiscalPbm documentoFiscalPbm)
        {
            DocumentoFiscal = documentoFiscalPbm;

            return GerarCopia();
        }

        public virtual TransacaoPbm ComTipoPbm(TipoPbm tipoPbm)
        {
            TipoPbm = tipoPbm;

            return GerarCopia();
        }

        public virtual TransacaoPbm ComEmpresaReferencia(string empresaReferencia)
        {
            // The string is converted with HelperObjectId.TryParseReferencia before it is stored.
            EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);

            return GerarCopia();
        }

        public virtual TransacaoPbm ComVersao(TimeSpan versao)
        {
            Versao = versao;

            return GerarCopia();
        }

        public virtual TransacaoPbm ComId(ObjectId id)
        {
            Id = id;

            return GerarCopia();
        }

        /// <summary>
        /// The copy receives the same ProdutosAutorizados and DocumentoFiscal references, not
        /// duplicates. Because it goes through the public constructor, Cancelado and ParcelaGerada
        /// are false on the copy whatever they are here.
        /// </summary>
        TransacaoPbm GerarCopia()
        {
            return new TransacaoPbm(
                NumeroAutorizacao
                , Nsu
                , CnpjConvenio
                , ProdutosAutorizados
                , DocumentoFiscal
                , TipoPbm
                , EmpresaReferencia
                , Versao
                , Id
                );
        }

        #endregion

        /// <summary>
        /// No method here sets the flag back to false, but any later Com… call returns a copy that
        /// is not cancelled.
        /// </summary>
        public virtual void Cancelar()
        {
            Cancelado = true;
        }
    }
}
