/*
 * Describes an industrial quote: the customer, number, dates, items, history, current and
 * available statuses, total, production phases and costs. Every reference or collection property
 * starts as an empty sequence or a non-null object, so a freshly built instance can be enumerated
 * and read without null checks.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Application.Main.Dto.Movimentacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.Orcamentos
{
    /// <summary>
    /// Registers the subtype with DataContractSerializer so an OrcamentoIndustriaDtoNull can be
    /// sent where this type is declared.
    /// </summary>
    [KnownType(typeof(OrcamentoIndustriaDtoNull))]
    public class OrcamentoIndustriaDto : EntityVersaoDto
    {
        public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
        public virtual long Numero { get; set; }
        public virtual string Observacao { get; set; } = string.Empty;
        /// <summary>
        /// DateTime.Now is read each time an instance is built, in local time, so emission and
        /// validity start out almost the same until a caller sets them.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;
        public virtual DateTime DataHoraValidade { get; set; } = DateTime.Now;
        public virtual IEnumerable<ItemOrcamentoIndustriaDto> Itens { get; set; } = Enumerable.Empty<ItemOrcamentoIndustriaDto>();
        /// <summary>
        /// IEnumerable covariance lets an empty sequence of the subtype fill a property typed to
        /// the base class; it still yields no elements.
        /// </summary>
        public virtual IEnumerable<HistoricoOrcamentoIndustriaDto> Historicos { get; set; } = Enumerable.Empty<HistoricoOrcamentoIndustriaDtoNull>();
        public virtual SituacaoMovimentacaoDto Situacao { get; set; } = new SituacaoMovimentacaoDto();
        public virtual IEnumerable<SituacaoMovimentacaoDto> SituacoesDisponiveis { get; set; } = Enumerable.Empty<SituacaoMovimentacaoDto>();
        public virtual decimal Total { get; set; }
        /// <summary>
        /// FasesProducaoDto and Custos are not virtual, so a derived class cannot override them,
        /// unlike the members above.
        /// </summary>
        public IEnumerable<FaseProducaoDto> FasesProducaoDto { get; set; } = Enumerable.Empty<FaseProducaoDto>();
        public IEnumerable<CustoDto> Custos { get; set; } = Enumerable.Empty<CustoDto>();
    }
}
