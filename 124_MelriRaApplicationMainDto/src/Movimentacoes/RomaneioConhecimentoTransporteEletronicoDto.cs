/*
 * Describes a transport manifest that groups electronic transport documents, with its vehicle and
 * driver details, volumes, history and the states it may move to. A companion subclass acts as an
 * empty placeholder whose reads return fixed defaults. The collection fields start as empty
 * sequences of the placeholder element types, assigned through IEnumerable covariance, so reading
 * them never gives null by default.
 */
namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    /// <summary>
    /// Registers the placeholder subtype with data-contract serialization so an instance of it can
    /// be sent where this base type is declared.
    /// </summary>
    [KnownType(typeof(RomaneioConhecimentoTransporteEletronicoDtoNull))]
    public class RomaneioConhecimentoTransporteEletronicoDto : EntityVersaoDto
    {
        private string observacao = string.Empty;
        private string motorista = string.Empty;
        private string placa = string.Empty;
        private SituacaoMovimentacaoDto situacao = new SituacaoMovimentacaoDto();
        private PessoaDto transportadora = new PessoaDtoNull();
        /// <summary>
        /// Volumes is not overridden in the placeholder class, so there it still returns whatever
        /// this field holds.
        /// </summary>
        private IEnumerable<VolumeRomaneioConhecimentoTransporteEletronicoDto> volumes = Enumerable.Empty<VolumeRomaneioConhecimentoTransporteEletronicoDtoNull>();
        private IEnumerable<ConhecimentoTransporteEletronicoReferenciadoDto> conhecimentoTransporteEletronicoReferenciados = Enumerable.Empty<ConhecimentoTransporteEletronicoReferenciadoDtoNull>();
        private IEnumerable<HistoricoRomaneioConhecimentoTransporteEletronicoDto> historicos = Enumerable.Empty<HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull>();
        private IEnumerable<SituacaoMovimentacaoDto> situacoesDisponiveis = Enumerable.Empty<SituacaoMovimentacaoDto>();
        public virtual DateTime DataChegada { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Set when the object is constructed, so a new manifest gets its creation time.
        /// DataChegada starts at MinValue.
        /// </summary>
        public virtual DateTime DataSaida { get; set; } = DateTime.Now;

        public virtual long Numero { get; set; }

        public virtual string Observacao
        {
            get => observacao;
            set => observacao = value;
        }

        public virtual string Motorista
        {
            get => motorista;
            set => motorista = value;
        }

        public virtual string Placa
        {
            get => placa;
            set => placa = value;
        }

        public virtual SituacaoMovimentacaoDto Situacao
        {
            get => situacao;
            set => situacao = value;
        }

        public virtual PessoaDto Transportadora
        {
            get => transportadora;
            set => transportadora = value;
        }

        /// <summary>
        /// The null check runs first so null is never handed to the helper. The fallback text is
        /// used when Transportadora is null or fails HelperObject.IsExactlyObject&lt;PessoaDto&gt;;
        /// otherwise Nome is returned.
        /// </summary>
        public string TransportadoraToText => Transportadora is null || !HelperObject.IsExactlyObject<PessoaDto>(Transportadora) ? "Não informado" : Transportadora.Nome;

        public virtual int Tara { get; set; }

        public virtual int CapacidadeKg { get; set; }

        public virtual int CapacidadeM3 { get; set; }

        public virtual IEnumerable<VolumeRomaneioConhecimentoTransporteEletronicoDto> Volumes
        {
            get => volumes;
            set => volumes = value;
        }

        public virtual bool ImprimirVolumes { get; set; }

        public virtual bool AgruparVolumesImpressao { get; set; }

        public virtual IEnumerable<ConhecimentoTransporteEletronicoReferenciadoDto> ConhecimentoTransporteEletronicoReferenciados
        {
            get => conhecimentoTransporteEletronicoReferenciados;
            set => conhecimentoTransporteEletronicoReferenciados = value;
        }

        public virtual IEnumerable<HistoricoRomaneioConhecimentoTransporteEletronicoDto> Historicos
        {
            get => historicos;
            set => historicos = value;
        }

        /// <summary>
        /// Not virtual, so the placeholder class keeps whatever list is assigned here.
        /// </summary>
        public IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis
        {
            get => situacoesDisponiveis;
            set => situacoesDisponiveis = value;
        }
    }

    /// <summary>
    /// Overrides only getters. Assignments still reach the base setters and backing fields, but
    /// reads of these members ignore them.
    /// </summary>
    public class RomaneioConhecimentoTransporteEletronicoDtoNull : RomaneioConhecimentoTransporteEletronicoDto
    {
        /// <summary>
        /// Returns a new object on every read, so changes made to the returned value are not kept.
        /// </summary>
        public override SituacaoMovimentacaoDto Situacao => new SituacaoMovimentacaoDto();

        public override PessoaDto Transportadora => new PessoaDtoNull();

        public override IEnumerable<HistoricoRomaneioConhecimentoTransporteEletronicoDto> Historicos => Enumerable.Empty<HistoricoRomaneioConhecimentoTransporteEletronicoDtoNull>();

        public override string ToText => string.Empty;

        public override string Placa => string.Empty;

        public override long Numero => 0;

        public override IEnumerable<ConhecimentoTransporteEletronicoReferenciadoDto> ConhecimentoTransporteEletronicoReferenciados => Enumerable.Empty<ConhecimentoTransporteEletronicoReferenciadoDtoNull>();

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
        /// Reads the clock on every access, so two reads can differ.
        /// </summary>
        public override DateTime DataSaida => DateTime.Now;
    }
}
