using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes
{
    /// <summary>
    /// Resultado da apuração de UM item dentro de UMA cotação.
    ///
    /// Guarda o fornecedor vencedor do item junto com o custo comparável e o preço unitário dele, e as parcelas que
    /// compuseram esse custo, em <see cref="Parcelas"/>.
    ///
    /// <see cref="DecisaoManual"/> marca que o comprador escolheu um fornecedor diferente do que a apuração apontou, e
    /// <see cref="JustificativaDecisao"/> guarda o porquê, obrigatoriamente nesse caso.
    /// </summary>
    public class ApuracaoItem
    {
        private List<ParcelaCustoApuracao> _parcelas;

        /// <summary>Construtor da persistência — estado vem do banco.</summary>
        public ApuracaoItem()
        {
            // Starts with an empty list so an item loaded from the database without parcels still
            // returns an empty collection from Parcelas, never null.
            _parcelas = new List<ParcelaCustoApuracao>();
        }

        /// <summary>
        /// Monta o resultado da apuração de um item. Lança se faltar o item apurado ou se uma decisão manual vier sem
        /// justificativa.
        /// </summary>
        /// <param name="itemCotacaoReferencia">Item apurado dentro da cotação.</param>
        /// <param name="participanteVencedorReferencia">Fornecedor vencedor; vazio quando não há vencedor para o item.</param>
        /// <param name="custoComparavel">Custo comparável do vencedor.</param>
        /// <param name="precoUnitario">Preço unitário do vencedor, guardado à parte do custo comparável.</param>
        /// <param name="parcelas">Composição do custo do vencedor.</param>
        /// <param name="decisaoManual">Marca que o comprador escolheu um fornecedor diferente do apontado pela apuração.</param>
        /// <param name="justificativaDecisao">Obrigatória quando <paramref name="decisaoManual"/> é verdadeiro.</param>
        /// <param name="motivoEscolha">Explicação de por que este fornecedor levou o item; nulo é guardado como texto vazio.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ApuracaoItem(
            ObjectId itemCotacaoReferencia,
            ObjectId participanteVencedorReferencia,
            decimal custoComparavel,
            decimal precoUnitario,
            IEnumerable<ParcelaCustoApuracao> parcelas = null,
            bool decisaoManual = false,
            string justificativaDecisao = null,
            string motivoEscolha = null)
        {
            // The evaluated item is the one required reference. An empty or default id is
            // rejected, while an empty winner is accepted and means no supplier won the item.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(itemCotacaoReferencia), "O item apurado não foi informado.");
            // A manual decision needs a justification with visible text; null, empty or
            // whitespace-only text is rejected. Without a manual decision, the justification is
            // not checked and may stay null.
            AssertionConcern.AssertArgumentFalse(decisaoManual && String.IsNullOrWhiteSpace(justificativaDecisao), "Informe a justificativa ao escolher um fornecedor diferente do apontado pelo sistema.");

            ItemCotacaoReferencia = itemCotacaoReferencia;
            // The winner is stored as given, without validation. PossuiVencedor derives from this
            // value, so an empty id here yields false.
            ParticipanteVencedorReferencia = participanteVencedorReferencia;
            CustoComparavel = custoComparavel;
            PrecoUnitario = precoUnitario;
            DecisaoManual = decisaoManual;
            JustificativaDecisao = justificativaDecisao;
            // Unlike the justification, the reason for the choice is normalized, so MotivoEscolha
            // is never null after this constructor.
            MotivoEscolha = HelperString.ToStringEmptyWhenNull(motivoEscolha);
            Parcelas = HelperIEnumerable.ToListEmptyWhenNull(parcelas);
        }

        /// <summary>Item da cotação apurado — referência por Id.</summary>
        public virtual ObjectId ItemCotacaoReferencia { get; protected set; }

        /// <summary>Fornecedor vencedor do item; vazio quando não há vencedor.</summary>
        public virtual ObjectId ParticipanteVencedorReferencia { get; protected set; }

        /// <summary>Custo comparável do vencedor.</summary>
        public virtual decimal CustoComparavel { get; protected set; }

        /// <summary>Preço unitário do vencedor, guardado à parte do custo comparável.</summary>
        public virtual decimal PrecoUnitario { get; protected set; }

        /// <summary>Verdadeiro quando o comprador escolheu fornecedor diferente do apontado pela apuração.</summary>
        public virtual bool DecisaoManual { get; protected set; }

        /// <summary>Motivo da decisão manual; obrigatória quando <see cref="DecisaoManual"/> é verdadeiro.</summary>
        public virtual string JustificativaDecisao { get; protected set; }

        /// <summary>Explicação de por que o vencedor levou o item.</summary>
        public virtual string MotivoEscolha { get; protected set; }

        /// <summary>Composição do custo do vencedor.</summary>
        public virtual IReadOnlyCollection<ParcelaCustoApuracao> Parcelas
        {
            // The getter hands out a fresh list each time rather than the backing field, so
            // callers cannot add to or remove from the stored parcels through this property.
            get => HelperIEnumerable.ToListEmptyWhenNull(_parcelas);
            protected set
            {
                // A null assignment is ignored and the current parcels are kept. This lets the
                // persistence layer skip an absent field without losing the list the parameterless
                // constructor already created.
                if (HelperObject.IsNull(value))
                {
                    return;
                }

                _parcelas = HelperIEnumerable.ToListEmptyWhenNull(value);
            }
        }

        /// <summary>
        /// Verdadeiro quando há fornecedor vencedor para o item; falso quando a referência do vencedor está vazia.
        /// </summary>
        public virtual bool PossuiVencedor => !HelperObjectId.IsDefaultOrEmpty(ParticipanteVencedorReferencia);
    }
}
