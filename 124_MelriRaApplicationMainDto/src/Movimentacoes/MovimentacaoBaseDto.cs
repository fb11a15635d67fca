/*
 * Holds one movement record with its payments, histories, fiscal document data and flags, and
 * derives display text and state checks from those stored fields. Collections and related objects
 * start as empty lists, empty strings or instances of the matching ...Null types, so the derived
 * getters can run on a fresh instance. Most derived members read Tipo, DataHoraEmissao,
 * Historicos, Situacao or PagamentosRecebimentos, so those fields should be filled before the text
 * is read. Limpar resets the identity fields so the same instance can be reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Collections;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// These KnownType attributes let DataContract serialization accept MovimentacaoDto and
    /// MovimentacaoDtoNull wherever this base type is declared.
    /// </summary>
    [KnownType(typeof(MovimentacaoDto))]
    [KnownType(typeof(MovimentacaoDtoNull))]
    public class MovimentacaoBaseDto : EntityPersonalizadoBaseDto
    {
        [NullGuard(ValidationFlags.OutValues)]
        public virtual IEnumerable<PagamentoRecebimentoDto> PagamentosRecebimentos { get; set; } = new List<PagamentoRecebimentoDto>();

        /// <summary>
        /// Defaults to the local time when the instance is created; HoraEmissao and MesEmissao are
        /// computed from it.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;

        /// <summary>
        /// DateTime.MinValue serves as the unset value here and in the other date fields, and
        /// MesEntradaSaida still formats it, giving the first month's name.
        /// </summary>
        public virtual DateTime DataHoraEntradaSaida { get; set; } = DateTime.MinValue;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string IdPedidoMercadoLivre { get; set; } = string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string IdPedidoShopee { get; set; } = string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string OperadoraPortalDrograria { get; set; } = string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string NumeroAutorizacaoPortalDrograria { get; set; } = string.Empty;

        public virtual long Numero { get; set; }

        public virtual int NumeroPdvScanntech { get; set; }

        public virtual bool ComissaoSubsidiada { get; set; }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string HoraEmissao => HelperTime.FormatarHora(DataHoraEmissao);

        /// <summary>
        /// "MMMM" yields the full month name in the current culture, and the extension then
        /// capitalises its first letter.
        /// </summary>
        [NullGuard(ValidationFlags.OutValues)]
        public virtual string MesEmissao => DataHoraEmissao.ToString("MMMM").PrimeiraLetraMaiuscula();

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string MesEntradaSaida => DataHoraEntradaSaida.ToString("MMMM").PrimeiraLetraMaiuscula();

        [NullGuard(ValidationFlags.OutValues)]
        public virtual IEnumerable<HistoricoDto> Historicos { get; set; } = new List<HistoricoDto>();

        /// <summary>
        /// The last entry of Historicos is taken as the current history; on an empty list
        /// LastOrDefault yields null.
        /// </summary>
        [NullGuard(ValidationFlags.OutValues)]
        public virtual HistoricoDto Historico => Historicos.LastOrDefault();

        /// <summary>
        /// The default is an empty sequence of the Null subtype, which IEnumerable covariance lets
        /// stand in for the declared element type.
        /// </summary>
        [NullGuard(ValidationFlags.OutValues)]
        public virtual IEnumerable<HistoricoDavDevolvidoDto> HistoricosDavDevolvido { get; set; } = Enumerable.Empty<HistoricoDavDevolvidoDtoNull>();

        [NullGuard(ValidationFlags.OutValues)]
        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();

        public virtual TipoMovimentacao Tipo { get; set; } = TipoMovimentacao.Dav;

        public virtual decimal Total { get; set; }

        public virtual decimal TotalAdicionais { get; set; }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual SituacaoMovimentacaoDto Situacao { get; set; } = new SituacaoMovimentacaoDto();

        [NullGuard(ValidationFlags.OutValues)]
        public IEnumerable<SituacaoMovimentacaoDto> OpcoesSituacao { get; set; } = Enumerable.Empty<SituacaoMovimentacaoDto>();

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string TipoPaf => HelperEnum.RetornarDescricaoPeloValor<DescricaoCurtaAttribute>(Tipo);

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string TipoText
        {
            get
            {
                // Only RetornoCupomVinculado gets the long description plus the ECF number padded
                // to three digits (NumeroEcf 7 gives "ECF: 007"); every other type uses the short
                // description.
                if (Tipo == TipoMovimentacao.RetornoCupomVinculado)
                    return string.Format("{0} ECF: {1:000}", HelperEnum.RetornarDescricao(Tipo), NumeroEcf);

                return HelperEnum.RetornarDescricaoCurta(Tipo);
            }
        }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string ChaveAcesso { get; set; } = string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string Md5 { get; set; } = string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual ModeloDocumentoFiscalDto Modelo { get; set; } = new ModeloDocumentoFiscalDtoNull();

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string Serie { get; set; } = string.Empty;

        public virtual DateTime DataImpressoEcf { get; set; } = DateTime.MinValue;

        public virtual int NumeroEcf { get; set; }

        public virtual bool ImpressoEcf { get; set; }

        public virtual bool CalculadoPeloSistema { get; set; }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual CodigoDescricaoDto FinalidadeEmissaoNfe { get; set; } = new CodigoDescricaoDto();

        public virtual bool ProdutosEfetivados { get; set; }

        public virtual bool ServicosEfetivados { get; set; }

        public virtual bool NotasEfetivadas { get; set; }

        public virtual bool PagamentosMesclados { get; set; }

        public virtual bool TemServicos { get; set; }

        public virtual bool TemDecomposicao { get; set; }

        public virtual bool OrdensGeradas { get; set; }

        public bool IsDelivery { get; set; }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual StatusDocumentoAuxiliarOrdemServicoDto StatusDocumentoAuxiliarOrdemServico { get; set; } = new StatusDocumentoAuxiliarOrdemServicoDtoNull();

        [NullGuard(ValidationFlags.OutValues)]
        public virtual CodigoDescricaoDto TipoDavOs { get; set; } = new CodigoDescricaoDto();

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string DadosContratoDavOs { get; set; } = string.Empty;

        public virtual DateTime DataVencimentoContrato { get; set; } = DateTime.MinValue;

        public virtual bool ImprimirPagamentoContratoLocacao { get; set; }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual NaturezaOperacaoDto NaturezaOperacao { get; set; } = new NaturezaOperacaoDtoNull();

        public virtual TipoNotaDebito TipoNotaDebito { get; set; }

        public virtual TipoNotaCredito TipoNotaCredito { get; set; }

        public virtual bool OrigemMobile { get; set; }

        public virtual bool OrigemPedirMenu { get; set; }

        /// <summary>
        /// Another covariant default: an empty list of the Null subtype is stored as
        /// IEnumerable&lt;AutorizacaoDto&gt;.
        /// </summary>
        [NullGuard(ValidationFlags.OutValues)]
        public virtual IEnumerable<AutorizacaoDto> Autorizacoes { get; set; } = new List<AutorizacaoDtoNull>();

        public bool IsDavOs => Tipo == TipoMovimentacao.Dav_Os;

        public bool IsDav => Tipo == TipoMovimentacao.Dav;

        /// <summary>
        /// Becomes true as soon as HistoricosDavDevolvido has at least one element.
        /// </summary>
        public virtual bool PossuiHistoricoDevolvido => HistoricosDavDevolvido.Any();

        public virtual int QuantidadeItens { get; set; }

        /// <summary>
        /// Uses the broader Dav group rather than IsDav, so Dav_Os, PedidoMobile and PedidoMenu
        /// also qualify. The situation code is resolved to a situation object, and the document
        /// must be in a state implementing IPendente.
        /// </summary>
        public bool PodeFaturarDav => Dav && Situacao.Codigo.ObterPorCodigo().Is<IPendente>();

        /// <summary>
        /// Same pending-state check as PodeFaturarDav, but only for the PreVenda type.
        /// </summary>
        public bool PodeFaturarPreVenda => Tipo == TipoMovimentacao.PreVenda && Situacao.Codigo.ObterPorCodigo().Is<IPendente>();

        public virtual bool Importando { get; set; }

        public virtual decimal PesoBruto { get; set; }

        /// <summary>
        /// Groups four movement types, while IsDav matches only TipoMovimentacao.Dav.
        /// </summary>
        public bool Dav => Tipo == TipoMovimentacao.Dav || Tipo == TipoMovimentacao.Dav_Os || Tipo == TipoMovimentacao.PedidoMobile || Tipo == TipoMovimentacao.PedidoMenu;

        public virtual bool TemBoleto { get; set; }

        public virtual bool IsVendaMobile { get; set; }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string Observacao { get; set; } = string.Empty;

        public string IsEmitidaEmContingenciaToText
        {
            get
            {
                // Any type other than Nfce shows "-". An NFC-e shows "Sim" when some history has
                // situation code 14 and an observation without the word "automaticamente";
                // otherwise it shows "Não".
                if (Tipo != TipoMovimentacao.Nfce)
                    return "-";

                if (Historicos.Any(x => x.SituacaoMovimentacao.Codigo.Equals(14) && !x.Observacao.Contains("automaticamente")))
                    return "Sim";

                return "Não";
            }
        }

        /// <summary>
        /// Clears only Id, Numero and ChaveAcesso and keeps every other field. It returns the same
        /// instance so the call can be chained.
        /// </summary>
        public MovimentacaoBaseDto Limpar()
        {
            Id = string.Empty;
            Numero = 0;
            ChaveAcesso = string.Empty;

            return this;
        }

        /// <summary>
        /// Produces the full type description followed by "nº" and the number, for example
        /// "&lt;description&gt; nº 125"; ToText below differs only by the colon after "nº".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} nº {1}", HelperEnum.RetornarDescricao(Tipo), Numero);

        }

        [NullGuard(ValidationFlags.OutValues)]
        public override string ToText => string.Format("{0} nº: {1}", HelperEnum.RetornarDescricao(Tipo), Numero);

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string FormaPagamentoToText
        {
            get
            {
                // Distinct removes repeated species descriptions before joining them with "/".
                // Three payments described A, A and B give "A/B".
                var formas = PagamentosRecebimentos.Select(x => x.EspeciePagamento.Descricao).Distinct();
                return string.Join("/", formas);
            }
        }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string ResumoPagamentosRecebimentosToText
        {
            get
            {
                // Builds one line per payment from each payment's own summary text, in list order,
                // with no de-duplication.
                var formas = PagamentosRecebimentos.Select(x => x.ResumoPagamentoRecebimentoToText);
                return string.Join(Environment.NewLine, formas);
            }
        }

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string ResumoFormaPagamentoToText { get; set; } = string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string ResumoEspeciePagamentoToText { get; set; } = string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string ObservacaoDocumentoImportado { get; set; } = string.Empty;

        /// <summary>
        /// Null-conditional steps fall back to an empty string when the list is null or empty, or
        /// when the first payment has no plan of accounts. The next property applies the same
        /// fallback to the cost centre.
        /// </summary>
        [NullGuard(ValidationFlags.OutValues)]
        public virtual string DescricaoPlanoContaPrimeiraParcela => PagamentosRecebimentos?.FirstOrDefault()?.PlanoConta?.Descricao ?? string.Empty;

        [NullGuard(ValidationFlags.OutValues)]
        public virtual string DescricaoCentroCustoPrimeiraParcela => PagamentosRecebimentos?.FirstOrDefault()?.CentroCusto?.Descricao ?? string.Empty;

        /// <summary>
        /// Zero is both the value Limpar writes and the default of a new instance.
        /// </summary>
        public bool IsNumeroZerado()
        {
            return Numero == 0;
        }
    }

}
