/*
 * Models a product's stock as an aggregate stored in the Estoques collection. The on-hand amount
 * is the sum of EstoqueQuantidade entries, reservations and production entries sit in their own
 * lists, and saldo is on-hand minus reserved. The constructor and Resetar both seed the entries
 * and stamp PodeEditarQuantidade with a token that PodeAdicionarEstoqueInicial later checks.
 * TemEstoque and ValidarQuantidadeFaturar throw when amounts fall short, and AjustarQuantidade
 * raises a domain event instead of changing state. Pesquisar, Atualizar and
 * ProcessarQuantidadeReservada are empty here, and ObterTipo tells the serial, grade and lot kinds
 * apart by runtime type.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Domain.Core;
    using Domain.Core.Events;
    using Events.CadastrosEv;
    using FatoresConversao;
    using Grades;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting.Criptografia;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.Exceptions;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Validation;
    using MongoDB.Bson;
    using MongoDB.Bson.Serialization.Attributes;
    using Quantidades;
    using Resources;
    using EstoqueMovimentacao = EstoquesMovimentacao.EstoqueMovimentacao;

    [CollectionName("Estoques")]
    public class Estoque : EntityBase
    {
        /// <summary>
        /// Both limits must lie in 0..decimal.MaxValue or AssertionConcern rejects them. The
        /// reservation list is created here, but the production list stays null, which the
        /// ToListEmptyWhenNull sums treat as zero.
        /// </summary>
        public Estoque(decimal quantidadeMaxima, decimal quantidadeMinima, bool permiteVendaFracionada, decimal quantidade = 0, ObjectId id = default(ObjectId))
        {
            _quantidadesReservadas = new List<EstoqueQuantidadeReserva>();

            // The Id must be set first, because the seeded entry and the edit token below both use
            // it.
            DefinirId(id);

            AssertionConcern.AssertArgumentRange(quantidadeMinima, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, nameof(QuantidadeMinima), GetType().Name));
            AssertionConcern.AssertArgumentRange(quantidadeMaxima, 0, decimal.MaxValue, string.Format(Messages.exception_Invalido, nameof(QuantidadeMaxima), GetType().Name));
			QuantidadeMaxima = quantidadeMaxima;
			QuantidadeMinima = quantidadeMinima;

            // A zero starting amount leaves the list empty instead of holding a zero entry. For
            // example, quantidade 5 gives one entry of 5 whose two references are this stock's own
            // Id.
            _quantidades = (quantidade != 0) ? new List<EstoqueQuantidade> { new EstoqueQuantidade(quantidade, Id, Id) } : new List<EstoqueQuantidade>();
            PermiteVendaFracionada = permiteVendaFracionada;

            // Resetar stamps the same Id-based token, and PodeAdicionarEstoqueInicial checks it.
            PodeEditarQuantidade = Hash.CalcularECifrarMd5Informacao($"{Id}true", true);
        }

        /// <summary>
        /// Leaves _quantidades null, so Quantidade, Adicionar and Resetar need the Quantidades
        /// setter to have run first.
        /// </summary>
        public Estoque()
        {
        }

        #region Collections

        private List<EstoqueQuantidade> _quantidades;
        public virtual IEnumerable<EstoqueQuantidade> Quantidades
        {
            get => _quantidades;
            // ToList copies the incoming sequence, so the later AddRange and Clear calls never
            // touch the caller's collection.
            protected set => _quantidades = value.ToList();
        }

        private IEnumerable<EstoqueQuantidadeReserva> _quantidadesReservadas;
        public virtual IEnumerable<EstoqueQuantidadeReserva> QuantidadesReservadas
        {
            get => _quantidadesReservadas;
            protected set
            {
                // Unlike the other setters, this keeps the given sequence as is and then runs the
                // ProcessarQuantidadeReservada hook.
                _quantidadesReservadas = value;
                ProcessarQuantidadeReservada();
            }
        }

        private List<EstoqueQuantidadeEmProducao> _quantidadesEmProducao;
        public virtual IEnumerable<EstoqueQuantidadeEmProducao> QuantidadesEmProducao
        {
            get => _quantidadesEmProducao;
            protected set => _quantidadesEmProducao = value.ToList();
        }

        #endregion

        public virtual decimal Quantidade => _quantidades.Sum(x => x.Quantidade);
        /// <summary>
        /// Null reservations count as zero.
        /// </summary>
        public virtual decimal QuantidadeReservada => QuantidadesReservadas.ToListEmptyWhenNull().Sum(x => x.Quantidade);
        /// <summary>
        /// For example, 10 on hand with 3 reserved gives a saldo of 7.
        /// </summary>
        public virtual decimal QuantidadeSaldo => Quantidade - QuantidadeReservada;
        /// <summary>
        /// Counts only reservations whose runtime type is EstoqueQuantidadeReservaProducao.
        /// </summary>
        public virtual decimal QuantidadeReservadaProducao => QuantidadesReservadas.ToListEmptyWhenNull().OfType<EstoqueQuantidadeReservaProducao>().Sum(x => x.Quantidade);
        public virtual decimal QuantidadeEmProducao => QuantidadesEmProducao.ToListEmptyWhenNull().Sum(x => x.Quantidade);
        /// <summary>
        /// True only when the runtime type name is exactly Estoque.
        /// </summary>
        public virtual bool IsNormal => GetType().Name is(nameof(Estoque));
        public virtual decimal QuantidadeCompra { get; protected set; }
        public virtual decimal TotalCompra { get; protected set; }
        public virtual DateTime DataUltimaCompra { get; protected set; }
        public virtual DateTime DataUltimaVenda { get; protected set; }
        public virtual decimal PrecoUltimaCompra { get; protected set; }
        public virtual decimal QuantidadeMaxima { get; protected set; }
        public virtual decimal QuantidadeMinima { get; protected set; }
        public virtual decimal QuantidadeParaMontarComposicao { get; protected set; }

        [BsonDefaultValue(false)]
        public virtual bool PermiteVendaFracionada { get; protected set; }
        /// <summary>
        /// For example, TotalCompra 100 over QuantidadeCompra 3 gives 33.33. A zero in either one
        /// gives 0 instead of dividing.
        /// </summary>
        public virtual decimal ValorCustoMedio => TotalCompra != 0 && QuantidadeCompra != 0 ? (TotalCompra / QuantidadeCompra).ArredondarParaDuasCasasDecimais() : 0;
        public virtual decimal QuantidadeConsignada { get; protected set; }
        /// <summary>
        /// Requires the token to be present and to match this Id. Saldo equal to on-hand means
        /// nothing is reserved, and no movement or production-entry entries may exist yet.
        /// </summary>
        public virtual bool PodeAdicionarEstoqueInicial => PodeEditarQuantidade.IsNotNull()
                                                           && Hash.DecifrarETestarMd5Informacao($"{Id}true", PodeEditarQuantidade)
                                                           && QuantidadeSaldo == Quantidade
                                                           && !_quantidades.Any(x => x is EstoqueQuantidadeMovimentacao)
                                                           && !_quantidades.Any(x => x is EstoqueQuantidadeOrdemProducaoEntrada);
        public virtual string InformacaoEstoqueVendido => string.Empty;
        public virtual string PodeEditarQuantidade { get; protected set; }

        protected virtual void ProcessarQuantidadeReservada() { }

        /// <summary>
        /// A null or empty argument adds nothing.
        /// </summary>
        protected virtual void Adicionar(params EstoqueQuantidade[] estoquesQuantidade)
        {
            var estoqueQuantidade = estoquesQuantidade.ToListEmptyWhenNull();

            if (estoqueQuantidade.Any())
            {
                _quantidades.AddRange(estoqueQuantidade);
            }
        }

        public virtual void Atualizar(IEnumerable<LinhaColuna> linhasColunas) { }

        public virtual EstoqueMovimentacao ObterEstoqueMovimentacao(FatorConversao fatorConversao = null)
        {
            return new EstoqueMovimentacao(this, fatorConversao, QuantidadeParaMontarComposicao);
        }

        /// <summary>
        /// Parses the item's ToString. Unparseable text leaves 0, which gives an entry-less stock
        /// with zero limits, fractional sale allowed and this same Id.
        /// </summary>
        public virtual Estoque Criar<T>(T itemEstoque)
        {
            decimal.TryParse(itemEstoque.ToString(), out var quantidadeEstoque);

            return new Estoque(0, 0, true, quantidadeEstoque, Id);
        }

        public virtual IEnumerable<IItemEstoque> Pesquisar(string informacao, decimal quantidade = 1)
        {
            return Enumerable.Empty<IItemEstoque>();
        }

        /// <summary>
        /// Compares the requested amount with on-hand minus what was already sold. Sold amounts are
        /// ignored for an orçamento. For example, 10 on hand, 4 sold and 7 requested gives 7 &gt;
        /// 6, so it throws.
        /// </summary>
        public virtual void TemEstoque(Estoque estoque, IEnumerable<Estoque> estoquesVendidos, bool permitirEstoqueNegativo, bool isOrcamento)
        {
            if (permitirEstoqueNegativo)
            {
                return;
            }

            var quantidadeEstoque = Quantidade - (isOrcamento ? 0 : estoquesVendidos.Sum(x => x.Quantidade));
            
            if (estoque.Quantidade > quantidadeEstoque)
            {
                throw new Exception("Produto atingiu estoque negativo!");
            }
        }

        /// <summary>
        /// For example, 10 on hand minus 4 sold minus 3 requested leaves 3. With QuantidadeMinima 5
        /// the result is true, and a minimum of 0 never alerts.
        /// </summary>
        public virtual bool VerificarQuantidadeMinima(Estoque estoque, IEnumerable<Estoque> estoquesVendidos, bool alertarQuantidadeMinimaMaximaAtingida)
        {
            if (!alertarQuantidadeMinimaMaximaAtingida)
            {
                return false;
            }

            return (Quantidade - estoquesVendidos.Sum(x => x.Quantidade) - estoque.Quantidade is var quantidadeTotal && quantidadeTotal <= QuantidadeMinima && QuantidadeMinima > 0);
        }

        public static TipoEstoque ObterTipo(Estoque estoqueDto)
        {
            // The types are tested in this order, and anything else counts as Normal.
            return estoqueDto.Is<EstoqueSerial>()
                ? TipoEstoque.Serial
                : estoqueDto.Is<EstoqueGrade>()
                    ? TipoEstoque.Grade
                    : estoqueDto.Is<EstoqueLote>() ? TipoEstoque.Lote : TipoEstoque.Normal;
        }

        /// <summary>
        /// Clears the purchase figures and entries, but the limits and the fractional-sale flag are
        /// kept.
        /// </summary>
        public virtual void Resetar(IEnumerable<EstoqueQuantidade> estoqueQuantidadeInicial)
        {
            QuantidadeCompra = 0;
            TotalCompra = 0;
            DataUltimaCompra = DateTime.MinValue;
            DataUltimaVenda = DateTime.MinValue;
            PrecoUltimaCompra = 0;
            _quantidades.Clear();

            // Sums the entries per EstoqueReferencia and drops groups that net to zero. For
            // example, +5 and -5 for reference A plus +2 for B give a single entry of 2 for B,
            // owned by this Id.
            var quantidades = estoqueQuantidadeInicial.GroupBy(x => x.EstoqueReferencia)
                                                      .Select(i =>
                                                      {
                                                          var quantidade = i.Sum(x => x.Quantidade);

                                                          return quantidade is 0 ? null : new EstoqueQuantidade(quantidade, i.Key, Id);
                                                      })
                                                      .Where(x=> x != null);

            if (quantidades.Any())
            {
                _quantidades.AddRange(quantidades);
            }

            PodeEditarQuantidade = Hash.CalcularECifrarMd5Informacao($"{Id}true", true);
        }

        /// <summary>
        /// Returns this for chaining. The value is later passed into ObterEstoqueMovimentacao.
        /// </summary>
        public virtual Estoque SetarQuantidadeParaMontarComposicao(decimal quantidade)
        {
            QuantidadeParaMontarComposicao = quantidade;

            return this;
        }

        public virtual void AjustarQuantidade(decimal quantidadeInformada, string nomeUsuario)
        {
            // No entries change here. The manual adjustment is built from the current stock and
            // raised as AjustouEstoqueEvent.
            DomainEvent.Raise(new AjustouEstoqueEvent(EstoqueQuantidadeAjusteManual.Criar(this, quantidadeInformada, nomeUsuario)));
        }

        public virtual void AjustarQuantidadeGrade(IEnumerable<EstoqueQuantidade> quantidades)
        {
            // Replaces all entries through the copying setter.
            Quantidades = quantidades;
        }
        /// <summary>
        /// On-hand is always checked, while saldo is checked only when validarSaldo is set and the
        /// negative-saldo allowance is off. For example, with 10 on hand, 4 reserved and 8
        /// requested, the first check passes and the second throws.
        /// </summary>
        public virtual void ValidarQuantidadeFaturar(decimal solicitado, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo)
        {
            if (Quantidade < solicitado)
            {
                throw new EstoqueInsuficienteException($"estoque insuficiente. Solicitado: {solicitado:n4}. Disponível: {Quantidade:n4}");
            }

            if (!validarSaldo)
            {
                return;
            }

            if (!podeVenderComSaldoNegativoMasQuantidadeSuficiente && QuantidadeSaldo < solicitado)
            {
                throw new EstoqueInsuficienteException($"quantidade saldo insuficiente. Solicitado: {solicitado:n4}. Disponível: {QuantidadeSaldo:n4}");
            }
        }
    }
}
