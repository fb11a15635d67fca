using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    /// <summary>
    /// Keeps one counter document per bank account, matched by ContaReferencia; Proximo raises it,
    /// ObterContadorAtualNossoNumero reads it and ZerarContador sets it to zero.
    /// </summary>
    public class SequenciaNossoNumeroRepositoryWrite : RepositoryBaseWrite<SequenciaNossoNumero>, ISequenciaNossoNumeroRepositoryWrite
    {
        /// <summary>
        /// Worked example: counter 10, quantidade 5, start 1000 gives counter 15 and returns
        /// 15-5+1+1000 = 1011, reserving 1011..1015. The first call upserts the counter to
        /// quantidade, so the first block starts at the start value plus one.
        /// </summary>
        public long Proximo(IAgenciaBoleto conta, int quantidade)
        {
            //Realiza a operação de incremento de valor no contador, a documentação sugere que deve utilizar a operação direta por ser Inline
            var resultado = Collection.FindOneAndUpdate(
                x => x.ContaReferencia.Equals(conta.Id),
                Builders<SequenciaNossoNumero>.Update.Inc(x => x.Contador, (long)quantidade),
                new FindOneAndUpdateOptions<SequenciaNossoNumero>()
                {
                    IsUpsert = true,
                    ReturnDocument = ReturnDocument.After
                });

            //retorna o primeiro valor da faixa reservada
            return resultado.Contador - quantidade + 1 + conta.SequenciaInicialNossoNumero;
        }

        public long ObterContadorAtualNossoNumero(string contaReferencia)
        {
            // ObjectId.Parse throws on a string that is not a valid ObjectId.
            var variavel = Collection.Find(x => x.ContaReferencia.Equals(ObjectId.Parse(contaReferencia))).FirstOrDefault();
            // An account with no counter document reads as zero, the same as a reset one.
            return variavel == null ? 0 : variavel.Contador;
        }

        public void ZerarContador(string contaReferencia)
        {
            //Zera o valor do contador, criando o registro caso não exista
            Collection.FindOneAndUpdate(
                x => x.ContaReferencia.Equals(ObjectId.Parse(contaReferencia)),
                Builders<SequenciaNossoNumero>.Update.Set(x => x.Contador, 0L),
                new FindOneAndUpdateOptions<SequenciaNossoNumero>()
                {
                    IsUpsert = true,
                    ReturnDocument = ReturnDocument.After
                });
        }
    }
}
