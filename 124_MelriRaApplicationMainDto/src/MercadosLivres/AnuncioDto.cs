/*
 * Holds the data for a Mercado Livre listing and its warranty, with a null-object subclass for
 * each whose overridden getters return fixed empty values. Every property AnuncioDto declares
 * starts non-null, so callers can read strings, collections and the warranty without null checks.
 * StatusToText turns Status and Deletado into display text. Duplicar strips the identifiers from
 * an instance so its remaining data stands as a copy.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.MercadosLivres
{
    /// <summary>
    /// Lets DataContractSerializer accept an AnuncioDtoNull wherever an AnuncioDto is declared.
    /// </summary>
    [KnownType(typeof(AnuncioDtoNull))]
    public class AnuncioDto : EntityDto
    {
        public virtual string IdMercadoLivre { get; set; } = string.Empty;
        public virtual string Titulo { get; set; } = string.Empty;
        public virtual bool Classificado { get; set; } = false;
        public virtual string NomeFamilia { get; set; } = string.Empty;
        public virtual string CategoriaDescricao { get; set; } = string.Empty;
        public virtual string CategoriaId { get; set; } = string.Empty;
        public virtual decimal Preco { get; set; } = 0;
        public virtual decimal QuantidadeDisponivel { get; set; } = 0;
        public virtual string TipoAnuncioDescricao { get; set; } = string.Empty;
        public virtual string TipoAnuncioId { get; set; } = string.Empty;
        public virtual bool Novo { get; set; } = true;
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual IEnumerable<ImagemAnuncioDto> Imagens { get; set; } = Enumerable.Empty<ImagemAnuncioDto>();
        public virtual StatusAnuncioMercadoLivre Status { get; set; } = StatusAnuncioMercadoLivre.PendenteIntegracaoMercadoLivre;
        public virtual string KitReferencia { get; set; } = string.Empty;
        public virtual string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
        public virtual string ProdutoServicoEmpresaPrecoReferencia { get; set; } = string.Empty;
        public virtual string ProdutoServicoEmpresaDescricao { get; set; } = string.Empty;
        public virtual string ProdutoServicoCodigoInterno { get; set; } = string.Empty;
        public virtual bool Deletado { get; set; } = false;
        public virtual bool UtilizarInformacaoCadastroSincronismo { get; set; } = false;
        public virtual string Permalink { get; set; } = string.Empty;
        public virtual IEnumerable<AtributoDto> Atributos { get; set; } = Enumerable.Empty<AtributoDto>();
        /// <summary>
        /// Starts as a GarantiaAnuncioDtoNull rather than null, so Garantia.TempoGarantia on a new
        /// instance reads 0 instead of throwing.
        /// </summary>
        public virtual GarantiaAnuncioDto Garantia { get; set; } = new GarantiaAnuncioDtoNull();
        public virtual bool PossuiGrade { get; set; } = false;
        public virtual IEnumerable<VariacaoDto> Variacoes { get; set; } = Enumerable.Empty<VariacaoDto>();
        public virtual string AtributoVariacaoLinhaId { get; set; } = string.Empty;
        public virtual string AtributoVariacaoColunaId { get; set; } = string.Empty;
        public virtual string TabelaMedidasId { get; set; } = string.Empty;
        public virtual bool ExigeTabelaMedidas { get; set; } = false;

        /// <summary>
        /// A deleted listing always shows the fixed deletion message, whatever Status holds.
        /// Otherwise the text comes from HelperEnum.RetornarDescricao for Status, which is
        /// PendenteIntegracaoMercadoLivre on a new instance.
        /// </summary>
        public string StatusToText => Deletado == false ? HelperEnum.RetornarDescricao(Status) : "Este anúncio foi excluído do Mercado Livre";


        /// <summary>
        /// Clears Id and IdMercadoLivre and stamps a new Versao. Title, price, images, attributes
        /// and variations stay as they were.
        /// </summary>
        public void Duplicar()
        {
            Id = string.Empty;
            // The current local time's ticks become the TimeSpan directly, so Versao equals the
            // time elapsed since DateTime.MinValue at the call.
            Versao = TimeSpan.FromTicks(DateTime.Now.Ticks);
            IdMercadoLivre = string.Empty;
        }

    }

    [KnownType(typeof(GarantiaAnuncioDtoNull))]
    public class GarantiaAnuncioDto
    {
        public virtual string TipoGarantia { get; set; } = string.Empty;
        public virtual int TempoGarantia { get; set; } = 0;
        public virtual string TipoTempoGarantia { get; set; } = string.Empty;
    }

    /// <summary>
    /// The getters always return empty text and 0. The inherited setters still store values, but
    /// reads never return them.
    /// </summary>
    public class GarantiaAnuncioDtoNull : GarantiaAnuncioDto
    {
        public override string TipoGarantia => string.Empty;
        public override int TempoGarantia => 0;
        public override string TipoTempoGarantia => string.Empty;
    }

    /// <summary>
    /// For properties declared in AnuncioDto, each overridden getter returns a constant while the
    /// inherited setter still stores, so assignments are never seen on read. Because Id,
    /// IdMercadoLivre and Versao are overridden, Duplicar has no visible effect here. PossuiGrade,
    /// Variacoes and the grid and measure-table ids are not overridden and stay settable.
    /// </summary>
    public class AnuncioDtoNull : AnuncioDto
    {
        public override string ProdutoServicoCodigoInterno => string.Empty;
        /// <summary>
        /// Builds a new GarantiaAnuncioDtoNull on every read: the instances differ, but the values
        /// are the same empty ones.
        /// </summary>
        public override GarantiaAnuncioDto Garantia => new GarantiaAnuncioDtoNull();
        public override IEnumerable<AtributoDto> Atributos => Enumerable.Empty<AtributoDto>();
        public override string Permalink => string.Empty;
        public override string KitReferencia => string.Empty;
        public override string ProdutoServicoEmpresaPrecoReferencia => string.Empty;
        public override string ProdutoServicoEmpresaDescricao => string.Empty;
        public override string TipoAnuncioDescricao => string.Empty;
        public override string TipoAnuncioId => string.Empty;
        public override StatusAnuncioMercadoLivre Status => StatusAnuncioMercadoLivre.PendenteIntegracaoMercadoLivre;
        public override string IdMercadoLivre => string.Empty;
        public override string Titulo => string.Empty;
        public override bool Classificado => false;
        public override string NomeFamilia => string.Empty;
        public override string CategoriaDescricao => string.Empty;
        public override string CategoriaId => string.Empty;
        public override decimal Preco => 0;
        public override decimal QuantidadeDisponivel => 0;
        public override bool Novo => true;
        public override string Descricao => string.Empty;
        public override IEnumerable<ImagemAnuncioDto> Imagens => Enumerable.Empty<ImagemAnuncioDto>();
        public override string ProdutoServicoEmpresaReferencia => string.Empty;
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override string ToText => string.Empty;
        /// <summary>
        /// Because Deletado and Status are fixed, StatusToText here always gives the description of
        /// PendenteIntegracaoMercadoLivre.
        /// </summary>
        public override bool Deletado => false;
        public override bool UtilizarInformacaoCadastroSincronismo => false;

    }
}
