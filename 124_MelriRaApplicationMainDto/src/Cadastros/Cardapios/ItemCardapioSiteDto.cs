/*
 * Builds a site menu item from a code, description, characteristic, price, image, order and
 * add-ons. Each reference argument passes through Check.NotEmpty before it reaches the matching
 * property, and the price and order are copied unchanged. The add-ons also go through
 * ToListEmptyWhenNull, so the property holds a concrete List rather than any sequence.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class ItemCardapioSiteDto
    {
        [AllowNull]
        private string codigoInterno;
        [AllowNull]
        private string descricao;
        [AllowNull]
        private string caracteristica;
        [AllowNull]
        private string imagem;
        /// <summary>
        /// This field has no initializer, unlike CardapioSiteDto.Itens; only the constructor or the
        /// setter fills it.
        /// </summary>
        [AllowNull]
        private List<AdicionalSiteDto> adicionais;

        public ItemCardapioSiteDto([AllowNull]string codigoInterno, [AllowNull]string descricao, [AllowNull]string caracteristica, decimal preco, [AllowNull]string imagem, int ordem, [AllowNull]IEnumerable<AdicionalSiteDto> adicionais)
        {
            CodigoInterno = Check.NotEmpty(codigoInterno);
            Descricao = Check.NotEmpty(descricao);
            Caracteristica = Check.NotEmpty(caracteristica);
            Preco = preco;
            Imagem = Check.NotEmpty(imagem);
            Ordem = ordem;
            // The conversion runs on whatever Check.NotEmpty returns, so Adicionais exposes the
            // List type regardless of the sequence the caller passed.
            Adicionais = Check.NotEmpty(adicionais).ToListEmptyWhenNull();
        }

        public string CodigoInterno
        {
            get { return codigoInterno; }
            set { codigoInterno = value; }
        }

        public string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        public string Caracteristica
        {
            get { return caracteristica; }
            set { caracteristica = value; }
        }

        public decimal Preco { get; set; }

        public string Imagem
        {
            get { return imagem; }
            set { imagem = value; }
        }

        public int Ordem { get; set; }

        public List<AdicionalSiteDto> Adicionais
        {
            get { return adicionais; }
            set { adicionais = value; }
        }
    }
}
