/*
 * Defines the quotation transfer object and a null-object subtype. A new CotacaoDto starts in the
 * situation returned by SituacoesCotacao.ObterPorCodigo(1). Situacao gets a copy of that
 * situation's fields, and the RecebeProposta, EmAndamento and Concluida flags are seeded by
 * checking the same situation against marker types, so all four agree at construction until a
 * caller sets them. CotacaoDtoNull pins every getter to a fixed empty value, and KnownType lets a
 * data-contract serializer accept it where a CotacaoDto is declared.
 */
namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao;

    [KnownType(typeof(CotacaoDtoNull))]
    public class CotacaoDto : EntityDto
    {
        public virtual long Numero { get; set; }

        public virtual string Descricao { get; set; } = string.Empty;

        public virtual DateTime DataHoraEmissao { get; set; }

        public virtual DateTime DataLimiteResposta { get; set; }

        public virtual string EmpresaReferencia { get; set; } = string.Empty;

        public virtual string CpfCnpjEmitente { get; set; } = string.Empty;

        public virtual string NomeUsuario { get; set; } = string.Empty;

        public virtual string Observacao { get; set; } = string.Empty;

        /// <summary>
        /// Initialized per instance through SituacaoInicial, so each new object gets its own
        /// SituacaoCotacaoDto rather than a shared one.
        /// </summary>
        public virtual SituacaoCotacaoDto Situacao { get; set; } = SituacaoInicial();

        public virtual IEnumerable<SituacaoCotacaoDto> OpcoesSituacao { get; set; } = new List<SituacaoCotacaoDto>();

        public virtual IEnumerable<ItemCotacaoDto> Itens { get; set; } = new List<ItemCotacaoDto>();

        public virtual IEnumerable<ParticipanteCotacaoDto> Participantes { get; set; } = new List<ParticipanteCotacaoDto>();

        public virtual IEnumerable<ApuracaoItemDto> Apuracoes { get; set; } = new List<ApuracaoItemDto>();

        public virtual IEnumerable<HistoricoCotacaoDto> Historicos { get; set; } = new List<HistoricoCotacaoDto>();

        public virtual IEnumerable<PedidoCompraGeradoDto> PedidosCompraGerados { get; set; } = new List<PedidoCompraGeradoDto>();

        public virtual bool PossuiItemLivre { get; set; }

        /// <summary>
        /// Each of these three initializers looks the code-1 situation up again, so which flags
        /// start true depends only on which marker types that situation object matches.
        /// </summary>
        public virtual bool RecebeProposta { get; set; } = SituacaoInicialEh<IRecebeProposta>();

        public virtual bool EmAndamento { get; set; } = SituacaoInicialEh<ICotacaoEmAndamento>();

        public virtual bool Concluida { get; set; } = SituacaoInicialEh<ICotacaoConcluida>();

        public virtual bool PrazoEncerrado { get; set; }

        public virtual int QuantidadeRespondidos { get; set; }

        /// <summary>
        /// Through virtual dispatch a CotacaoDtoNull reports an empty ToText, because its Descricao
        /// override is empty.
        /// </summary>
        public override string ToText => Descricao;

        private static Infrastructure.Crosscutting.Model.SituacoesCotacao.SituacaoCotacao ObterSituacaoInicial() =>
            Infrastructure.Crosscutting.Model.SituacoesCotacao.SituacoesCotacao.ObterPorCodigo(1);

        /// <summary>
        /// Returns what HelperObject.Is&lt;T&gt; answers for the code-1 situation; T must be a
        /// reference type, which the interface arguments used above satisfy.
        /// </summary>
        private static bool SituacaoInicialEh<T>()
            where T : class =>
            HelperObject.Is<T>(ObterSituacaoInicial());

        /// <summary>
        /// Copies Codigo, Descricao, Cor and DescricaoComando into a fresh DTO; any other members
        /// of SituacaoCotacaoDto keep their defaults.
        /// </summary>
        private static SituacaoCotacaoDto SituacaoInicial()
        {
            var situacao = ObterSituacaoInicial();

            return new SituacaoCotacaoDto
            {
                Codigo = situacao.Codigo,
                Descricao = situacao.Descricao,
                Cor = situacao.Cor,
                DescricaoComando = situacao.DescricaoComando
            };
        }
    }

    /// <summary>
    /// Only getters are overridden, so a setter inherited from CotacaoDto still stores into the
    /// base property, but reads through this type keep returning the fixed values below.
    /// </summary>
    public class CotacaoDtoNull : CotacaoDto
    {
        public override long Numero => 0;

        public override string Descricao => string.Empty;

        public override DateTime DataHoraEmissao => DateTime.MinValue;

        public override DateTime DataLimiteResposta => DateTime.MinValue;

        public override string EmpresaReferencia => string.Empty;

        public override string CpfCnpjEmitente => string.Empty;

        public override string NomeUsuario => string.Empty;

        public override string Observacao => string.Empty;

        /// <summary>
        /// Situacao and each collection getter build a new object on every read, so changes made to
        /// a returned list are lost on the next read.
        /// </summary>
        public override SituacaoCotacaoDto Situacao => new SituacaoCotacaoDto();

        public override IEnumerable<SituacaoCotacaoDto> OpcoesSituacao => new List<SituacaoCotacaoDto>();

        public override IEnumerable<ItemCotacaoDto> Itens => new List<ItemCotacaoDto>();

        public override IEnumerable<ParticipanteCotacaoDto> Participantes => new List<ParticipanteCotacaoDto>();

        public override IEnumerable<ApuracaoItemDto> Apuracoes => new List<ApuracaoItemDto>();

        public override IEnumerable<HistoricoCotacaoDto> Historicos => new List<HistoricoCotacaoDto>();

        public override IEnumerable<PedidoCompraGeradoDto> PedidosCompraGerados => new List<PedidoCompraGeradoDto>();

        public override bool PossuiItemLivre => false;

        public override bool RecebeProposta => false;

        public override bool EmAndamento => false;

        public override bool Concluida => false;

        public override bool PrazoEncerrado => false;

        public override int QuantidadeRespondidos => 0;

        /// <summary>
        /// These four override members inherited from EntityDto, so the null object also reads as
        /// inactive, with an empty Id, minimum inclusion date and zero version.
        /// </summary>
        public override bool Ativo => false;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
