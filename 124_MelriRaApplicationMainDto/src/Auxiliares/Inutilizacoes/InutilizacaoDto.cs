/*
 * Holds an invalidation of the numbers from NumeroInicial to NumeroFinal for a given Cnpj, Ano,
 * Modelo and Serie. It also carries a Justificativa, the status fields CodigoStatus, Motivo,
 * Protocolo and DataHora, an Efetivado flag and its Historicos. Defaults are fixed at
 * construction, so two instances built in different years get different Ano values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes
{
    [KnownType(typeof(InutilizacaoDtoNull))]
    public class InutilizacaoDto : EntityDto
    {
        private string cnpj = string.Empty;
        /// <summary>
        /// A new instance starts with the situation "Aguardando", while InutilizacaoDtoNull reports
        /// an empty string.
        /// </summary>
        private string situacao = "Aguardando";

        public virtual string Cnpj { get => cnpj; set => cnpj = value; }
        public virtual string Situacao { get => situacao; set => situacao = value; }
        /// <summary>
        /// Ano is read from the local clock at construction. An object built in one year keeps that
        /// year if it is used after New Year.
        /// </summary>
        public virtual int Ano { get; set; } = DateTime.Now.Year;
        /// <summary>
        /// Modelo defaults to 55 until a caller assigns another value.
        /// </summary>
        public virtual int Modelo { get; set; } = 55;
        private string serie = string.Empty;
        public virtual string Serie { get => serie; set => serie = value; }
        public virtual long NumeroInicial { get; set; }
        public virtual long NumeroFinal { get; set; }
        private string justificativa = string.Empty;
        public virtual string Justificativa { get => justificativa; set => justificativa = value; }
        public virtual int CodigoStatus { get; set; }
        private string motivo = string.Empty;
        public virtual string Motivo { get => motivo; set => motivo = value; }
        private string protocolo = string.Empty;
        public virtual string Protocolo { get => protocolo; set => protocolo = value; }
        /// <summary>
        /// DataHora defaults to DateTime.MinValue, and Efetivado to false, until they are set.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual bool Efetivado { get; set; } = false;
        /// <summary>
        /// This is an empty List of HistoricoInutilizacaoDtoNull, exposed as
        /// IEnumerable&lt;HistoricoInutilizacaoDto&gt; through covariance.
        /// </summary>
        private IEnumerable<HistoricoInutilizacaoDto> historicos = new List<HistoricoInutilizacaoDtoNull>();
        public virtual IEnumerable<HistoricoInutilizacaoDto> Historicos { get => historicos; set => historicos = value; }
    }
}
