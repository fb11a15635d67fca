/*
 * Carries a production order between layers: number, description, issue time, quantity, technical
 * sheet, produced product and image, status, history, stages and related references. Every
 * reference-typed property starts from a non-null default, such as an empty string, an empty
 * array, an empty sequence or a fresh object. Every such setter throws ArgumentNullException on
 * null, so readers never need null checks. Imagem turns the stored product bytes into a picture on
 * each read and falls back to a placeholder file. OrdemProducaoDtoNull is a null-object subclass
 * whose getters return fixed empty values.
 */
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media.Imaging;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept an OrdemProducaoDtoNull instance wherever an
    /// OrdemProducaoDto is declared, for example as a member of another contract.
    /// </summary>
    [NullGuard(ValidationFlags.AllPublic)]
    [KnownType(typeof(OrdemProducaoDtoNull))]
    public class OrdemProducaoDto : EntityVersaoDto
    {
        public virtual long Numero { get; set; }
        /// <summary>
        /// Starts empty rather than null, so Descricao and ToText can be read on a freshly built
        /// order.
        /// </summary>
        private String descricao = String.Empty;
        public virtual String Descricao
        {
            get { return this.descricao; }
            set
            {
                // Null is rejected, so to clear the description assign String.Empty instead.
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::Descricao()' to null.");
                this.descricao = value;
            }
        }
        /// <summary>
        /// The initializer runs when the object is constructed, so each new order is stamped with
        /// local machine time (DateTime.Now, not UTC) until a caller overwrites it.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;
        /// <summary>
        /// Defaults to a FichaTecnicaDtoNull instance, so an order with no sheet assigned reports
        /// the null sheet instead of null.
        /// </summary>
        private MelriRa.Application.Main.Dto.Industrias.FichasTecnicas.FichaTecnicaDto fichaTecnicaDto = new FichaTecnicaDtoNull();
        public virtual MelriRa.Application.Main.Dto.Industrias.FichasTecnicas.FichaTecnicaDto FichaTecnicaDto
        {
            get { return this.fichaTecnicaDto; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Industrias.FichasTecnicas.FichaTecnicaDto MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::FichaTecnicaDto()' to null.");
                this.fichaTecnicaDto = value;
            }
        }
        public virtual decimal Quantidade { get; set; }
        private String produtoProduzidoReferencia = String.Empty;
        public virtual String ProdutoProduzidoReferencia
        {
            get { return this.produtoProduzidoReferencia; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::ProdutoProduzidoReferencia()' to null.");
                this.produtoProduzidoReferencia = value;
            }
        }
        private String produtoProduzidoDescricao = String.Empty;
        public virtual String ProdutoProduzidoDescricao
        {
            get { return this.produtoProduzidoDescricao; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::ProdutoProduzidoDescricao()' to null.");
                this.produtoProduzidoDescricao = value;
            }
        }
        /// <summary>
        /// Defaults to a zero-length array, not null. Imagem reads from this array.
        /// </summary>
        private Byte[] produtoProduzidoImagem = new Byte[0];
        public virtual Byte[] ProdutoProduzidoImagem
        {
            get { return this.produtoProduzidoImagem; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Byte[] MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::ProdutoProduzidoImagem()' to null.");
                this.produtoProduzidoImagem = value;
            }
        }

        /// <summary>
        /// Rebuilt on every read, with no caching: the bytes pass through the Decompress and
        /// ToImage helpers. The ?? switches to the Carregar placeholder only when that chain yields
        /// null. The setter forbids null, so the first ?. only matters if a subclass overrides
        /// ProdutoProduzidoImagem.
        /// </summary>
        public virtual Image Imagem => this.ProdutoProduzidoImagem?.Decompress()?.ToImage() ?? Carregar();

        /// <summary>
        /// Loads Images/semImagem.png relative to the application's base directory, not the current
        /// working directory, so the placeholder is found beside the application's binaries.
        /// </summary>
        private Image Carregar()
        {
            var bi3 = new BitmapImage();
            // BeginInit and EndInit bracket the UriSource assignment, as BitmapImage's
            // ISupportInitialize pattern expects. EndInit starts the load from that URI.
            bi3.BeginInit();
            // The path is combined from three parts. For example, a base of C:\App\ gives the
            // absolute URI for C:\App\Images\semImagem.png.
            bi3.UriSource = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Images", "semImagem.png"), UriKind.Absolute);
            bi3.EndInit();

            // Converted with the same ToImage helper as the byte path, so both branches of Imagem
            // return a System.Drawing.Image.
            return bi3.ToImage();
        }

        /// <summary>
        /// Holds the duration as a TimeSpan. TempoString is a separate field, and nothing here
        /// derives one from the other, so whoever fills the DTO must set both.
        /// </summary>
        public virtual TimeSpan Tempo { get; set; } = TimeSpan.Zero;
        private String observacao = String.Empty;
        public virtual String Observacao
        {
            get { return this.observacao; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::Observacao()' to null.");
                this.observacao = value;
            }
        }
        private String orcamentoIndustriaReferencia = String.Empty;
        public virtual String OrcamentoIndustriaReferencia
        {
            get { return this.orcamentoIndustriaReferencia; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::OrcamentoIndustriaReferencia()' to null.");
                this.orcamentoIndustriaReferencia = value;
            }
        }
        /// <summary>
        /// Defaults to a fresh SituacaoMovimentacaoDto, not a null-object variant.
        /// </summary>
        private SituacaoMovimentacaoDto situacao = new SituacaoMovimentacaoDto();
        public virtual MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto Situacao
        {
            get { return this.situacao; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::Situacao()' to null.");
                this.situacao = value;
            }
        }
        /// <summary>
        /// The setter stores the sequence reference as given, without copying it. If a deferred
        /// LINQ query is assigned, each enumeration runs that query again.
        /// </summary>
        private IEnumerable<HistoricoIndustriaDto> historicos = Enumerable.Empty<HistoricoIndustriaDto>();
        public virtual IEnumerable<HistoricoIndustriaDto> Historicos
        {
            get { return this.historicos; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.OrdensProducao.HistoricoIndustriaDto> MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::Historicos()' to null.");
                this.historicos = value;
            }
        }
        private IEnumerable<SituacaoMovimentacaoDto> situacoesDisponiveis = Enumerable.Empty<SituacaoMovimentacaoDto>();
        public virtual IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis
        {
            get { return this.situacoesDisponiveis; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto> MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::SituacoesDisponiveis()' to null.");
                this.situacoesDisponiveis = value;
            }
        }
        private IEnumerable<EtapaOrdemProducaoDto> etapas = Enumerable.Empty<EtapaOrdemProducaoDto>();
        public virtual IEnumerable<EtapaOrdemProducaoDto> Etapas
        {
            get { return this.etapas; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Industrias.OrdensProducao.EtapaOrdemProducaoDto> MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::Etapas()' to null.");
                this.etapas = value;
            }
        }
        /// <summary>
        /// Defaults to a plain ItemEstoqueOrdemProducaoDto. The null object instead returns
        /// ItemEstoqueOrdemProducaoDtoNull.
        /// </summary>
        private ItemEstoqueOrdemProducaoDto produtoProduzido = new ItemEstoqueOrdemProducaoDto();
        public virtual ItemEstoqueOrdemProducaoDto ProdutoProduzido
        {
            get { return this.produtoProduzido; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'MelriRa.Application.Main.Dto.Industrias.OrdensProducao.ItemEstoqueOrdemProducaoDto MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::ProdutoProduzido()' to null.");
                this.produtoProduzido = value;
            }
        }
        public virtual bool PodeDesmontar { get; set; }
        private String tempoString = String.Empty;
        public virtual String TempoString
        {
            get { return this.tempoString; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::TempoString()' to null.");
                this.tempoString = value;
            }
        }
        /// <summary>
        /// Enumerates Etapas on every read and is true as soon as one stage reports a linked order.
        /// An empty sequence yields false. This member is not virtual, so the null object inherits
        /// it; since its Etapas is always empty, it returns false there.
        /// </summary>
        public bool PossuiOrdemProducaoVinculada => Etapas.Any(x => x.PossuiOrdemProducaoVinculada);

        public bool GerarOrdemProducaoMateriaPrimaProduzida { get; set; }
        /// <summary>
        /// Neither this property nor GerarOrdemProducaoMateriaPrimaProduzida is virtual, so the
        /// null object cannot pin them and they keep whatever is assigned.
        /// </summary>
        private String ordemProducaoReferenciaParent = String.Empty;
        public String OrdemProducaoReferenciaParent
        {
            get { return this.ordemProducaoReferenciaParent; }
            set
            {
                if (value == null) throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Industrias.OrdensProducao.OrdemProducaoDto::OrdemProducaoReferenciaParent()' to null.");
                this.ordemProducaoReferenciaParent = value;
            }
        }
        /// <summary>
        /// Joins number and description. For example, Numero 42 with Descricao "Mesa" gives "42 -
        /// Mesa".
        /// </summary>
        public override String ToText => $"{this.Numero} - {Descricao}";
    }

    /// <summary>
    /// Stands in for an absent order. Each override replaces only the getter, so the inherited
    /// setters still accept and store values, but reads keep returning the fixed values below.
    /// Members not overridden here behave as in the base class: ProdutoProduzidoImagem, Imagem,
    /// PossuiOrdemProducaoVinculada, GerarOrdemProducaoMateriaPrimaProduzida and
    /// OrdemProducaoReferenciaParent.
    /// </summary>
    [NullGuard(ValidationFlags.AllPublic)]
    public class OrdemProducaoDtoNull : OrdemProducaoDto
    {
        public override long Numero => 0;
        /// <summary>
        /// Uses DateTime.MinValue instead of the base's construction-time DateTime.Now, so the null
        /// order carries no real timestamp.
        /// </summary>
        public override DateTime DataHoraEmissao => DateTime.MinValue;
        public override String Descricao => String.Empty;
        /// <summary>
        /// Builds a new FichaTecnicaDtoNull on every read, so two reads return different instances
        /// and changes made to a returned object are lost. Situacao and ProdutoProduzido behave the
        /// same way.
        /// </summary>
        public override MelriRa.Application.Main.Dto.Industrias.FichasTecnicas.FichaTecnicaDto FichaTecnicaDto => new FichaTecnicaDtoNull();
        public override decimal Quantidade => decimal.Zero;
        public override String ProdutoProduzidoReferencia => String.Empty;
        public override String ProdutoProduzidoDescricao => String.Empty;
        public override TimeSpan Tempo => TimeSpan.Zero;
        public override String Observacao => String.Empty;
        public override String OrcamentoIndustriaReferencia => String.Empty;
        public override MelriRa.Application.Main.Dto.Movimentacoes.SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();
        public override IEnumerable<HistoricoIndustriaDto> Historicos => Enumerable.Empty<HistoricoIndustriaDto>();
        public override IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis => Enumerable.Empty<SituacaoMovimentacaoDto>();
        public override IEnumerable<EtapaOrdemProducaoDto> Etapas => Enumerable.Empty<EtapaOrdemProducaoDto>();
        public override ItemEstoqueOrdemProducaoDto ProdutoProduzido => new ItemEstoqueOrdemProducaoDtoNull();
        public override bool PodeDesmontar => false;
        /// <summary>
        /// Versao, Id and DataInclusao are inherited from EntityVersaoDto and are pinned here to
        /// zero, empty and MinValue.
        /// </summary>
        public override TimeSpan Versao => TimeSpan.Zero;
        public override String Id => String.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override String TempoString => String.Empty;

        /// <summary>
        /// Overridden to empty because the base formula would otherwise yield "0 - " from the
        /// pinned Numero and Descricao.
        /// </summary>
        public override String ToText => String.Empty;
    }
}
