/*
 * Seeds units of measure for an emitente in two steps, one per event handled. When a Matriz is
 * added, five base units are built and added in one batch without looking at existing data. When
 * an emitente is persisted, the stored units are read and each unit in the static catalogue whose
 * sigla is missing gets added. Both paths share the same write repository. Only the second path
 * consults the read repository.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class UnidadeMedidaHandler : 
        IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>,
        IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        /// <summary>
        /// Shared by both Handle methods.
        /// </summary>
        private readonly IRepositoryBaseWrite<UnidadeMedida> _vRepositoryUnidadeMedidadeWrite;
        /// <summary>
        /// Read only by the emitente-persisted path, for its sigla check.
        /// </summary>
        private readonly IRepositoryRead<UnidadeMedida> _vUnidadeMedidaRepositoryRead;

        /// <summary>
        /// Maps each sigla (the key) to its description. Keys are unique, so the catalogue path
        /// never proposes the same sigla twice. None of these siglas appear in the five base units,
        /// so the two paths do not overlap.
        /// </summary>
        private static readonly Dictionary<string, string> UnidadesMedidas = new Dictionary<string, string>()
        {
            { "1000UN", "Mil Unidades" },
            { "DUZIA", "Dúzia" },
            { "G", "Grama" },
            { "M2", "Metro Quadrado" },
            { "M3", "Metro Cúbico" },
            { "METRO", "Metro(s)" },
            { "PARES", "Par(es)" },
            { "QUILAT", "Quilate" },
            { "TON", "Tonel Metr Líquida" },
            { "PT", "Pote" },
            { "PC", "Peça" },
            { "TB", "Tambor" },
            { "SC", "Saco" },
            { "RL", "Rolo" }
        };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UnidadeMedidaHandler(IRepositoryBaseWrite<UnidadeMedida> repositoryUnidadeMedidadeWrite, IRepositoryRead<UnidadeMedida> unidadeMedidaRepositoryRead)
        {
            _vRepositoryUnidadeMedidadeWrite = repositoryUnidadeMedidadeWrite;
            _vUnidadeMedidaRepositoryRead = unidadeMedidaRepositoryRead;
        }

        /// <summary>
        /// Adds UN, CX, KG, L and H on every call. Existing records are not checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            var unidadesInseridasNaInicializacaoDoEmitente = new List<UnidadeMedida>
            {
                FluentFactory<UnidadeMedidaFactory>.Init().SetarDescricao("Unidade").SetarSigla("UN").Criar(),
                FluentFactory<UnidadeMedidaFactory>.Init().SetarDescricao("Caixa").SetarSigla("CX").Criar(),
                FluentFactory<UnidadeMedidaFactory>.Init().SetarDescricao("Quilograma").SetarSigla("KG").Criar(),
                FluentFactory<UnidadeMedidaFactory>.Init().SetarDescricao("Litro").SetarSigla("L").Criar(),
                FluentFactory<UnidadeMedidaFactory>.Init().SetarDescricao("Hora").SetarSigla("H").Criar()
            };

            // The five base units are written in a single Add call.
            _vRepositoryUnidadeMedidadeWrite.Add(unidadesInseridasNaInicializacaoDoEmitente);
        }

        /// <summary>
        /// Only the event's arrival matters; its contents are ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            InserirUnidadesMedidaPadrao();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InserirUnidadesMedidaPadrao()
        {
            // Snapshot of every stored unit, taken once before the loop.
            IEnumerable<UnidadeMedida> unidadeMedidas = _vUnidadeMedidaRepositoryRead.Find(EntityBaseSpecification<UnidadeMedida>.All());

            foreach (var unidadeMedida in UnidadesMedidas)
            {
                // Missing units are detected by sigla alone, using exact, case-sensitive
                // comparison. A stored "g" would not block adding "G", and a stored "G" with a
                // different description counts as present.
                if (unidadeMedidas.Any(a => a.Sigla == unidadeMedida.Key))
                    continue;

                // Built from the dictionary pair: the key becomes the sigla and the value becomes
                // the description.
                UnidadeMedida umAdicionar = FluentFactory<UnidadeMedidaFactory>.Init().SetarSigla(unidadeMedida.Key).SetarDescricao(unidadeMedida.Value).Criar();

                _vRepositoryUnidadeMedidadeWrite.Add(umAdicionar);
            }
        }
    }
}
