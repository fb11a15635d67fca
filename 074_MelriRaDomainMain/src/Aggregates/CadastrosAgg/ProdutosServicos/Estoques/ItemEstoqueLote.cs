/*
 * A stock item tracked by lot, holding a lot number, manufacturing and expiry dates and a history
 * of block/unblock records. The most recent history record decides whether the lot is blocked. The
 * constructor validates the number and manufacturing date, then loads the history through
 * ProcessarHistorico, which Atualizar also reuses when copying another lot's values.
 * VerificarAlteracoes detects edits by comparing dates by day, the number and the history size.
 * Criar and CriarItemComFatorConversao build new lot items from this one, and
 * ValidarQuantidadeFaturar checks a requested quantity against stock and balance.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public partial class ItemEstoqueLote : ItemEstoque, IItemEstoqueLote
    {
        /// <summary>
        /// Backing store for the history; the public property returns it sorted newest first by
        /// Data.
        /// </summary>
        private List<HistoricoLote> _motivosBloqueioDesbloqueio;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemEstoqueLote(string numero, DateTime dataFabricacao, DateTime dataValidade, decimal quantidade, IEnumerable<HistoricoLote> motivosBloqueioDesbloqueio, MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(quantidade, id)
        {
            // Created up front because ProcessarHistorico returns early on null or empty input,
            // which would otherwise leave the list null.
            _motivosBloqueioDesbloqueio = new List<HistoricoLote>();

            // The number must be 1 to 30 characters long; the expiry date is not validated here.
            AssertionConcern.AssertArgumentLength(numero, 1, 30, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
            AssertionConcern.AssertArgumentNotEquals(dataFabricacao, DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataFabricacao", GetType().Name));

            Numero = numero;
            DataFabricacao = dataFabricacao;
            DataValidade = dataValidade;

            ProcessarHistorico(motivosBloqueioDesbloqueio);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ItemEstoqueLote()
        {
        }


        public virtual string Numero { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual DateTime DataFabricacao { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual DateTime DataValidade { get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        /// <summary>
        /// Takes the Bloqueado flag of the first record in the newest-first ordering, so the latest
        /// record wins; no records or a null list gives false.
        /// </summary>
        public virtual bool Bloqueado => (MotivosBloqueioDesbloqueio?.FirstOrDefault()?.Bloqueado).GetValueOrDefault();
        public virtual IEnumerable<HistoricoLote> MotivosBloqueioDesbloqueio { get => _motivosBloqueioDesbloqueio?.OrderByDescending(x => x.Data); [MethodImpl(MethodImplOptions.NoInlining)] protected set => _motivosBloqueioDesbloqueio = value.ToList(); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ProcessarHistorico(IEnumerable<HistoricoLote> historicos)
        {
            var listaHistorico = historicos.ToListEmptyWhenNull();

            // Empty or null input keeps the current history instead of clearing it, so Atualizar
            // from an item without records leaves existing records in place.
            if (!listaHistorico.Any()) return;

            if (_motivosBloqueioDesbloqueio.IsNull()) _motivosBloqueioDesbloqueio = new List<HistoricoLote>();

            // Replaces the whole history rather than appending, so repeated calls do not duplicate
            // records.
            _motivosBloqueioDesbloqueio.Clear();
            _motivosBloqueioDesbloqueio.AddRange(listaHistorico);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool VerificarAlteracoes(IItemEstoqueLote itemBase)
        {
            if (itemBase.IsNull()) return false;

            // Only the day part is compared, so 10:00 and 15:00 on the same date count as
            // unchanged.
            var dataFabricacao = DataFabricacao.Date;

            if (!dataFabricacao.Equals(itemBase.DataFabricacao.Date)) return true;

            var dataValidade = DataValidade.Date;

            if (!dataValidade.Equals(itemBase.DataValidade.Date)) return true;

            if (!itemBase.Numero.Equals(Numero)) return true;

            var countMotivosBloqueioDesbloqueioItemBase = itemBase.MotivosBloqueioDesbloqueio?.Count();
            var countMotivosBloqueioDesbloqueio = MotivosBloqueioDesbloqueio?.Count();

            // Only the record counts are compared, so two histories of equal size count as
            // unchanged; two null histories also compare equal.
            if (countMotivosBloqueioDesbloqueioItemBase != countMotivosBloqueioDesbloqueio) return true;

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Atualizar(IItemEstoqueLote item)
        {
            if (item.IsNull()) return;

            DataFabricacao = item.DataFabricacao;
            DataValidade = item.DataValidade;
            Numero = item.Numero;

            ProcessarHistorico(item.MotivosBloqueioDesbloqueio);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.IItemEstoque CriarItemComFatorConversao(ItemEstoqueLote itemEstoqueLoteNormal, FatorConversao fatorConversao)
        {
            // The new item gets the parent stock reference of the source item, not of this
            // instance.
            return new ItemEstoqueLote(itemEstoqueLoteNormal, fatorConversao).SetarReferenciaParent(itemEstoqueLoteNormal.EstoqueReferenciaParent);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ObterInformacoesAdicionaisProduto()
        {
            // Additional product text is produced only when quantity entries exist; otherwise an
            // empty string is returned.
            if (Quantidades.Any())
                return ($"Lote:{Numero} Fab.:{DataFabricacao.FormatarData(Infrastructure.Crosscutting.Enum.FormatoData.apenasData)} Val.: {DataValidade.FormatarData(Infrastructure.Crosscutting.Enum.FormatoData.apenasData)}: {Quantidade:n2}; ");

            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IItemEstoque Criar<T>(T value)
        {
            // The copy keeps this lot's Id, number, dates and history; only the quantity comes
            // from ObterQuantidade(value).
            return new ItemEstoqueLote(Numero, DataFabricacao, DataValidade, ObterQuantidade(value), MotivosBloqueioDesbloqueio, Id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToDescricao() => $"Lote nº {Numero}";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ValidarQuantidadeFaturar(decimal solicitado, bool podeVenderComSaldoNegativoMasQuantidadeSuficiente, bool validarSaldo)
        {
            // The total quantity check always runs first, regardless of the two flags.
            if (Quantidade < solicitado)
                throw new EstoqueInsuficienteException($"{ToDescricao()} estoque insuficiente. Solicitado: {solicitado:n4}. Disponível: {Quantidade:n4}");

            if (validarSaldo)
            {
                // Example: Quantidade 10, QuantidadeSaldo 4, solicitado 6 passes the first check
                // but fails here, then returns quietly if selling with a short balance is allowed,
                // else throws.
                if (QuantidadeSaldo < solicitado)
                {
                    if (podeVenderComSaldoNegativoMasQuantidadeSuficiente)
                        return;

                    throw new EstoqueInsuficienteException($"{ToDescricao()} quantidade saldo insuficiente. Solicitado: {solicitado:n4}. Disponível: {QuantidadeSaldo:n4}");
                }
            }
        }
    }
}
