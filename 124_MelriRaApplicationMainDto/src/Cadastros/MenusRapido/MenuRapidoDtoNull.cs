/*
 * Null-object form of MenuRapidoDto: each overridden getter returns a fixed value, such as false
 * flags, empty strings and array, Null variants, and minimum Versao and DataInclusao.
 * Predefinicoes is not virtual, so it keeps the base behaviour.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.MenusRapido
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Grupos;

    public class MenuRapidoDtoNull : MenuRapidoDto
    {
        /// <summary>
        /// Only the getters are overridden, so a set still runs the base setter, but reads return
        /// these fixed values, and Ifood builds a new instance on each read.
        /// </summary>
        public override IfoodMenuRapidoDto Ifood => new IfoodMenuRapidoDtoNull();
        public override bool MostrarPedirMenu => false;
        public override bool MostrarDeliveryOnline => false;
        public override string Descricao => string.Empty;
        public override ImpressoraDto Impressora => new ImpressoraDtoNull();
        public override byte[] Imagem => new byte[0];
        public override IEnumerable<ItemMenuRapidoDto> ItensMenuRapido => Enumerable.Empty<ItemMenuRapidoDtoNull>();
        public override string Caracteristica => string.Empty;

        public override bool Ativo => false;

        public override TimeSpan Versao => TimeSpan.MinValue;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

    }
}
