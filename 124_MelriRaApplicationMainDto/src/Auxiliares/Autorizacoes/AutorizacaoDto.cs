/*
 * Records an authorization: the user's name, their discount limit, the right involved and the
 * date. AutorizacaoDtoNull is a fixed empty variant, and the KnownType attribute lets a
 * data-contract serializer accept it where AutorizacaoDto is declared.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using NullGuard;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes
{
    [KnownType(typeof(AutorizacaoDtoNull))]
    public class AutorizacaoDto
    {
        public virtual string NomeUsuario { get; set; } = string.Empty;
        public virtual decimal LimiteDesconto { get; set; }
        public virtual DireitoDto Direito { get; set; } = new DireitoDtoNull();
        public virtual DateTime Data { get; set; } = DateTime.MinValue;
    }

    public class AutorizacaoDtoNull : AutorizacaoDto
    {
        #region Overrides of AutorizacaoDto

        public override string NomeUsuario => string.Empty;
        /// <summary>
        /// Each read builds a new DireitoDtoNull, so two reads never return the same reference.
        /// LimiteDesconto is not overridden, so it keeps the base behavior and reads 0 unless it is
        /// set.
        /// </summary>
        public override DireitoDto Direito => new DireitoDtoNull();
        public override DateTime Data => DateTime.MinValue;
        #endregion
    }
}
