/*
 * Saves person (Pessoa) records to MongoDB on top of the generic write repository. Adding or
 * updating a Fisica that has a Vendedor without a positive internal code first draws the next
 * value from a shared sequence document keyed by the Vendedor type name. AtualizarCpf and
 * RecriarInformacoesPesquisaPessoa reload stored people and resave them through Update, so that
 * code step runs again for them. Most other methods send a single field update straight to the
 * collection, often to a list of ids at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesVendedorCliente;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class PessoaRepositoryWrite : RepositoryWrite<Pessoa>, IPessoaRepositoryWrite
    {
        /// <summary>
        /// The seller code is assigned before delegating, so the inserted document already carries
        /// it.
        /// </summary>
        public override void Add(Pessoa entity)
        {
            AdicionarCodigoVendedor(entity);
            base.Add(entity);
        }

        private void AdicionarCodigoVendedor(Pessoa entity)
        {
            HelperObject.ToDo<Fisica>(entity, fisica =>
            {
                // A person with no Vendedor, or whose code is already above zero, is left alone,
                // so saving the same person again never uses up a sequence number. A code of zero
                // or less gets a new one.
                if (HelperObject.IsNull(fisica.Vendedor) || fisica.Vendedor.CodigoInterno > 0)
                    return;

                // The increment runs atomically on the server, and the document is returned after
                // the change. With IsUpsert, a missing sequence document is created, so the first
                // seller gets 1. A counter at 41 returns 42.
                var sequencia = GetCollection<Sequencia, string>()
                    .FindOneAndUpdate(x => x.Id.Equals(typeof(Vendedor).Name), Builders<Sequencia>.Update.Inc(x => x.Contador, 1L), new FindOneAndUpdateOptions<Sequencia>() { IsUpsert = true, ReturnDocument = ReturnDocument.After });

                fisica.Vendedor.SetarCodigoInterno(sequencia.Contador);

            });
        }

        /// <summary>
        /// Each person is added one at a time rather than in a bulk insert, so every one goes
        /// through the seller-code step.
        /// </summary>
        public override void Add(IEnumerable<Pessoa> entities)
        {
            foreach (var pessoa in entities)
            {
                Add(pessoa);
            }
        }

        public override void Update(Pessoa entity)
        {
            // A stored person who gains a Vendedor gets a code when updated.
            AdicionarCodigoVendedor(entity);
            base.Update(entity);
        }

        public void AtualizarRelacaoVendedorCliente(RelacaoVendedorCliente relacaoVendedorCliente)
        {
            // Removal runs before assignment, so a client listed in both ClientesRemover and
            // Clientes ends up linked to the Vendedor. Removed clients get ObjectId.Empty as their
            // reference, and an empty list skips its database call.
            if (relacaoVendedorCliente.ClientesRemover.Any())
            {
                this.Collection.UpdateMany(
                    Builders<Pessoa>.Filter.In(x => x.Id, relacaoVendedorCliente.ClientesRemover.Select(x => x.Id)),
                    Builders<Pessoa>.Update.Set(x => x.Cliente.VendedorReferencia, ObjectId.Empty));
            }

            if (relacaoVendedorCliente.Clientes.Any())
            {
                this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, relacaoVendedorCliente.Clientes.Select(x => x.Id)),
                Builders<Pessoa>.Update.Set(x => x.Cliente.VendedorReferencia, relacaoVendedorCliente.Vendedor.Id));
            }

        }

        public void AtualizarDataUltimaVendaCliente(ObjectId pessoaReferencia, DateTime data)
        {
            // An empty id or DateTime.MinValue is treated as missing, and nothing is written.
            if (pessoaReferencia != ObjectId.Empty && data != DateTime.MinValue)
            {
                this.Collection.UpdateOne(
                    Builders<Pessoa>.Filter.Eq(x => x.Id, pessoaReferencia),
                    Builders<Pessoa>.Update.Set(x => x.Cliente.DataUltimaVenda, data));
            }
        }

        public void AtualizarCpf(string pessoaReferencia, string cpf)
        {
            // Blank arguments are ignored without any error.
            if (string.IsNullOrWhiteSpace(pessoaReferencia) || string.IsNullOrWhiteSpace(cpf))
                return;

            // The person is saved through Update, so the seller-code step runs here as well.
            var pessoa = this.GetCollection<Pessoa>().Find(x => x.Id.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia))).FirstOrDefault();
            Update(pessoa.AtualizarCpf(cpf));
        }

        public void RecriarInformacoesPesquisaPessoa()
        {
            // Every document in the collection is streamed and rewritten with its own Update call,
            // so the cost grows with the number of people.
            var pessoas = GetCollection<Pessoa>().AsQueryable().ToEnumerable();
            foreach (var pessoa in pessoas)
            {
                Update(pessoa.RecriarInformacoesPesquisa());
            }
        }

        public Task AdicionarPropriedadeUtilizarCashback()
        {
            // Only documents that have a Cliente but lack GerarCreditoCashback are set to false,
            // and existing values are kept, so running this again changes nothing. With IsUpsert
            // off, no new documents are created.
            return this.Collection.UpdateManyAsync(
                Builders<Pessoa>.Filter.Exists(x => x.Cliente.GerarCreditoCashback, false) & Builders<Pessoa>.Filter.Where(x=> x.Cliente != null),
                Builders<Pessoa>.Update.Set(x => x.Cliente.GerarCreditoCashback, false),
                new UpdateOptions() { IsUpsert = false });
        }

        public void AtualizarUtilizarCashback(IEnumerable<ObjectId> pessoas, bool utilizarCashback)
        {
            // Ids that match no document are skipped, and an empty id list updates nothing.
            this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, pessoas),
                Builders<Pessoa>.Update.Set(x => x.Cliente.GerarCreditoCashback, utilizarCashback));
        }

        public void AtualizarLimiteCredito(IEnumerable<ObjectId> pessoas, decimal limiteCredito)
        {
            this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, pessoas),
                Builders<Pessoa>.Update.Set(x => x.Cliente.LimiteCredito, limiteCredito));
        }

        public void AtualizarDiaAcerto(IEnumerable<ObjectId> pessoas, int diaAcerto)
        {
            this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, pessoas),
                Builders<Pessoa>.Update.Set(x => x.DiaAcerto, diaAcerto));
        }

        public void AtualizarTipoSegmentacao(IEnumerable<ObjectId> pessoas, ObjectId tipoSegmentacaoReferencia)
        {
            this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, pessoas),
                Builders<Pessoa>.Update.Set(x => x.Segmentacao.Tipo.Id, tipoSegmentacaoReferencia));
        }

        public void AtualizarIndicadorOperacao(IEnumerable<ObjectId> pessoas, int indicadorOperacao)
        {
            this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, pessoas),
                Builders<Pessoa>.Update.Set(x => x.IndicadorOperacao, FluentFactory<IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(indicadorOperacao)));
        }

        public void AtualizarConta(IEnumerable<ObjectId> pessoas, ObjectId contaReferencia)
        {
            this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, pessoas),
                Builders<Pessoa>.Update.Set(x => x.Cliente.ContaReferencia, contaReferencia));
        }

        public void AtualizarCodigoEspeciePagamento(IEnumerable<ObjectId> pessoas, int codigoEspeciePagamento)
        {
            this.Collection.UpdateMany(
                Builders<Pessoa>.Filter.In(x => x.Id, pessoas),
                Builders<Pessoa>.Update.Set(x => x.Cliente.CodigoEspeciePagamento, codigoEspeciePagamento));
        }
    }
}
