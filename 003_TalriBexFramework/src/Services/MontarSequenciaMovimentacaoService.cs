/*
 * Builds persistent movement-sequence wrappers from converted records and saves them.
 * MontarListaSequenciasMovimentacao fetches the records through the app service and converts each
 * one on a background task. Each conversion pairs the record's Id and numeric Tipo with an entity
 * built by SequenciaMovimentacaoProjection. SalvarListaSequenciasMovimentacao writes the wrapped
 * entities through the write repository, then passes one SequenciaMovimentacaoDb row per wrapper
 * to CarregarNumeracoes on InformacaoSalva.Init().
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Movimentacoes.Persistents;
using TalriBex.Framework.Projections.Movimentacoes;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SequenciaMovimentacaoConversor = TalriBex.Framework.Models.Movimentacoes.SequenciaMovimentacaoConversao;
using SequenciaMovimentacaoEntity = MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes.SequenciaMovimentacao;
using SequenciaMovimentacao = TalriBex.Framework.Models.Movimentacoes.Persistents.PersistentSequenciaMovimentacao<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes.SequenciaMovimentacao>;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Services
{
    public class MontarSequenciaMovimentacaoService : IMontarSequenciaMovimentacaoService
    {
        private readonly ISequenciaMovimentacaoAppService _sequenciaMovimentacaoAppService;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        public MontarSequenciaMovimentacaoService(ISequenciaMovimentacaoAppService sequenciaMovimentacaoAppService, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite)
        {
            _sequenciaMovimentacaoAppService = sequenciaMovimentacaoAppService;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
        }

        /// <summary>
        /// Hands the whole conversion of one record to SequenciaMovimentacaoProjection; only
        /// RetornaSequenciaMovimentacao calls it.
        /// </summary>
        private SequenciaMovimentacaoEntity RetornaObjetoSequenciaMovimentacao(SequenciaMovimentacaoConversor sequenciaMovimentacaoConversao)
        {
            return SequenciaMovimentacaoProjection.RetornarSequenciaMovimentacao(sequenciaMovimentacaoConversao);
        }

        public async Task<IEnumerable<SequenciaMovimentacao>> MontarListaSequenciasMovimentacao()
        {
            IEnumerable<SequenciaMovimentacaoConversor> sequenciasMovimentacoes;
            IEnumerable<SequenciaMovimentacao> sequenciasMovimentacoesDomain = Enumerable.Empty<SequenciaMovimentacao>();
            sequenciasMovimentacoes = await _sequenciaMovimentacaoAppService.ObterListaSequenciasMovimentacoes();

            // The Select runs inside a Task.Factory.StartNew task, and ToList forces every
            // conversion to finish there. The awaited result is therefore a complete list, and an
            // empty fetch yields an empty list.
            await Task.Factory.StartNew(() =>
            {
                sequenciasMovimentacoesDomain = sequenciasMovimentacoes.Select(RetornaSequenciaMovimentacao).ToList();
            });

            return sequenciasMovimentacoesDomain;
        }

        public async Task SalvarListaSequenciasMovimentacao(IEnumerable<SequenciaMovimentacao> sequencias)
        {
            // A null argument makes Any throw, and an empty one returns with no write and no
            // record. The input is enumerated here and again by each Select below.
            if (!sequencias.Any()) return;

            // This is awaited before the record step, so rows are loaded only after the add
            // completes, and none are loaded if it throws.
            await _sequenciaMovimentacaoRepositoryWrite.AddAsync(sequencias.Select(p => p.Obj).ToList());

            InformacaoSalva.Init().CarregarNumeracoes(sequencias.Select(persistent => new SequenciaMovimentacaoDb(persistent.Obj.Id.ToString(), persistent.Identificador, persistent.TipoSequenciaMovimentacao)).ToList());
        }

        /// <summary>
        /// Tipo is cast to int for the wrapper. The wrapper's Id comes from the converted record,
        /// which is separate from the entity's own Id used when saving.
        /// </summary>
        private SequenciaMovimentacao RetornaSequenciaMovimentacao(SequenciaMovimentacaoConversor sequenciaMovimentacaoConversao)
        {
            return new SequenciaMovimentacao(sequenciaMovimentacaoConversao.Id, (int)sequenciaMovimentacaoConversao.Tipo, RetornaObjetoSequenciaMovimentacao(sequenciaMovimentacaoConversao));
        }
    }
}
