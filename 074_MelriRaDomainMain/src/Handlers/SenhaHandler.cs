/*
 * Reacts to fiscal documents being effectuated or cancelled by reading the movement's observation
 * text for a "SENHA" marker and a value after the first '*' and ':' separators. That value is used
 * to find matching Senha records. On effectuation each match gets an effectuated history entry
 * carrying the movement's user name and the batch is updated. On cancellation the matches are
 * deleted. Failures after the separator check are swallowed, so the document operation itself
 * never sees them.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using System;
    using System.Linq;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Senhas;
    using Core.Events;
    using Events.MovimentacoesEv;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Model.Senhas;
    using Infrastructure.Data.Core.Interfaces;

    [DoNotVirtualize]
    public class SenhaHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>, IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IRepositoryBaseWrite<Senha> senhaRepositoryWrite;
        private readonly IRepositoryRead<Senha> senhaRepositoryRead;


        public SenhaHandler(IRepositoryBaseWrite<Senha> senhaRepositoryWrite, IRepositoryRead<Senha> senhaRepositoryRead)
        {
            this.senhaRepositoryWrite = senhaRepositoryWrite;
            this.senhaRepositoryRead = senhaRepositoryRead;
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // The match is case-sensitive, so a lowercase "senha" is ignored. The observation is
            // read through IMovimentacaoObservacao here but cast to Movimentacao later for the
            // user name.
            if (!HelperObject.To<IMovimentacaoObservacao>(domainEvent.Entity).Observacao.Contains("SENHA"))
                return;

            var senhaSegmentada = HelperObject.To<IMovimentacaoObservacao>(domainEvent.Entity).Observacao.Split('*');

            // Without a '*' there is no second segment to parse, so the handler stops before
            // indexing.
            if (senhaSegmentada.Length <= 1) {
                return;
            }

            try
            {
                // For example "PEDIDO*SENHA: 123*X" gives the segment "SENHA: 123", then the
                // pieces "SENHA" and " 123", and the lookup value "123". Segments after the second
                // one are ignored. A segment with no ':' throws IndexOutOfRangeException, which
                // the empty catch absorbs.
                var segundoTrechoSenha = senhaSegmentada[1].Split(':');

                var senhas = senhaRepositoryRead.Find(SenhaSpecification.PorValor(segundoTrechoSenha[1].Trim()));
                    
                foreach (var senha in senhas)
                {
                    senha.AdicionarHistorico(
                        FluentFactory<HistoricoSenhaFactory>.Init()
                            .SetarSituacaoSenha(new Efetivada())
                            .SetarNomeUsuario(HelperObject.To<Movimentacao>(domainEvent.Entity).Historico.NomeUsuario)
                            .SetarObservacao("Senha efetivada").Criar());
                }

                // One Update call covers the whole result set, and it runs even when no Senha
                // matched.
                senhaRepositoryWrite.Update(senhas);
            }
            catch (Exception)
            {
            }
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            if (!HelperObject.To<IMovimentacaoObservacao>(domainEvent.Entity).Observacao.Contains("SENHA"))
                return;

            var senhaSegmentada = HelperObject.To<IMovimentacaoObservacao>(domainEvent.Entity).Observacao.Split('*');

            if (senhaSegmentada.Length <= 1)
                return;

            try
            {
                var segundoTrechoSenha = senhaSegmentada[1].Split(':');

                var retorno = senhaRepositoryRead.Find(SenhaSpecification.PorValor(segundoTrechoSenha[1].Trim()));

                // Delete is only issued when at least one Senha matched the value.
                if (retorno.Any())
                {
                    senhaRepositoryWrite.Delete(retorno);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
