/*
 * Seeds a fixed set of multiplicative conversion factors when a Matriz entity is added. The
 * event's contents are ignored; the handler only uses it as a trigger. It builds every factor
 * through the fluent factory and hands the whole list to the write repository in one call.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Handles only the after-add event for Matriz, so the factors are created once per Matriz
    /// addition.
    /// </summary>
    [DoNotVirtualize]
    public class FatorConversaoHandler :
        IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>
    {
        /// <summary>
        /// Write-only repository; this handler never reads existing factors.
        /// </summary>
        private readonly IRepositoryBaseWrite<FatorConversao> _vFatorConversaorepositoryWrite;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FatorConversaoHandler(IRepositoryBaseWrite<FatorConversao> fatorConversaoRepositoryWrite)
        {
            _vFatorConversaorepositoryWrite = fatorConversaoRepositoryWrite;
        }

        /// <summary>
        /// No existing records are read before adding, so each call adds all eleven factors again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            // Each entry pairs a description with a factor and multiplication set to true. For
            // example, the fourth entry stores factor 10 under "Multiplica por 10".
            var listFatoresConversaoPadrao = new List<FatorConversao>
            {
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 2").SetarMultiplicacao(true).SetarFator(2).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 4").SetarMultiplicacao(true).SetarFator(4).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 6").SetarMultiplicacao(true).SetarFator(6).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 10").SetarMultiplicacao(true).SetarFator(10).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 12").SetarMultiplicacao(true).SetarFator(12).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 15").SetarMultiplicacao(true).SetarFator(15).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 18").SetarMultiplicacao(true).SetarFator(18).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 20").SetarMultiplicacao(true).SetarFator(20).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 24").SetarMultiplicacao(true).SetarFator(24).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 50").SetarMultiplicacao(true).SetarFator(50).Criar(),
                FluentFactory<FatorConversaoFactory>.Init().SetarDescricao("Multiplica por 100").SetarMultiplicacao(true).SetarFator(100).Criar()
            };

            // The whole list goes to the repository in a single Add call rather than one call per
            // factor.
            _vFatorConversaorepositoryWrite.Add(listFatoresConversaoPadrao);
        }
    }
}
