/*
 * Turns the cupom fiscal references of an electronic fiscal document into Registro54 records for
 * the PH accounting file. Setup is fluent: Criar gives an empty builder, and each Com method
 * stores its argument and returns a fresh copy via Build. CriarRegistros54 then reads both stored
 * values and resolves every referenced coupon through the supplied lookup function.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro54Builder
    {
        #region Propriedades e atributos
        public virtual DocumentoFiscalEletronico DocumentoFiscal
        {
            get;
            protected set;
        }

        /// <summary>
        /// Lookup that resolves a referenced movement id to its Movimentacao; CriarRegistros54
        /// calls it once per coupon reference.
        /// </summary>
        public virtual Func<ObjectId, Movimentacao> ActionObterMovimentacaoPorId
        {
            get;
            protected set;
        }
        #endregion

        #region Construtores
        private Registro54Builder() { }

        private Registro54Builder(DocumentoFiscalEletronico documentofiscal, Func<ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            DocumentoFiscal = documentofiscal;
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
        }
        #endregion

        #region Métodos privados/protegidos
        /// <summary>
        /// Copies both current property values into a new instance, so the builder returned by a
        /// Com method carries everything set so far.
        /// </summary>
        protected virtual Registro54Builder Build()
        {
            return new Registro54Builder(DocumentoFiscal, ActionObterMovimentacaoPorId);
        }
        #endregion

        #region Métodos públicos
        public virtual IEnumerable<Registro54> CriarRegistros54()
        {
            // Only CupomFiscalReferenciado entries are kept. Each one's MovimentacaoReferencia id
            // goes through the lookup, and the result is cast with as and then read directly, so
            // the lookup must return a CupomFiscal for every reference. ToList runs all lookups at
            // call time and fixes the result.
            return (from cupomfiscalreferenciado in DocumentoFiscal.ObterMovimentacoesReferenciadasParaArquivoPh().OfType<CupomFiscalReferenciado>()
                let cupomreferenciado = ActionObterMovimentacaoPorId(cupomfiscalreferenciado.MovimentacaoReferencia)
                as CupomFiscal
                select
                    Registro54.Criar()
                    .ComModeloDocumento(cupomreferenciado.Modelo.Modelo)
                    .ComNumeroSerieEcf(cupomreferenciado.NumeroFabricacao)
                    .ComNumeroSequencialEcf(cupomreferenciado.NumeroSequencialEcf)
                    .ComNumeroDocumentoFiscal(cupomreferenciado.Numero)
                    .ComDataEmissao(cupomreferenciado.DataHoraEmissao)).ToList();
        }
        #endregion

        #region Métodos estáticos        
        /// <summary>
        /// Both properties start null and must be set before CriarRegistros54, which uses them
        /// without checks.
        /// </summary>
        public static Registro54Builder Criar()
        {
            return new Registro54Builder();
        }

        public virtual Registro54Builder ComDocumentoFiscal(DocumentoFiscalEletronico documentofiscal)
        {
            DocumentoFiscal = documentofiscal;
            return Build();
        }

        public virtual Registro54Builder ComActionObterMovimentacaoPorId(Func<ObjectId, Movimentacao> actionobtermovimentacaoporid)
        {
            ActionObterMovimentacaoPorId = actionobtermovimentacaoporid;
            return Build();
        }
        #endregion
    }
}
