/*
 * Describes a Shopee listing as a data object whose properties all start with non-null defaults:
 * empty strings, empty sequences, new ImagemDto instances and a DimencoesDtoNull for dimensions,
 * so a new instance exposes no nulls. StatusToText derives display text from Deletado and Status.
 * DimencoesDto and its zero-returning subtype are registered with KnownType so a data-contract
 * serializer accepts the subtype where the base type is declared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Shopees
{
    /// <summary>
    /// Lets a data-contract serializer accept an AnuncioDtoNull instance wherever an AnuncioDto is
    /// declared.
    /// </summary>
    [KnownType(typeof(AnuncioDtoNull))]
    public class AnuncioDto : EntityDto
    {
        public virtual string ProdutoServicoCodigoInterno { get; set; } = string.Empty;

        public virtual string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;

        public virtual string ProdutoServicoEmpresaDescricao { get; set; } = string.Empty;

        public virtual string ProdutoServicoEmpresaCodigoBarras { get; set; } = string.Empty;

        public virtual string ProdutoServicoEmpresaPrecoReferencia { get; set; } = string.Empty;

        public virtual bool PossuiGrade { get; set; }
        public virtual decimal Preco { get; set; }
        /// <summary>
        /// A new listing reports NAO_INCLUIDO until another status is assigned.
        /// </summary>
        public virtual StatusAnuncioShopee Status { get; set; } = StatusAnuncioShopee.NAO_INCLUIDO;
        /// <summary>
        /// Defaults to the zero-returning DimencoesDtoNull, whose properties ignore assignment on
        /// read, so callers must replace the whole object to store real dimensions.
        /// </summary>
        public virtual DimencoesDto Dimencoes { get; set; } = new DimencoesDtoNull();

        public virtual string KitReferencia { get; set; } = string.Empty;
        public virtual bool SobEncomenda { get; set; }
        public virtual int DiasParaEnvio { get; set; }
        public virtual long IdShopee { get; set; }
        public virtual IEnumerable<LogisticaDto> Logistica { get; set; } = Enumerable.Empty<LogisticaDto>();
        public virtual IEnumerable<AtributoDto> Atributos { get; set; } = Enumerable.Empty<AtributoDto>();

        public virtual string CategoriaId { get; set; } = string.Empty;

        public virtual string CategoriaDescricao { get; set; } = string.Empty;

        public virtual string AlertasShopee { get; set; } = string.Empty;

        public virtual string Permalink { get; set; } = string.Empty;

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual string Titulo { get; set; } = string.Empty;

        public virtual ImagemDto Imagens { get; set; } = new ImagemDto();

        public virtual string Sku { get; set; } = string.Empty;

        /// <summary>
        /// Unlike the other strings, this defaults to the literal "NEW" rather than empty.
        /// </summary>
        public virtual string Condicao { get; set; } = "NEW";

        public virtual string VideoUrl { get; set; } = string.Empty;

        public virtual string ThumbnailUrl { get; set; } = string.Empty;

        public virtual string VideoUploadId { get; set; } = string.Empty;

        public virtual IEnumerable<WholesaleDto> Wholesale { get; set; } = Enumerable.Empty<WholesaleDto>();
        public virtual IEnumerable<ModelDto> Variacoes { get; set; } = Enumerable.Empty<ModelDto>();

        public virtual int IdMarca { get; set; }

        public virtual string DescricaoMarca { get; set; } = string.Empty;

        public virtual int QuantidadeDisponivel { get; set; }

        public virtual string Gtin { get; set; } = string.Empty;

        public virtual ImagemDto ImagensPromocionais { get; set; } = new ImagemDto();
        public virtual IEnumerable<ModelDto> Model { get; set; } = Enumerable.Empty<ModelDto>();
        public virtual int IdRevendedorAutorizado { get; set; }
        public virtual bool UtilizarInformacaoCadastroSincronismo { get; set; }
        public virtual bool Deletado { get; set; }
        public virtual long IdModeloTabelaMedidas { get; set; }

        public virtual string IdImagemTabelaMedidas { get; set; } = string.Empty;

        public virtual string UrlImagemTabelaMedidas { get; set; } = string.Empty;

        /// <summary>
        /// Deletado takes precedence: a deleted listing always reports the fixed removal message
        /// whatever Status holds; otherwise the text comes from HelperEnum.RetornarDescricao
        /// applied to Status.
        /// </summary>
        public string StatusToText
        {
            get
            {
                if (Deletado)
                    return "Este anúncio foi excluído da Shopee";

                return HelperEnum.RetornarDescricao(Status);
            }
        }
    }
    
    [KnownType(typeof(DimencoesDtoNull))]
    public class DimencoesDto
    {
        public virtual double Peso { get; set; }
        public virtual int Altura { get; set; }
        public virtual int Largura { get; set; }
        public virtual int Comprimento { get; set; }
    }

    /// <summary>
    /// Each property overrides only the getter, so the inherited setter still writes the base
    /// backing field but every read returns 0; for example, assigning Peso = 1.5 and then reading
    /// Peso yields 0.
    /// </summary>
    public class DimencoesDtoNull : DimencoesDto
    {
        public override double Peso => 0;
        public override int Altura => 0;
        public override int Largura => 0;
        public override int Comprimento => 0;
    }
}
