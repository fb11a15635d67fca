/*
 * Holds the data of a CartaCorrecao record, tied to a movement reference and a fiscal document
 * access key, with its status, protocol and history. String members start empty and the history
 * starts as an empty sequence, so reads on a fresh instance see no null unless a caller assigns
 * one.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// KnownType lets DataContract serialization accept a CartaCorrecaoDtoNull in place of this
    /// type.
    /// </summary>
    [KnownType(typeof(CartaCorrecaoDtoNull))]
    public class CartaCorrecaoDto : EntityDto
    {
        /// <summary>
        /// The default is read from the local clock when the instance is constructed, not when it
        /// is serialized.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.Now;

        private string descricao = string.Empty;

        public virtual string Descricao 
        {
            get { return this.descricao; }
            set { this.descricao = value; }
        }

        public virtual int Sequencia { get; set; }

        private string situacao = string.Empty;

        public virtual string Situacao 
        {
            get { return this.situacao; }
            set { this.situacao = value; }
        }

        private string movimentacaoReferencia = string.Empty;

        public virtual string MovimentacaoReferencia 
        {
            get { return this.movimentacaoReferencia; }
            set { this.movimentacaoReferencia = value; }
        }

        private string motivo = string.Empty;

        public virtual string Motivo 
        {
            get { return this.motivo; }
            set { this.motivo = value; }
        }

        public virtual int CodigoStatus { get; set; }

        private string protocolo = string.Empty;

        public virtual string Protocolo 
        {
            get { return this.protocolo; }
            set { this.protocolo = value; }
        }

        public virtual bool Efetivado { get; set; }
        
        /// <summary>
        /// The default is an empty list of the null variant, assignable here through IEnumerable
        /// covariance. To fill the history, assign a new sequence rather than casting this one and
        /// adding to it.
        /// </summary>
        private IEnumerable<HistoricoCartaCorrecaoDto> historicos = new List<HistoricoCartaCorrecaoDtoNull>();

        public virtual IEnumerable<HistoricoCartaCorrecaoDto> Historicos 
        {
            get { return this.historicos; }
            set { this.historicos = value; }
        }

        private string chaveAcessoDocumentoFiscal = string.Empty;

        public virtual string ChaveAcessoDocumentoFiscal 
        {
            get { return this.chaveAcessoDocumentoFiscal; }
            set { this.chaveAcessoDocumentoFiscal = value; }
        }
    }
}
