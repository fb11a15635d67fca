/*
 * Carries one HospedagemDto record: dates, state, guests, charges, attachments and external
 * identifiers. The totals are computed on every read from the collections and are never stored.
 * TotalDiaria, TotalConsumo and TotalServicosExtras feed TotalGeral, while TotalFinanceiro leaves
 * consumption out and subtracts TotalPrePagamento. The check-in and check-out dates it exposes
 * switch between forecast and actual values based on the state code. Each collection or nested
 * object starts as an empty sequence, a Null-suffixed instance or a new object, and setters reject
 * null, so the computed members can enumerate without null checks.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Movimentacoes;

    using NullGuard;

    /// <summary>
    /// The HospedagemDto.
    /// </summary>
    [KnownType(typeof(HospedagemDtoNull))]
    [NullGuard(ValidationFlags.PropertiesOnly)]
    public class HospedagemDto : EntityPersonalizadoBaseDto
    {
        #region Campos

        private string empresaReferencia = string.Empty;
        /// <summary>
        /// Defaults to a ProdutoServicoEmpresaDtoNull instance instead of null, so Servico never
        /// returns null on a new object.
        /// </summary>
        private ProdutoServicoEmpresaDto servico = new ProdutoServicoEmpresaDtoNull();
        /// <summary>
        /// An empty sequence of the derived ClienteComandaDtoNull type is accepted through
        /// IEnumerable covariance. It yields no elements, so ClientesToText returns an empty string
        /// and SumHospedes returns 0 until guests are assigned.
        /// </summary>
        private IEnumerable<ClienteComandaDto> hospedes = Enumerable.Empty<ClienteComandaDtoNull>();

        #endregion

        #region Propriedades e Indexadores

        public string EmpresaReferencia
        {
            get => this.empresaReferencia;
            set => this.empresaReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// All four date properties default to DateTime.MinValue until assigned.
        /// </summary>
        public virtual DateTime DataInicialHospedagem { get; set; } = DateTime.MinValue;

        public virtual DateTime DataFinalHospedagem { get; set; } = DateTime.MinValue;

        public virtual DateTime PrevisaoCheckIn { get; set; } = DateTime.MinValue;

        public virtual DateTime PrevisaoCheckOut { get; set; } = DateTime.MinValue;

        public virtual int NumeroSequenciaNumeracao { get; set; }

        public virtual ProdutoServicoEmpresaDto Servico
        {
            get => this.servico;
            set => this.servico = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual IEnumerable<ClienteComandaDto> Hospedes
        {
            get => this.hospedes;
            set => this.hospedes = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// When IsReservadoPreReservado is true this returns PrevisaoCheckIn, otherwise
        /// DataInicialHospedagem. For example, a reserved record with only PrevisaoCheckIn set
        /// still reports that forecast date.
        /// </summary>
        public DateTime DataPrevisaoCheckIn => this.IsReservadoPreReservado ? this.PrevisaoCheckIn : this.DataInicialHospedagem;

        /// <summary>
        /// Mirrors DataPrevisaoCheckIn, choosing PrevisaoCheckOut for the two reservation states
        /// and DataFinalHospedagem for any other.
        /// </summary>
        public DateTime DataPrevisaoCheckOut => this.IsReservadoPreReservado ? this.PrevisaoCheckOut : this.DataFinalHospedagem;

        /// <summary>
        /// Compares SituacaoHospedagem.Codigo with the PreReservado and Reservado enum values cast
        /// to byte. Only these two codes give true.
        /// </summary>
        public bool IsReservadoPreReservado => this.SituacaoHospedagem.Codigo.Equals((byte)Infrastructure.Crosscutting.Common.Enums.SituacaoHospedagem.PreReservado)
                                               || this.SituacaoHospedagem.Codigo.Equals((byte)Infrastructure.Crosscutting.Common.Enums.SituacaoHospedagem.Reservado);

        public virtual int Quarto { get; set; }

        private string agrupamentoReferencia = string.Empty;

        /// <summary>
        /// Obtém ou define a referência de agrupamento de mesas.
        /// </summary>
        /// <value>A referência de agrupamento de mesas.</value>
        public virtual string AgrupamentoReferencia
        {
            get => this.agrupamentoReferencia;
            set => this.agrupamentoReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }

        private IEnumerable<ItemMesaContaDto> itens = Enumerable.Empty<ItemMesaContaDto>();

        /// <summary>
        /// Obtém ou define os itens.
        /// </summary>
        /// <value>Os itens.</value>
        public virtual IEnumerable<ItemMesaContaDto> Itens
        {
            get => this.itens;
            set => this.itens = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Assigns an empty sequence of the ItemDtoNull type through covariance, so
        /// TotalServicosExtras starts at zero.
        /// </summary>
        private IEnumerable<ItemDto> servicos = Enumerable.Empty<ItemDtoNull>();

        /// <summary>
        /// Obtém ou define a lista de serviços extras.
        /// </summary>
        /// <value>A lista de serviços extras.</value>
        public virtual IEnumerable<ItemDto> Servicos
        {
            get => this.servicos;
            set => this.servicos = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Obtém ou define os itens consumidos no quarto.
        /// </summary>
        /// <value>Os itens consumidos no quarto.</value>
        public virtual IEnumerable<ProdutosConsumidosQuartoDto> ItensConsumidosNoQuarto
        {
            // The backing field is declared below this property. That is fine, because field
            // initializers run before any constructor body, so the getter never sees an
            // uninitialized field.
            get => this.itensConsumidosNoQuarto;
            set => this.itensConsumidosNoQuarto = value ?? throw new ArgumentNullException(nameof(value));
        }

        private IEnumerable<ProdutosConsumidosQuartoDto> itensConsumidosNoQuarto = Enumerable.Empty<ProdutosConsumidosQuartoDtoNull>();

        private IEnumerable<HistoricoHospedagemDto> historicoHospedagem = Enumerable.Empty<HistoricoHospedagemDto>();

        /// <summary>
        /// Obtém ou define o histórico hospedagem.
        /// </summary>
        /// <value>The histórico hospedagem.</value>
        public virtual IEnumerable<HistoricoHospedagemDto> HistoricoHospedagem
        {
            get => this.historicoHospedagem;
            set => this.historicoHospedagem = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Starts as a plain new SituacaoHospedagemDto, so IsReservadoPreReservado can read Codigo
        /// on a fresh instance without a null check.
        /// </summary>
        private SituacaoHospedagemDto situacaoHospedagem = new SituacaoHospedagemDto();

        /// <summary>
        /// Obtém ou define a situação da hospedagem.
        /// </summary>
        /// <value>The situação hospedagem.</value>
        public virtual SituacaoHospedagemDto SituacaoHospedagem
        {
            get => this.situacaoHospedagem;
            set => this.situacaoHospedagem = value ?? throw new ArgumentNullException(nameof(value));
        }

        private IEnumerable<PeriodoPrecoHospedagemDto> valoresDiaria = Enumerable.Empty<PeriodoPrecoHospedagemDtoNull>();

        /// <summary>
        /// Obtém ou define os valores da diária.
        /// </summary>
        /// <value>The valores diaria.</value>
        public virtual IEnumerable<PeriodoPrecoHospedagemDto> ValoresDiaria
        {
            get => this.valoresDiaria;
            set => this.valoresDiaria = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Sums Valor over ValoresDiaria on every read, giving 0 for an empty sequence. A lazily
        /// built sequence is enumerated again each time.
        /// </summary>
        public virtual decimal TotalDiaria => this.ValoresDiaria.Sum(x => x.Valor);

        private string observacao = string.Empty;

        public virtual string Observacao
        {
            get => this.observacao;
            set => this.observacao = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string placaVeiculo = string.Empty;

        public virtual string PlacaVeiculo
        {
            get => this.placaVeiculo;
            set => this.placaVeiculo = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The three meal flags default to true.
        /// </summary>
        public virtual bool Cafe { get; set; } = true;

        public virtual bool Almoco { get; set; } = true;

        public virtual bool Janta { get; set; } = true;

        public virtual long DavOsGerado { get; set; }

        private string davOsReferencia = string.Empty;

        public virtual string DavOsReferencia
        {
            get => this.davOsReferencia;
            set => this.davOsReferencia = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string usuario = string.Empty;

        public virtual string Usuario
        {
            get => this.usuario;
            set => this.usuario = value ?? throw new ArgumentNullException(nameof(value));
        }

        private MotivoViagemDto motivoViagem = new MotivoViagemDtoNull();

        public virtual MotivoViagemDto MotivoViagem
        {
            get => this.motivoViagem;
            set => this.motivoViagem = value ?? throw new ArgumentNullException(nameof(value));
        }

        private MeioTransporteDto meioTransporte = new MeioTransporteDtoNull();

        public virtual MeioTransporteDto MeioTransporte
        {
            get => this.meioTransporte;
            set => this.meioTransporte = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Joins each guest's PessoaNome with ", ", so guests A and B give "A, B".
        /// </summary>
        public virtual string ClientesToText => string.Join(", ", this.Hospedes.Select(x => x.PessoaNome));

        /// <summary>
        /// SelectMany enumerates each guest's Telefone element by element. Every element becomes
        /// its own comma-separated entry, and entries from all guests are merged into one string.
        /// </summary>
        public virtual string TelefonesToText => string.Join(", ", this.Hospedes.SelectMany(x => x.Telefone));

        private IEnumerable<AnexoHospedagemDto> anexos = Enumerable.Empty<AnexoHospedagemDto>();

        /// <summary>
        /// Obtém ou define os anexos da hospedagem.
        /// </summary>
        /// <value>Os anexos.</value>
        public IEnumerable<AnexoHospedagemDto> Anexos
        {
            get => this.anexos;
            set => this.anexos = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Kept separate from Anexos, so attachments marked as removed travel alongside the current
        /// ones.
        /// </summary>
        private IEnumerable<AnexoHospedagemDto> anexosExcluidos = Enumerable.Empty<AnexoHospedagemDto>();

        /// <summary>
        /// Obtém ou define os anexos excluidos da hospedagem.
        /// </summary>
        /// <value>Os anexos excluidos.</value>
        public IEnumerable<AnexoHospedagemDto> AnexosExluidos
        {
            get => this.anexosExcluidos;
            set => this.anexosExcluidos = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// The two Hunit identifiers default to empty strings and reject null like the other string
        /// properties.
        /// </summary>
        private string idReservaHunit = string.Empty;

        public virtual string IdReservaHunit
        {
            get => this.idReservaHunit;
            set => this.idReservaHunit = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string idQuartoHunit = string.Empty;

        public virtual string IdQuartoHunit
        {
            get => this.idQuartoHunit;
            set => this.idQuartoHunit = value ?? throw new ArgumentNullException(nameof(value));
        }

        public virtual int Adultos { get; set; }

        public virtual int Criancas { get; set; }

        /// <summary>
        /// Subtracted only in TotalFinanceiro. TotalGeral ignores it.
        /// </summary>
        public virtual decimal TotalPrePagamento { get; set; }

        public virtual decimal TotalDescontoJaAplicado { get; set; }

        /// <summary>
        /// Set independently of Hospedes. SumHospedes counts the sequence instead, so the two
        /// values can differ.
        /// </summary>
        public virtual int QuantidadeHospedes { get; set; }

        private string motivoManutencao = string.Empty;

        /// <summary>
        /// Obtém ou define o motivo manutenção.
        /// </summary>
        /// <value>O motivo manutenção.</value>
        public virtual string MotivoManutencao
        {
            get => this.motivoManutencao;
            set => this.motivoManutencao = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Daily rates plus extra services minus prepayment, with consumption left out. For
        /// example, 300 + 50 - 100 = 250. The result goes negative when prepayment exceeds the two
        /// charges.
        /// </summary>
        public virtual decimal TotalFinanceiro => (this.TotalDiaria + this.TotalServicosExtras) - this.TotalPrePagamento;

        /// <summary>
        /// Adds daily rates, consumption and extra services without subtracting prepayment. For
        /// example, 300 + 80 + 50 = 430.
        /// </summary>
        public virtual decimal TotalGeral => this.TotalDiaria + this.TotalConsumo + this.TotalServicosExtras;

        /// <summary>
        /// Obtém o total serviços extras.
        /// </summary>
        /// <value>O total serviços extras.</value>
        public virtual decimal TotalServicosExtras
        {
            get
            {
                var servicosExtras = this.Servicos;

                // The setter never stores null, but Servicos is virtual and an override could
                // return null. This guard then yields zero instead of throwing.
                if (servicosExtras == null)
                {
                    return decimal.Zero;
                }

                // Sums Total across the extra services. An empty sequence gives 0.
                return servicosExtras.Sum(x => x.Total);
            }
        }
        
        /// <summary>
        /// Obtém o total de consumido.
        /// </summary>
        /// <value>O total de consumido.</value>
        public decimal TotalConsumo => this.Itens.Sum(x => x.Total)
            + this.ItensConsumidosNoQuarto.Where(x => x.QuantidadeConsumida > decimal.Zero).Sum(x => x.PrecoUnitario * x.QuantidadeConsumida);

        /// <summary>
        /// Soma a quantidade de hóspedes.
        /// </summary>
        /// <value>A sum hóspedes.</value>
        public decimal SumHospedes => this.Hospedes.Count();

        #endregion
    }
}
