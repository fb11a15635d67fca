/*
 * Creates default financial accounts when companies are added. When a Matriz is added, the handler
 * makes sure the cash-book account exists and creates it with the fixed LivroCaixa Id and
 * description if it is missing. When a Filial is added, the write repository starts the branch's
 * balance.
 */
using System;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class ContaHandler : 
        IDomainEventHandler<DepoisAdicionarEntityEvent<Matriz>>,
        IDomainEventHandler<DepoisAdicionarEntityEvent<Filial>>
    {
        private readonly IContaRepositoryWrite _contaRepositoryWrite;
        private readonly IContaRepositoryRead _contaRepositoryRead;

        public ContaHandler(IContaRepositoryWrite contaRepositoryWrite,
                            IContaRepositoryRead contaRepositoryRead)
        {
            _contaRepositoryWrite = contaRepositoryWrite;
            _contaRepositoryRead = contaRepositoryRead;
        }

        public void Handle(DepoisAdicionarEntityEvent<Matriz> domainEvent)
        {
            try
            {
                // The returned account is ignored, because this call only checks whether the
                // account exists and signals that it is missing by throwing.
                _contaRepositoryRead.ObterContaLivroCaixa();
            }
            catch (Exception ex)
            {
                // Absence is detected by matching "Livro caixa" in the exception message. Only
                // that case creates the account, and any other failure is rethrown unchanged.
                if (ex.Message.Contains("Livro caixa"))
                    _contaRepositoryWrite.Add(FluentFactory<ContaFactory>.Init()
                                                                         .SetarId(LivroCaixa.Id)
                                                                         .SetarDescricao(LivroCaixa.Descricao)
                                                                         .Criar());
                else
                    throw;
            }
        }

        public void Handle(DepoisAdicionarEntityEvent<Filial> domainEvent)
        {
            // Passes the new branch entity to IniciarSaldo, and no existence check is made first.
            _contaRepositoryWrite.IniciarSaldo(domainEvent.Entity);
        }
    }
}
