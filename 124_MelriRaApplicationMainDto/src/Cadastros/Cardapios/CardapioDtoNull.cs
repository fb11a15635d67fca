/*
 * Null-object variant of a menu DTO: every overridden property returns a fixed empty, false or
 * minimum value instead of stored data. A caller can therefore read its fields, iterate them and
 * get nested objects without checking for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class CardapioDtoNull : CardapioDto
    {
        /// <summary>
        /// Each read builds a fresh IfoodDtoNull, so two reads never return the same instance.
        /// </summary>
        public override IfoodDto Ifood { get => new IfoodDtoNull(); }

        public override bool MostrarOnline { get => false; }
        public override bool MostrarPedirMenu { get => false; }
        public override bool MostrarDeliveryOnline { get => false; }
        public override string Descricao { get => String.Empty; }
        public override ImpressoraDto Impressora { get => new ImpressoraDtoNull(); }
        public override byte[] Imagem { get => new byte[0]; }
        /// <summary>
        /// The empty sequence is typed as ItemCardapioDtoNull but satisfies the declared
        /// IEnumerable&lt;ItemCardapioDto&gt; through covariance.
        /// </summary>
        public override IEnumerable<ItemCardapioDto> ItensCardapio { get => Enumerable.Empty<ItemCardapioDtoNull>(); }
        public override bool Ativo { get => false; }
        /// <summary>
        /// TimeSpan.MinValue and DateTime.MinValue act as the empty markers for the version and the
        /// inclusion date.
        /// </summary>
        public override TimeSpan Versao { get => TimeSpan.MinValue; }
        public override string Id { get => String.Empty; }
        public override string Caracteristica { get => String.Empty; }
        public override DateTime DataInclusao { get => DateTime.MinValue; }
    }
}
