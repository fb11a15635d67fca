/*
 * Holds the data-transfer shapes for a cargo manifest ("romaneio de carga"). The main DTO carries
 * header fields, print flags, weights, a status, a carrier and child sequences of items, volumes,
 * referenced movements and histories. RomaneioCargaDtoNull is a null-object subclass: its getters
 * return fixed empty values. Three flat report shapes carry rows per city and neighbourhood,
 * manifest header rows, and a summary that groups manifests with their items, volumes and
 * referenced movements. Backing fields start as empty strings, empty sequences or null-object
 * instances, so a fresh instance yields no nulls unless a setter assigns one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept a RomaneioCargaDtoNull wherever a
    /// RomaneioCargaDto is declared.
    /// </summary>
    [KnownType(typeof(RomaneioCargaDtoNull))]
    public class RomaneioCargaDto : EntityVersaoDto
    {

        public virtual long Numero { get; set; }

        /// <summary>
        /// Starts as an empty string so reads before any assignment give "" rather than null. The
        /// setter has no null guard, so an assigned null is returned as is.
        /// </summary>
        private string _observacao = string.Empty;

        public virtual string Observacao
        {
            get { return _observacao; }
            set { _observacao = value; }
        }

        private string _motorista = string.Empty;
        public virtual string Motorista
        {
            get { return _motorista; }
            set { _motorista = value; }
        }

        private string _placa = string.Empty;
        public virtual string Placa
        {
            get { return _placa; }
            set { _placa = value; }
        }
        /// <summary>
        /// DateTime.MinValue serves as the unset value here. DataSaida instead captures
        /// DateTime.Now once, when the instance is constructed.
        /// </summary>
        public virtual DateTime DataChegada { get; set; } = DateTime.MinValue;

        public virtual DateTime DataSaida { get; set; } = DateTime.Now;

        public virtual bool ImprimirItens { get; set; }

        public virtual bool AgruparItensImpressao { get; set; }

        public virtual bool ImprimirVolumes { get; set; }

        public virtual bool AgruparVolumesImpressao { get; set; }

        /// <summary>
        /// Each instance gets its own SituacaoMovimentacaoDto, so changing one manifest's status
        /// object does not affect another's.
        /// </summary>
        private SituacaoMovimentacaoDto _situacao = new SituacaoMovimentacaoDto();

        public virtual SituacaoMovimentacaoDto Situacao
        {
            get { return _situacao; }
            set { _situacao = value; }
        }

        /// <summary>
        /// Starts as the PessoaDtoNull null object rather than null.
        /// </summary>
        private PessoaDto _transportadora = new PessoaDtoNull();

        public virtual PessoaDto Transportadora
        {
            get { return _transportadora; }
            set { _transportadora = value; }
        }

        /// <summary>
        /// The null check runs first, so HelperObject never receives null. If either test fails,
        /// the fixed text "Não informado" is returned instead of Nome.
        /// </summary>
        public string TransportadoraToText => Transportadora != null && HelperObject.IsExactlyObject<PessoaDto>(Transportadora) ? Transportadora.Nome : @"Não informado";

        public virtual int Tara { get; set; }

        public virtual int CapacidadeKg { get; set; }

        public virtual int CapacidadeM3 { get; set; }

        /// <summary>
        /// The field is typed as the base item DTO but is initialised with an empty sequence of the
        /// Null subtype. IEnumerable&lt;T&gt; covariance lets that assignment compile.
        /// </summary>
        private IEnumerable<ItemRomaneioCargaDto> _itens = Enumerable.Empty<ItemRomaneioCargaDtoNull>();

        public virtual IEnumerable<ItemRomaneioCargaDto> Itens
        {
            get { return _itens; }
            set { _itens = value; }
        }

        private IEnumerable<VolumeRomaneioCargaDto> _volumes = Enumerable.Empty<VolumeRomaneioCargaDtoNull>();

        public virtual IEnumerable<VolumeRomaneioCargaDto> Volumes
        {
            get { return _volumes; }
            set { _volumes = value; }
        }

        /// <summary>
        /// Backs MovimentacoesReferenciadas and starts as an empty sequence of the Null subtype,
        /// like the other child collections.
        /// </summary>
        private IEnumerable<MovimentacaoReferenciadaDto> _movimentacoesReferenciadasVolume =
            Enumerable.Empty<MovimentacaoReferenciadaDtoNull>();

        public virtual IEnumerable<MovimentacaoReferenciadaDto> MovimentacoesReferenciadas
        {
            get { return _movimentacoesReferenciadasVolume; }
            set { _movimentacoesReferenciadasVolume = value; }
        }
        private IEnumerable<HistoricoRomaneioCargaDto> _historicos = Enumerable.Empty<HistoricoRomaneioCargaDtoNull>();

        public virtual IEnumerable<HistoricoRomaneioCargaDto> Historicos
        {
            get { return _historicos; }
            set { _historicos = value; }
        }

        private IEnumerable<SituacaoMovimentacaoDto> _situacoesDisponiveis = Enumerable.Empty<SituacaoMovimentacaoDto>();

        /// <summary>
        /// Not virtual, so RomaneioCargaDtoNull cannot override it, and it keeps normal get/set
        /// behaviour even on the null object.
        /// </summary>
        public IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis
        {
            get { return _situacoesDisponiveis; }
            set { _situacoesDisponiveis = value; }
        }
    }

    /// <summary>
    /// Each override replaces only the getter. The inherited setter still writes the base backing
    /// field, but later reads ignore it: setting Numero to 5 on this type still reads back 0.
    /// </summary>
    public class RomaneioCargaDtoNull : RomaneioCargaDto
    {
        /// <summary>
        /// A new object is built on every read, so two reads give different references and changes
        /// made to a returned object are lost.
        /// </summary>
        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();

        public override PessoaDto Transportadora => new PessoaDtoNull();

        public override IEnumerable<HistoricoRomaneioCargaDto> Historicos
            =>
            Enumerable.Empty<HistoricoRomaneioCargaDtoNull>();

        /// <summary>
        /// ToText, Versao, Id and DataInclusao come from EntityVersaoDto and are blanked here as
        /// well.
        /// </summary>
        public override string ToText => string.Empty;

        public override string Placa => string.Empty;

        public override bool ImprimirItens => false;

        public override bool AgruparItensImpressao => false;
        public override bool ImprimirVolumes => false;

        public override bool AgruparVolumesImpressao => false;

        public override long Numero => 0;

        public override IEnumerable<ItemRomaneioCargaDto> Itens => Enumerable.Empty<ItemRomaneioCargaDtoNull>();

        public override IEnumerable<VolumeRomaneioCargaDto> Volumes => Enumerable.Empty<VolumeRomaneioCargaDtoNull>();

        public override IEnumerable<MovimentacaoReferenciadaDto> MovimentacoesReferenciadas
            =>
            Enumerable.Empty<MovimentacaoReferenciadaDtoNull>();

        public override string Observacao => string.Empty;

        public override string Motorista => string.Empty;

        public override int Tara => 0;

        public override int CapacidadeKg => 0;

        public override int CapacidadeM3 => 0;

        public override TimeSpan Versao => TimeSpan.MinValue;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override DateTime DataChegada => DateTime.MinValue;

        /// <summary>
        /// Evaluated on every read, so the value moves forward between calls. The base class
        /// instead fixes DataSaida at construction.
        /// </summary>
        public override DateTime DataSaida => DateTime.Now;
    }

    /// <summary>
    /// Flat report row for one document, carrying the client and its location. Nothing here is
    /// virtual and there is no null-object counterpart.
    /// </summary>
    public class RomaneioCargaRelatorioPorCidadeBairroDto
    {
        public long NumeroRomaneio { get; set; }

        public long NumeroDocumento { get; set; }

        public DateTime DataChegada { get; set; } = DateTime.MinValue;

        public DateTime DataSaida { get; set; } = DateTime.MinValue;

        private string _nomeCliente = string.Empty;

        public string NomeCliente
        {
            get { return _nomeCliente; }
            set { _nomeCliente = value; }
        }

        private string _bairro = string.Empty;

        public string Bairro
        {
            get { return _bairro; }
            set { _bairro = value; }
        }

        private string _cidade = string.Empty;

        public string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; }
        }

        /// <summary>
        /// With Cidade "A" and Bairro "B" this yields "A, B". With both left at their empty
        /// defaults it yields ", ".
        /// </summary>
        public string CidadeBairroToText => string.Format(@"{0}, {1}", Cidade, Bairro);

        public int Volumes { get; set; }

        public decimal Valor { get; set; }
    }

    /// <summary>
    /// Header row for the manifest report. Unlike RomaneioCargaDto, DataSaida here defaults to
    /// DateTime.MinValue, and Data is an extra date with the same default.
    /// </summary>
    public class RomaneioCargaRelatorioDto
    {
        public long Numero { get; set; }

        private string _observacao = string.Empty;

        public string Observacao
        {
            get { return _observacao; }
            set { _observacao = value; }
        }

        private string _motorista = string.Empty;

        public string Motorista
        {
            get { return _motorista; }
            set { _motorista = value; }
        }

        private string _placa = string.Empty;

        public string Placa
        {
            get { return _placa; }
            set { _placa = value; }
        }
        public DateTime DataChegada { get; set; } = DateTime.MinValue;

        public DateTime DataSaida { get; set; } = DateTime.MinValue;

        public DateTime Data { get; set; } = DateTime.MinValue;
    }

    /// <summary>
    /// Groups manifests, items, volumes and referenced movements as four separate sequences.
    /// Nothing in this class ties an item or volume to a particular manifest. All four start empty,
    /// so an unfilled summary enumerates as zero rows.
    /// </summary>
    public class RomaneioCargaResumoRelatorioDto
    {
        private IEnumerable<RomaneioCargaRelatorioDto> _romaneiosCarga = Enumerable.Empty<RomaneioCargaRelatorioDto>();

        public virtual IEnumerable<RomaneioCargaRelatorioDto> RomaneiosCarga
        {
            get { return _romaneiosCarga; }
            set { _romaneiosCarga = value; }
        }

        private IEnumerable<ItemRomaneioCargaRelatorioDto> _itens = Enumerable.Empty<ItemRomaneioCargaRelatorioDto>();

        public virtual IEnumerable<ItemRomaneioCargaRelatorioDto> Itens
        {
            get { return _itens; }
            set { _itens = value; }
        }

        private IEnumerable<VolumeRomaneioCargaRelatorioDto> _volumes = Enumerable.Empty<VolumeRomaneioCargaRelatorioDto>();

        public virtual IEnumerable<VolumeRomaneioCargaRelatorioDto> Volumes
        {
            get { return _volumes; }
            set { _volumes = value; }
        }

        private IEnumerable<MovimentacaoReferenciadaRelatorioDto> _movimentacoesReferenciadas
            = Enumerable.Empty<MovimentacaoReferenciadaRelatorioDto>();

        public virtual IEnumerable<MovimentacaoReferenciadaRelatorioDto> MovimentacoesReferenciadas
        {
            get { return _movimentacoesReferenciadas; }
            set { _movimentacoesReferenciadas = value; }
        }
    }
}
