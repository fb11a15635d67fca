/*
 * Reads and writes cashback credit and debit entries, which share one entity type and one pair of
 * read and write repositories. The two searches filter by entry type and inclusion date and return
 * DTOs newest first. A transfer writes a credit for the destination person and a debit for the
 * origin person for the same amount. The credit's expiry is taken from the first live lot rebuilt
 * from the origin's full entry history, and it is computed before either entry is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services;

public class GestaoCashbackAppService(
    IRepositoryRead<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryRead,
    IRepositoryBaseWrite<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryWrite) : IGestaoCashbackAppService
{
    public async Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarCreditosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity? usuarioIdentity)
    {
        // The credit-type specification is wrapped by the inclusion-date range filter, so both
        // conditions apply in one query.
        var resultado =
            await itemDebitoCreditoCashbackRepositoryRead.FindAsync(
                CashbackSpecification.PorDataInclusao(CashbackSpecification.PorTipoCredito(), dataInicial, dataFinal));

        // Sorting happens in memory after the fetch, descending by DataInclusao, so an entry
        // included on the 10th comes before one included on the 3rd.
        return ItemCreditoDebitoCashbackProjection.ProjectedAsCollection(resultado.OrderByDescending(x => x.DataInclusao));
    }

    public async Task<IEnumerable<ItemCreditoDebitoCashbackDto>> PesquisarDebitosCashbackPorPeriodo(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity? usuarioIdentity)
    {
        // Same query shape as the credit search, but built on the debit-type specification.
        var resultado = await itemDebitoCreditoCashbackRepositoryRead.FindAsync(CashbackSpecification.PorDataInclusao(CashbackSpecification.PorTipoDebito(), dataInicial, dataFinal));

        return ItemCreditoDebitoCashbackProjection.ProjectedAsCollection(resultado.OrderByDescending(x => x.DataInclusao));
    }
        
    public void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto,        IUsuarioIdentity? usuarioIdentity)
    {
        // The origin id is parsed once and reused for the expiry lookup, the credit's origin link
        // and the debit's owner.
        var pessoaOrigemReferencia = HelperObjectId.TryParseReferencia(transferenciaCashbackDto.PessoaOrigemReferencia.Id);

        // Runs before either Add, so the lots are rebuilt only from the origin's existing entries.
        var dataValidade = ObterValidadeCashbackOrigem(pessoaOrigemReferencia);
            
        // The credit belongs to the destination and records the origin. Its description says
        // donated or transferred depending on Doacao. It inherits the origin's lot expiry, or null
        // when the origin has no live lot.
        var itemCredito = new ItemCreditoCashbackTransferencia(
            HelperObjectId.TryParseReferencia(transferenciaCashbackDto.PessoaDestinoReferencia.Id),
            transferenciaCashbackDto.PessoaDestinoReferencia.Nome, transferenciaCashbackDto.Valor,
            pessoaOrigemReferencia,
            transferenciaCashbackDto.Doacao
                ? $"Cashback doado de {transferenciaCashbackDto.PessoaOrigemReferencia.Nome}"
                : $"Cashback transferido de {transferenciaCashbackDto.PessoaOrigemReferencia.Nome}",
            dataValidade);
        
        itemDebitoCreditoCashbackRepositoryWrite.Add(itemCredito);

        // The debit mirrors the credit: it is owned by the origin, points at the destination, uses
        // the same Valor and wording rule, and takes no expiry.
        var itemDebito = new ItemDebitoCashbackTransferencia(pessoaOrigemReferencia,
            transferenciaCashbackDto.PessoaOrigemReferencia.Nome, transferenciaCashbackDto.Valor,
            HelperObjectId.TryParseReferencia(transferenciaCashbackDto.PessoaDestinoReferencia.Id),
            transferenciaCashbackDto.Doacao
                ? $"Cashback doado para {transferenciaCashbackDto.PessoaDestinoReferencia.Nome}"
                : $"Cashback transferido para {transferenciaCashbackDto.PessoaDestinoReferencia.Nome}");


        itemDebitoCreditoCashbackRepositoryWrite.Add(itemDebito);
    }

    /// <summary>
    /// Returns the expiry of the first lot the calculator yields, or null when no lot is live.
    /// </summary>
    private DateTime? ObterValidadeCashbackOrigem(ObjectId pessoaOrigemReferencia)
    {
            // Loads every credit and debit of the origin person, with no date filter, using the
            // synchronous Find. The calculator then rebuilds the lots still alive from that whole
            // history.
            var lotes = CashbackLoteCalculator.ReconstruirLotesVivos(
            itemDebitoCreditoCashbackRepositoryRead.Find(new DirectSpecification<ItemCreditoDebitoCashback>(x => x.PessoaReferencia == pessoaOrigemReferencia))
        );

        var loteMaisAntigo = lotes.FirstOrDefault();

        return loteMaisAntigo?.DataValidade;
    }
}
