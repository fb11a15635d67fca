/*
 * Gathers operation natures into one shared list and turns them into Nop records. Null entries are
 * skipped, and an entry whose Codigo equals one already held is skipped too. Because GetInstance
 * hands every caller the same instance, entries added by any caller remain for later Build calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.DocumentosFiscais
{
    public class NaturezaOperacaoBuilder
    {
        private static NaturezaOperacaoBuilder _naturezaOperacaoBuilder;

        private NaturezaOperacaoBuilder()
        {
            NaturezasOperacao = new List<INaturezaOperacao>();
        }

        public virtual IList<INaturezaOperacao> NaturezasOperacao { get; protected set; }

        public static NaturezaOperacaoBuilder GetInstance()
        {
            // The instance is created on first call and reused afterwards.
            return _naturezaOperacaoBuilder ?? (_naturezaOperacaoBuilder = new NaturezaOperacaoBuilder());
        }

        public virtual NaturezaOperacaoBuilder ComNaturezaOperacao(INaturezaOperacao naturezaOperacao)
        {
            if (naturezaOperacao == null) return this;

            // The first entry added for a given Codigo wins, and later ones are ignored.
            if (NaturezasOperacao.Any(x => x.Codigo.Equals(naturezaOperacao.Codigo))) return this;

            NaturezasOperacao.Add(naturezaOperacao);

            return this;
        }

        public virtual IEnumerable<Nop> Build()
        {
            // Each nature becomes a Nop with its Descricao, its Codigo as text (5102 becomes
            // "5102"), and Estorno set to false.
            return NaturezasOperacao.Select(naturezaOperacao => Nop.Criar().ComDescricao(naturezaOperacao.Descricao).ComCodigo(naturezaOperacao.Codigo.ToString()).ComEstorno(false)).ToListEmptyWhenNull();
        }
    }
}
