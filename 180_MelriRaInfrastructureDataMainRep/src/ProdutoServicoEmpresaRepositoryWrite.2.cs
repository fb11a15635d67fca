/*
 * Copies a head office's company-level product and service records to its branches and
 * bulk-updates tax references and change dates on those records in MongoDB. The two replication
 * entry points first find the active head office, then ask for pages of 1000 replicas, starting at
 * page 1, until an empty page comes back. Each page goes to AdicionarProdutosServicosReplicados,
 * which inserts the items in parallel through ExecuteWithDeleteActions. That helper runs the
 * registered undo actions when an insert fails and turns MongoDB duplicate-key errors into a
 * readable message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class ProdutoServicoEmpresaRepositoryWrite : RepositoryPafBaseWrite<ProdutoServicoEmpresa>, IProdutoServicoEmpresaRepositoryWrite
    {
        public void ReplicarProdutoServicoEmpresaFilial(Filial filial)
        {
            // Replication stops silently unless an active person is stored whose Cnpj equals the
            // branch's Cnpj with characters stripped and whose state registration number matches
            // the branch's.
            if(GetCollection<Pessoa>().Find(x => x.Ativo && ((Juridica) x).Cnpj == filial.Cnpj.RemoveCaracteresAlfanumerico() && x.Carteira.Ie.Numero.Equals(filial.Carteira.Ie.Numero)).FirstOrDefault().IsNull())
            return;

            var matriz = GetCollection<Pessoa>().Find(x => x.Ativo && x is Matriz)
                .FirstOrDefault();
            var emitenteTributacao = _produtoServicoEmpresaService.ObterEmitenteTributacao(filial);

            // Pages are 1-based. The loop ends on the first page that comes back empty, so page 1,
            // 2, … are fetched until nothing is left.
            var paginaAtual = (short)1;
            do
            {
                var produtosEmpresa = _produtoServicoEmpresaService.Replicar(emitenteTributacao, paginaAtual, 1000, matriz.Id).ToListEmptyWhenNull();
                if (!produtosEmpresa.Any())
                    break;
                else
                {
                    paginaAtual++;

                    AdicionarProdutosServicosReplicados(produtosServicosEmpresa: produtosEmpresa);
                }
            } while (true);
        }

        private void AdicionarProdutosServicosReplicados(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Items are processed concurrently. For each item the product step runs before the
            // service step, and each step has its own undo list.
            Parallel.ForEach(produtosServicosEmpresa, (ProdutoServicoEmpresa produtoServicoEmpresa) =>
            {
                ExecuteWithDeleteActions<Produto>(acoes =>
                {
                    // The as casts yield null when the item is the other subtype, and that null is
                    // passed to the add method as is.
                    AddProdutoEmpresaReplica(produtoServicoEmpresa as ProdutoEmpresa, acoes);
                });

                ExecuteWithDeleteActions<Servico>(acoes =>
                {
                    AddServicoEmpresaFilial(produtoServicoEmpresa as ServicoEmpresa, acoes);
                });
            });
        }

        /// <summary>
        /// The callback gets an empty list to which it can add undo actions while it writes. T is
        /// used only to name the entity in the final error message.
        /// </summary>
        private void ExecuteWithDeleteActions<T>(Action<List<Action>> action)
        {
            var actions = new List<Action>();
            try
            {
                action(actions);
            }
            catch (Exception ex)
            {
                // Undo actions run in the order they were registered, and always before the error
                // is turned into a message.
                foreach (var act in actions)
                {
                    act();
                }
                // E11000 is MongoDB's duplicate-key code. With a "$" in the message, the field
                // name is the text after the last "$", cut at the first "_". For example, "…index:
                // $Codigo_1 dup key…" gives "Codigo".
                AssertionConcern.AssertArgumentFalse(ex.Message.Contains("E11000") && ex.Message.Contains("$"), string.Format(Resources.Messages.exception_Duplicado, ex.Message.Split('$').LastOrDefault()?.Split('_').FirstOrDefault()));
                // Without "$", the name comes from the first space-separated word that contains
                // "_1", cut at "_". For example, "Codigo_1" gives "Codigo".
                AssertionConcern.AssertArgumentFalse(ex.Message.Contains("E11000"),  string.Format(Resources.Messages.exception_Duplicado, ex.Message.Split(' ').FirstOrDefault(x=> x.Contains("_1"))?.Split('_').FirstOrDefault()));
                // Any other failure is rethrown as a generic exception that carries the entity
                // type name and the original message.
                throw new Exception($"Não foi possível adicionar {typeof(T).Name} {ex.Message}");
            }
        }

        public IEnumerable<string> ReplicarProdutos()
        {
            var produtosServicosEmpresa = new List<ProdutoServicoEmpresa>();
            // Active emitters are loaded once. The head office is taken from this list, and the
            // branches are iterated from it too.
            var emitentes = GetCollection<Pessoa>().Find(x => x.Ativo && x is Emitente).ToList();
            var matriz = emitentes.FirstOrDefault(x => x is Matriz);

            var produtoServicoMatriz = GetCollection<ProdutoServicoEmpresa>().Find(x => x.EmpresaReferencia.Equals(matriz.Id)).ToList().Select(x => x.ProdutoServicoReferencia).ToListEmptyWhenNull();

            foreach (Filial filial in emitentes.OfType<Filial>())
            {
                var produtoServicoFilial = _produtoServicoEmpresaRepositoryRead
                    .GetByFields(x => x.EmpresaReferencia.Equals(filial.Id))
                    .Select(x => x.ProdutoServicoReferencia).ToListEmptyWhenNull();

                // Except is a distinct set difference, so each head-office reference appears once.
                // For example, head-office references {A, B, C} and branch references {B} leave
                // {A, C} to replicate to this branch.
                var elementosExistentes = produtoServicoMatriz.Except(produtoServicoFilial).ToListEmptyWhenNull();

                var emitenteTributacao = _produtoServicoEmpresaService.ObterEmitenteTributacao(filial);
                var paginaAtual = (short)1;
                do
                {
                    var produtosEmpresa = Replicar(emitenteTributacao, paginaAtual, 1000, matriz.Id, elementosExistentes).ToListEmptyWhenNull();
                    if (!produtosEmpresa.Any())
                        break;
                    else
                    {
                        paginaAtual++;
                        AdicionarProdutosServicosReplicados(produtosServicosEmpresa: produtosEmpresa);
                        // Every replicated page is kept so the method can report what was created
                        // across all branches.
                        produtosServicosEmpresa.AddRange(produtosEmpresa);
                    }
                } while (true);

            }
            // Lines are sorted by the owning company and formatted as "[companyId]: internalCode -
            // description".
            return produtosServicosEmpresa
                .OrderBy(x => x.EmpresaReferencia)
                .Select(x => $"[{x.EmpresaReferencia}]: {x.ProdutoServico.CodigoInterno} - {x.ProdutoServico.Descricao}").ToListEmptyWhenNull();
        }

        public void AtualizarTributacaoEstadual(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoEstadualReferencia)
        {
            // One UpdateMany sets the field on every document whose Id is in the list. An empty
            // list matches nothing.
            GetCollection<ProdutoEmpresa>().UpdateMany(
                Builders<ProdutoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoEmpresa>.Update.Set(x => x.TributacaoEstadualReferencia, tributacaoEstadualReferencia));
        }

        public void AtualizarAjusteEInformacaoValorProvenienteDocumentoFiscal(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia)
        {
            GetCollection<ProdutoEmpresa>().UpdateMany(
                Builders<ProdutoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoEmpresa>.Update.Set(x => x.AjusteEInformacaoValorProvenienteDocumentoFiscalReferencia, ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia));
        }

        public void AtualizarDataUltimaAlteracaoTributacaoEstadual(IEnumerable<ObjectId> produtosServicosEmpresaReferencia)
        {
            // DateTime.Today stores the current local date with the time set to midnight.
            GetCollection<ProdutoEmpresa>().UpdateMany(
                Builders<ProdutoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoEmpresa>.Update.Set(x => x.DataUltimaAlteracaoTributacaoEstadual, DateTime.Today));
        }

        public void AtualizarDataUltimaAlteracaoTributacaoIbsCbs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia)
        {
            GetCollection<ProdutoEmpresa>().UpdateMany(
                Builders<ProdutoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoEmpresa>.Update.Set(x => x.DataUltimaAlteracaoTributacaoIbsCbs, DateTime.Today));
        }

        public void AtualizarDataUltimaAlteracaoTributacaoIs(IEnumerable<ObjectId> produtosServicosEmpresaReferencia)
        {
            GetCollection<ProdutoEmpresa>().UpdateMany(
                Builders<ProdutoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoEmpresa>.Update.Set(x => x.DataUltimaAlteracaoTributacaoIs, DateTime.Today));
        }

        public void AtualizarTributacaoMunicipal(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoMunicipalReferencia)
        {
            // This targets the collection typed as ServicoEmpresa, because municipal tax applies
            // only to services.
            GetCollection<ServicoEmpresa>().UpdateMany(
                Builders<ServicoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ServicoEmpresa>.Update.Set(x => x.TributacaoMunicipalReferencia, tributacaoMunicipalReferencia));
        }

        public void AtualizarTributacaoFederal(IEnumerable<ObjectId> produtosServicosEmpresaReferencia, ObjectId tributacaoFederalReferencia)
        {
            // This uses the repository's base collection typed as ProdutoServicoEmpresa, so both
            // products and services can receive the federal tax reference.
            Collection.UpdateMany(
                Builders<ProdutoServicoEmpresa>.Filter.In(x => x.Id, produtosServicosEmpresaReferencia),
                Builders<ProdutoServicoEmpresa>.Update.Set(x => x.TributacaoFederalReferencia, tributacaoFederalReferencia));
        }
    }
}
