/*
 * Carries one delivery order: number, priority, status and dates, customer name, phone and
 * address, deliverer, seller, items and money totals. Reference-typed properties are backed by
 * fields that start as empty strings or Null-object DTOs, so a new instance reads no nulls. Unset
 * dates hold DateTime.MinValue. Read-only properties derive item counts and a visibility flag from
 * the stored items and dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Enumerable = System.Linq.Enumerable;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// KnownType lets DataContract serialization accept an EntregaDeliveryDtoNull wherever this
    /// type is declared.
    /// </summary>
    [KnownType(typeof(EntregaDeliveryDtoNull))]
    public class EntregaDeliveryDto : EntityDto
    {
        public virtual long Numero { get; set; }
        public virtual CodigoDescricaoDto Prioridade { get => _prioridade; set => _prioridade = value; }
        public virtual SituacaoEntregaDto SituacaoEntrega { get => _situacaoEntrega; set => _situacaoEntrega = value; }
        public virtual string Observacao { get => _observacao; set => _observacao = value; }
        /// <summary>
        /// MinValue marks the date as not set; DataHoraEntregaRetiradaVisivel relies on it, since
        /// MinValue is never later than the current time.
        /// </summary>
        public virtual DateTime DataHoraEmissao { get; set; } = DateTime.MinValue;
        public virtual DateTime DataHoraCancelamento { get; set; } = DateTime.MinValue;
        public virtual DateTime DataHoraEntrega { get; set; } = DateTime.MinValue;
        public virtual TimeSpan VersaoCliente { get; set; } = TimeSpan.Zero;
        public virtual DateTime DataHoraSaida { get; set; } = DateTime.MinValue;
        public virtual EnderecoDto Endereco { get => _endereco; set => _endereco = value; }
        public virtual string IdCliente { get => _idCliente; set => _idCliente = value; }
        public virtual string Nome { get => _nome; set => _nome = value; }
        public virtual string Telefone { get => _telefone; set => _telefone = value; }
        public virtual DateTime DataHoraEntregaRetirada { get; set; } = DateTime.MinValue;
        public virtual PessoaDto Entregador { get => _entregador; set => _entregador = value; }
        public virtual IEnumerable<ItemEntregaDeliveryDto> ItensDelivery { get => _itensDelivery; set => _itensDelivery = value; }
        public virtual decimal TotalFrete { get; set; }
        public virtual PessoaDto VendedorResponsavel { get => _vendedorResponsavel; set => _vendedorResponsavel = value; }
        public virtual long MesaContaReferencia { get; set; }
        public virtual decimal Total { get; set; }
        public virtual decimal TotalDesconto { get; set; }
        public virtual decimal TotalOutrasDespesas { get; set; }
        public virtual decimal TotalAdicionais { get; set; }
        public virtual decimal ValorParaCalculoTroco { get; set; }
        public virtual string DescricaoTipoPagamentoDelivery { get => _descricaoTipoPagamentoDelivery; set => _descricaoTipoPagamentoDelivery = value; }
        /// <summary>
        /// Counts items whose Cancelado is false, returned as decimal; for items with Cancelado
        /// false, true, false the result is 2. ItensDelivery must not be null here, because
        /// Enumerable.Count throws on a null source.
        /// </summary>
        public virtual decimal QuantidadeDeItensNaoCancelados => Enumerable.Count(ItensDelivery, x => !x.Cancelado);
        /// <summary>
        /// Adds Quantidade over the items that are not canceled; quantities 2 (active), 1
        /// (canceled) and 3.5 (active) give 5.5, and an empty list gives 0.
        /// </summary>
        public virtual decimal SomaDasQuantidadesDosItensNaoCancelados => Enumerable.Sum(Enumerable.Where(ItensDelivery, x => !x.Cancelado), a => a.Quantidade);
        /// <summary>
        /// Compared with local DateTime.Now on every read, so it is true only while the date lies
        /// in the future and turns false once that moment passes.
        /// </summary>
        public virtual bool DataHoraEntregaRetiradaVisivel => DataHoraEntregaRetirada > DateTime.Now;
        public virtual string MovimentacaoReferencia { get => _movimentacaoReferencia; set => _movimentacaoReferencia = value; }
        public virtual string MotivoCancelamento { get => _motivoCancelamento; set => _motivoCancelamento = value; }

        [AllowNull]
        CodigoDescricaoDto _prioridade = new CodigoDescricaoDto();

        [AllowNull]
        SituacaoEntregaDto _situacaoEntrega = new SituacaoEntregaDto();

        [AllowNull]
        string _observacao = string.Empty;

        /// <summary>
        /// Starts as a Null-object address and deliverer instead of null, so members of these can
        /// be read on a new instance.
        /// </summary>
        [AllowNull]
        EnderecoDto _endereco = new EnderecoDtoNull();

        [AllowNull]
        string _idCliente = string.Empty;

        [AllowNull]
        string _nome = string.Empty;

        [AllowNull]
        string _telefone = string.Empty;

        [AllowNull]
        PessoaDto _entregador = new PessoaDtoNull();

        /// <summary>
        /// An empty List of the Null item type; IEnumerable covariance lets it fill this field, and
        /// the counts above give 0 for it.
        /// </summary>
        [AllowNull]
        private IEnumerable<ItemEntregaDeliveryDto> _itensDelivery = new List<ItemEntregaDeliveryDtoNull>();

        [AllowNull]
        PessoaDto _vendedorResponsavel = new PessoaDtoNull();

        [AllowNull]
        string _descricaoTipoPagamentoDelivery = string.Empty;

        /// <summary>
        /// Both fields in this one declaration start as empty strings and both carry the attribute.
        /// </summary>
        [AllowNull]
        string _movimentacaoReferencia = string.Empty, _motivoCancelamento = string.Empty;
    }
}
