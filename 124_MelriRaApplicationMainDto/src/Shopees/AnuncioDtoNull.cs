/*
 * Stands in for a missing listing: a subclass of AnuncioDto whose overridden getters return fixed
 * empty values, so callers can read any member without null checks. Strings come back as
 * string.Empty, numbers as zero, flags as false, sequences as empty enumerables and nested objects
 * as fresh empty instances. SobEncomenda and DiasParaEnvio are the only members declared as plain
 * auto-properties here, so they are the two that keep what is written to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Shopees
{
    public class AnuncioDtoNull : AnuncioDto
    {
        public override bool Ativo
        {
            get { return false; }
        }

        public override string ProdutoServicoCodigoInterno
        {
            get { return string.Empty; }
        }

        public override string ProdutoServicoEmpresaReferencia
        {
            get { return string.Empty; }
        }

        public override string ProdutoServicoEmpresaDescricao
        {
            get { return string.Empty; }
        }

        public override string ProdutoServicoEmpresaPrecoReferencia
        {
            get { return string.Empty; }
        }

        public override string ProdutoServicoEmpresaCodigoBarras
        {
            get { return string.Empty; }
        }

        public override bool PossuiGrade
        {
            get { return false; }
        }

        public override string KitReferencia
        {
            get { return string.Empty; }
        }

        public override long IdShopee
        {
            get { return 0; }
        }

        public override string AlertasShopee
        {
            get { return string.Empty; }
        }

        public override string Permalink
        {
            get { return string.Empty; }
        }

        public override decimal Preco
        {
            get { return default(decimal); }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override string Titulo
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Code that branches on Status receives Outros for this object, so any handling of Outros
        /// also runs for a missing listing.
        /// </summary>
        public override StatusAnuncioShopee Status
        {
            get { return StatusAnuncioShopee.Outros; }
        }

        /// <summary>
        /// A new DimencoesDtoNull is built on every read, so two reads never return the same
        /// reference and changes made to a returned object are gone on the next read.
        /// </summary>
        public override DimencoesDto Dimencoes
        {
            get { return new DimencoesDtoNull(); }
        }

        /// <summary>
        /// Unlike the surrounding members, these two auto-properties store assigned values; a new
        /// instance starts at false and 0.
        /// </summary>
        public override bool SobEncomenda { get; set; }

        public override int DiasParaEnvio { get; set; }

        /// <summary>
        /// Empty sequences let callers enumerate or count without null checks, and Enumerable.Empty
        /// returns a cached instance, so reading these allocates nothing.
        /// </summary>
        public override IEnumerable<LogisticaDto> Logistica
        {
            get { return Enumerable.Empty<LogisticaDto>(); }
        }

        public override IEnumerable<AtributoDto> Atributos
        {
            get { return Enumerable.Empty<AtributoDto>(); }
        }

        public override string CategoriaId
        {
            get { return string.Empty; }
        }

        public override string CategoriaDescricao
        {
            get { return string.Empty; }
        }
        
        /// <summary>
        /// Each read creates a new ImagemDto, so anything added to it is not kept between reads;
        /// ImagensPromocionais works the same way.
        /// </summary>
        public override ImagemDto Imagens
        {
            get { return new ImagemDto(); }
        }

        public override string Sku
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Condicao is the one string member that is not empty: it reports "NEW", so code that
        /// builds a listing from this object gets that value instead of a blank.
        /// </summary>
        public override string Condicao
        {
            get { return "NEW"; }
        }

        public override string VideoUrl
        {
            get { return string.Empty; }
        }

        public override string ThumbnailUrl
        {
            get { return string.Empty; }
        }

        public override string VideoUploadId
        {
            get { return string.Empty; }
        }

        public override IEnumerable<WholesaleDto> Wholesale
        {
            get { return Enumerable.Empty<WholesaleDto>(); }
        }

        public override IEnumerable<ModelDto> Variacoes
        {
            get { return Enumerable.Empty<ModelDto>(); }
        }

        public override int IdMarca
        {
            get { return default(int); }
        }

        public override string DescricaoMarca
        {
            get { return string.Empty; }
        }

        public override int QuantidadeDisponivel
        {
            get { return default(int); }
        }

        public override string Gtin
        {
            get { return string.Empty; }
        }

        public override ImagemDto ImagensPromocionais
        {
            get { return new ImagemDto(); }
        }

        public override int IdRevendedorAutorizado
        {
            get { return default(int); }
        }

        /// <summary>
        /// default(TimeSpan) is TimeSpan.Zero.
        /// </summary>
        public override TimeSpan Versao
        {
            get { return default(TimeSpan); }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// DateTime.MinValue, the smallest representable DateTime, is returned as the inclusion
        /// date.
        /// </summary>
        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override string ToText
        {
            get { return string.Empty; }
        }

        public override bool UtilizarInformacaoCadastroSincronismo
        {
            get { return false; }
        }

        public override bool Deletado
        {
            get { return false; }
        }

        public override long IdModeloTabelaMedidas
        {
            get { return 0; }
        }

        public override string IdImagemTabelaMedidas
        {
            get { return string.Empty; }
        }

        public override string UrlImagemTabelaMedidas
        {
            get { return string.Empty; }
        }
    }
}
