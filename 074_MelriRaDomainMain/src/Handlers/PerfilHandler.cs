/*
 * Brings stored profiles up to date with restriction versions newer than the stored restriction
 * sequence, after an administrator user is added. The work runs on a thread-pool task, so Handle
 * returns at once and failures are only logged. Inside the task, it reads the current sequence,
 * selects newer versions, loads the profiles, applies each version's restrictions to each profile,
 * saves the profiles and then advances the sequence.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Constants;
using MelriRa.Domain.Main.Events;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class PerfilHandler:
        IDomainEventHandler<DepoisAdicionarEntityEvent<UsuarioAdministrador>>
    {
        private readonly IRepositoryRead<Perfil> _perfilRepositoryRead;
        private readonly IPerfilRepositoryWrite _perfilRepositoryWrite;

        public PerfilHandler(IRepositoryRead<Perfil> perfilRepositoryRead, IPerfilRepositoryWrite perfilRepositoryWrite)
        {
            _perfilRepositoryRead = perfilRepositoryRead;
            _perfilRepositoryWrite = perfilRepositoryWrite;
        }

        public void Handle(DepoisAdicionarEntityEvent<UsuarioAdministrador> domainEvent)
        {
            Task.Run(() =>
            {
                try
                {
                    // 10/06/2019 - Quando um novo usuario foi criado, verificar se as novas restrições foram adicionadas
                    var versaoAtual = _perfilRepositoryWrite.ObterSequenciaVersaoRestricao();

                    // Only entries above the stored sequence are kept; with sequence 2 and entries
                    // 1, 2 and 3, only version 3 is applied.
                    var versoesNovas = ControleVersaoRestricao.Itens.Where(x => x.Versao > versaoAtual);

                    if (!versoesNovas.Any())
                        return;

                    var perfis = _perfilRepositoryRead.Find(EntitySpecification<Perfil>.All()).ToArray();

                    // With no profiles the sequence is not advanced either.
                    if (!perfis.Any())
                        return;

                    foreach (var versao in versoesNovas)
                    {
                        // AdicionarRestricoes returns a profile that replaces the array slot, so
                        // later versions build on earlier ones.
                        for (var index = 0; index<perfis.Length;index++)
                            perfis[index] = perfis[index].AdicionarRestricoes(versao.Restricoes);
                    }

                    _perfilRepositoryWrite.Update(perfis);

                    // Runs only after Update succeeds, so a failed update leaves the sequence
                    // unchanged for the next call.
                    _perfilRepositoryWrite.AtualizarSequenciaVersaoRestricao(ControleVersaoRestricao.Itens.Last().Versao);
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError(e.Message, e);
                }
            });
        }
    }
}
