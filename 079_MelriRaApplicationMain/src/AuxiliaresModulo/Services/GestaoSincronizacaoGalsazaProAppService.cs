/*
 * Manages the sales queued for synchronization with GalsazaPro. It lists a company's queue records
 * by inclusion date, puts selected records back into the unsynchronized state, and backfills
 * records for past fiscal documents. The backfill reads the company's concluded or cancelled
 * electronic fiscal documents that carry payments. It compares them with the queue records already
 * in the range through a set of reference-and-cancel keys and adds only the missing ones. A
 * cancelled document yields both a sale record and a cancellation record.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.GestaoSincronizacaoGalsazaPro;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.GalsazaPro;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class GestaoSincronizacaoGalsazaProAppService : IGestaoSincronizacaoGalsazaProAppService
    {
        private readonly IRepositoryRead<VendaSincronizacaoGalsazaPro> _repositoryRead;
        private readonly IRepositoryBaseWrite<VendaSincronizacaoGalsazaPro> _repositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        public GestaoSincronizacaoGalsazaProAppService(IRepositoryRead<VendaSincronizacaoGalsazaPro> repositoryRead,
            IRepositoryBaseWrite<VendaSincronizacaoGalsazaPro> repositoryWrite,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        public async Task<IEnumerable<VendaSincronizacaoGalsazaProDto>> PesquisarPorData(DateTime dataInicial, DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity)
        {
            // The company filter here takes IdEmpresa parsed to an ObjectId, and Parse throws when
            // the string is not a valid ObjectId.
            var registros = await _repositoryRead.FindAsync(
                VendaSincronizacaoGalsazaProSpecifications
                    .PorDataInclusao(
                        VendaSincronizacaoGalsazaProSpecifications.PorEmpresa(ObjectId.Parse(usuarioIdentity.IdEmpresa)),
                        dataInicial, dataFinal));

            return GestaoSincronizacaoGalsazaProProjection.ProjectedAsCollectionDto(registros).OrderByDescending(x => x.Id);
        }

        public void Reenfileirar(IEnumerable<VendaSincronizacaoGalsazaProDto> registros)
        {
            var idsReenfileirar = _repositoryRead
                .GetIn<ObjectId>(x => x.Id, registros.Select(x => HelperObjectId.TryParseReferencia(x.Id)));

            if (!idsReenfileirar.Any())
                return;

            foreach (var registro in idsReenfileirar)
            {
                // Each matching record is switched to not synchronized and saved individually,
                // while ids that match nothing are simply absent from the lookup.
                _repositoryWrite.Update(registro.SetarNaoSincronizado());
            }
        }

        public async Task<int> GerarRetroativas(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentFalse(dataFinal.Date < dataInicial.Date,
                "A data final não pode ser menor que a data inicial.");
            // At most one calendar month is allowed, compared on dates only. Starting on the 10th,
            // the 10th of the next month passes but the 11th is rejected. AddMonths clamps to the
            // month end, so from a 31st the limit is the last day of the following month.
            AssertionConcern.AssertArgumentFalse(dataInicial.Date.AddMonths(1) < dataFinal.Date,
                "O período informado não pode ser maior que 1 mês.");

            var idEmpresa = ObjectId.Parse(usuarioIdentity.IdEmpresa);

            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.PorDataEmissao(
                    MovimentacaoSpecification.PorSituacaoConcluidoOuCancelado(
                        MovimentacaoSpecification.PorTipo<DocumentoFiscalEletronico>(
                            MovimentacaoSpecification.PorEmpresa(EntitySpecification<Movimentacao>.All(),
                                usuarioIdentity.IdEmpresa))), dataInicial, dataFinal));

            // Keeps only the movements that implement IMovimentacaoPagamento, and the list below
            // is built once so the emptiness check and the loop share one materialized sequence.
            movimentacoes = movimentacoes.ToListEmptyWhenNull().Where(x => x is IMovimentacaoPagamento);
            var movimentacoesLista = movimentacoes.ToList();

            // With no qualifying movement the method returns 0 without reading the queue.
            if (!movimentacoesLista.Any())
                return 0;

            var sincronizacoesExistentes = await _repositoryRead.FindAsync(
                VendaSincronizacaoGalsazaProSpecifications
                    .PorDataInclusao(
                        VendaSincronizacaoGalsazaProSpecifications.PorEmpresa(idEmpresa),
                        dataInicial, dataFinal));

            // Existing records become keys made from their Referencia and Cancelada flag, so a
            // movement queued as a sale and one queued as a cancellation are recognised
            // separately.
            var chavesExistentes = new HashSet<string>(
                sincronizacoesExistentes
                    .ToListEmptyWhenNull()
                    .Select(x => ObterChave(x.Referencia, x.Cancelada)));

            var novos = new List<VendaSincronizacaoGalsazaPro>();

            foreach (var movimentacao in movimentacoesLista)
            {
                AdicionarRegistro(novos, chavesExistentes, movimentacao, false);

                // A cancelled movement gets a second record with cancelada set to true, alongside
                // the sale record added just above.
                if (movimentacao.Situacao.Is<Cancelado>())
                    AdicionarRegistro(novos, chavesExistentes, movimentacao, true);
            }

            foreach (var registro in novos)
            {
                _repositoryWrite.Add(registro);
            }

            // The count covers only the records passed to Add in this call, and it is 0 when every
            // key already existed.
            return novos.Count;
        }

        private static void AdicionarRegistro(ICollection<VendaSincronizacaoGalsazaPro> novos,
            HashSet<string> chaves,
            Movimentacao movimentacao,
            bool cancelada)
        {
            // HashSet.Add returns false for a key already present. This skips both records already
            // stored and duplicates made earlier in the same loop, and new keys stay in the set.
            if (!chaves.Add(ObterChave(movimentacao.Id, cancelada)))
                return;

            novos.Add(FluentFactory<VendaSincronizacaoGalsazaProFactory>.Init()
                .SetarReferencia(movimentacao.Id)
                .SetarEmpresaReferencia(movimentacao.EmpresaReferencia)
                .SetarNumero(movimentacao.Numero)
                .SetarData(movimentacao.DataHoraEmissao)
                .SetarCancelada(cancelada)
                .SetarTotal(movimentacao.Total)
                .SetarTipo(movimentacao.Tipo)
                .Criar());
        }

        /// <summary>
        /// For a movement id X the keys are "X|False" and "X|True", since a bool formats as False
        /// or True.
        /// </summary>
        private static string ObterChave(MongoDB.Bson.ObjectId referencia, bool cancelada)
        {
            return $"{referencia}|{cancelada}";
        }
    }
}
