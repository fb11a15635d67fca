/*
 * Rebuilds the search-information fields stored on payment installment documents in MongoDB, with
 * one pass over the collection per method. Each pass reads installments, calls a domain method on
 * each one and writes the result back with the base class Update, one document at a time. Passes
 * that need person data first load every referenced person in a single GetIn query by id, then
 * hand that set to Preencher.
 */
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class ParcelaPagamentoRepositoryWrite :
        RepositoryWrite<ParcelaPagamento>,
        IParcelaPagamentoRepositoryWrite
    {
        /// <summary>
        /// Used here only to look up the people that installments reference.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public ParcelaPagamentoRepositoryWrite(IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public void AdicionarValorInformacoesPesquisaParcela()
        {
            // Every stored installment is processed. The result of
            // AdicionarValorInformacaoPesquisa is cast through object, so a result that is not a
            // ParcelaPagamento throws InvalidCastException.
            var parcelas = GetCollection<ParcelaPagamento>().AsQueryable().ToEnumerable();
            foreach (var parcela in parcelas)
            {
                Update((ParcelaPagamento)(object)parcela.AdicionarValorInformacaoPesquisa());
            }
        }

        public void AdicionarFantasiaInformacoesPesquisaParcela()
        {
            var parcelas = GetCollection<ParcelaPagamento>().AsQueryable().ToEnumerable();
            var pessoasIds = parcelas.Select(x => x.PessoaReferencia);
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasIds);

            foreach (var parcela in parcelas)
            {
                parcela.Preencher(pessoas);
                // Value and fantasia fields are each written by their own Update call, so every
                // installment is written twice in this pass.
                Update((ParcelaPagamento)(object)parcela.AdicionarValorInformacaoPesquisa());
                Update((ParcelaPagamento)(object)parcela.AdicionarFantasiaInformacaoPesquisa());
            }
        }

        public void AdicionarReferenciaInformacoesPesquisaParcela()
        {
            // Matches only documents with no Referencia field, so a rerun skips installments
            // already handled; ToList loads them all before any update.
            var filter = Builders<ParcelaPagamento>.Filter.Exists(x => x.Referencia, false);
            var parcelas = GetCollection<ParcelaPagamento>().Find(filter).ToList();

            foreach (var parcela in parcelas)
            {
                parcela.SetarReferencia();
                Update((ParcelaPagamento)(object)parcela.AdicionarReferenciaInformacaoPesquisa());
            }
        }
		
		public void RecriarInformacoesPesquisaParcela()
        {
            var parcelas = GetCollection<ParcelaPagamento>().AsQueryable().ToEnumerable();
            var pessoasIds = parcelas.Select(x => x.PessoaReferencia);
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasIds);

            foreach (var parcela in parcelas)
            {
                // Gives Preencher the people loaded above before the search information is
                // rebuilt.
                parcela.Preencher(pessoas);
				Update((ParcelaPagamento)(object)parcela.RecriarInformacoesPesquisa());
            }
        }
    }
}
