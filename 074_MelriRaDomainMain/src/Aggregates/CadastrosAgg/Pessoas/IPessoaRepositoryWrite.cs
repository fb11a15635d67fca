/*
 * Adds targeted updates for Pessoa on top of the generic IRepositoryWrite<Pessoa>. Most members
 * change one value on records picked by key rather than taking a whole Pessoa.
 * AtualizarDataUltimaVendaCliente takes an ObjectId key, while AtualizarCpf takes its key as a
 * string. RecriarInformacoesPesquisaPessoa and AdicionarPropriedadeUtilizarCashback take no
 * arguments, and only the latter returns a Task that callers can await.
 */
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesVendedorCliente;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public interface IPessoaRepositoryWrite : IRepositoryWrite<Pessoa>
    {
        void AtualizarRelacaoVendedorCliente(RelacaoVendedorCliente relacaoVendedorCliente);
        void AtualizarDataUltimaVendaCliente(ObjectId pessoaReferencia, DateTime data);
        void AtualizarCpf(string pessoaReferencia, string cpf);
        void RecriarInformacoesPesquisaPessoa();
        Task AdicionarPropriedadeUtilizarCashback();
        /// <summary>
        /// This and the six members below share one shape: a sequence of ObjectId keys plus a
        /// single value that the call applies to every listed Pessoa.
        /// </summary>
        void AtualizarUtilizarCashback(IEnumerable<ObjectId> pessoas, bool utilizarCashback);
        void AtualizarLimiteCredito(IEnumerable<ObjectId> pessoas, decimal limiteCredito);
        void AtualizarDiaAcerto(IEnumerable<ObjectId> pessoas, int diaAcerto);
        void AtualizarTipoSegmentacao(IEnumerable<ObjectId> pessoas, ObjectId tipoSegmentacaoReferencia);
        void AtualizarIndicadorOperacao(IEnumerable<ObjectId> pessoas, int indicadorOperacao);
        void AtualizarConta(IEnumerable<ObjectId> pessoas, ObjectId contaReferencia);
        void AtualizarCodigoEspeciePagamento(IEnumerable<ObjectId> pessoas, int codigoEspeciePagamento);
    }
}
