/*
 * Records one status entry of an auxiliary service-order document, with its status type, note,
 * timestamp and user, plus a null-object subtype. The defaults avoid nulls: the type is a
 * null-object instance, the strings are empty and DataHora is DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof (StatusDocumentoAuxiliarOrdemServicoDtoNull))]
    public class StatusDocumentoAuxiliarOrdemServicoDto
    {
        public virtual TipoStatusDocumentoAuxiliarOrdemServicoDto TipoStatusDocumentoAuxiliarOrdemServico
        {
            get;
            set;
        } = new TipoStatusDocumentoAuxiliarOrdemServicoDtoNull();

        public virtual string Observacao
        {
            get;
            set;
        } = string.Empty;

        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual string Usuario
        {
            get;
            set;
        } = string.Empty;
    }

    public class StatusDocumentoAuxiliarOrdemServicoDtoNull : StatusDocumentoAuxiliarOrdemServicoDto
    {
        /// <summary>
        /// Builds a new null-object type on every read, so two reads never return the same
        /// reference.
        /// </summary>
        public override TipoStatusDocumentoAuxiliarOrdemServicoDto TipoStatusDocumentoAuxiliarOrdemServico =>
            new TipoStatusDocumentoAuxiliarOrdemServicoDtoNull();

        public override string Observacao => string.Empty;

        public override DateTime DataHora => DateTime.MinValue;

        public override string Usuario => string.Empty;
    }
}
