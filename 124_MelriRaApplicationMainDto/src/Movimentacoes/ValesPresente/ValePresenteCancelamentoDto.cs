/*
 * Represents a cancellation as a timestamp, a user name and a reason. The strings start empty and
 * the timestamp starts at DateTime.MinValue. The Null subclass pins every getter to those
 * defaults, and KnownType lets DataContractSerializer accept that subclass wherever the base type
 * is declared.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente
{
    [KnownType(typeof(ValePresenteCancelamentoDtoNull))]
    public class ValePresenteCancelamentoDto
    {
        string _nomeUsuario = string.Empty;
        string _motivo = string.Empty;

        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;

        public virtual string NomeUsuario
        {
            get { return _nomeUsuario; }
            set { _nomeUsuario = value; }
        }

        public virtual string Motivo
        {
            get { return _motivo; }
            set { _motivo = value; }
        }
    }

    public class ValePresenteCancelamentoDtoNull : ValePresenteCancelamentoDto
    {
        /// <summary>
        /// Only the getter is overridden, so an assignment still reaches the inherited setter, but
        /// reads keep returning DateTime.MinValue.
        /// </summary>
        public override DateTime DataHora
        {
            get
            {
                return DateTime.MinValue;
            }
        }

        public override string NomeUsuario
        {
            get
            {
                return string.Empty;
            }
        }

        public override string Motivo
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
