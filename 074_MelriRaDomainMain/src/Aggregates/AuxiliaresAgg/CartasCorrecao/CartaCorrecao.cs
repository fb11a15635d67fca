/*
 * Correction letter that adds an NF-e access key, a correction message and a referenced movement
 * id to the base letter. Updating it validates the message and the user, then lets the base switch
 * the active flag and log a change. It then stores the message, appends another Aguardando history
 * entry and rebuilds the search terms so the message is searchable next to the sequence.
 */
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao
{
    public class CartaCorrecao : CartaCorrecaoBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CartaCorrecao()
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidarCarta(string mensagemCorrecao, string usuario)
        {
            // The message must be 15 to 1000 characters long; otherwise the assertion fails with
            // the formatted invalid-field message.
            AssertionConcern.AssertArgumentLength(mensagemCorrecao, 15, 1000,
                string.Format(Messages.exception_Invalido, nameof(MensagemCorrecao), this.GetType().Name));
            this.Validar(usuario);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AtualizarPesquisas()
        {
            base.AtualizarPesquisas();
            // The base call clears the terms and adds the sequence first, so the message is added
            // beside it rather than replacing it.
            this.AdicionarInformacaoPesquisa(this.MensagemCorrecao);
        }

        public virtual string ChaveAcessoNFe { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual string MensagemCorrecao { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual ObjectId MovimentacaoReferencia { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Atualizar(string descricao, string nomeUsuario, bool ativo)
        {
            // Both checks run before any state changes, so a rejected message or user leaves the
            // letter as it was.
            ValidarCarta(descricao, nomeUsuario);
            Atualizar(nomeUsuario, ativo);
            // The base Atualizar has already rebuilt the search terms with the old message. The
            // AtualizarPesquisas call below refreshes them with this new one.
            MensagemCorrecao = descricao;
            Historicos.Add(HistoricoCartaCorrecao.Criar(nomeUsuario, SituacaoCartaCorrecao.Aguardando, "Alteração", DateTime.Now));
            AtualizarPesquisas();
        }
    }
}
