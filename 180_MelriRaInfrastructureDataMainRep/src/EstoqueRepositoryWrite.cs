/*
 * Writes stock records (Estoque) to MongoDB and keeps them in step with a separate collection of
 * stock quantity entries. Most write paths first insert the quantity entries into that collection,
 * then update the owning stock document. That update either increments the matching element of an
 * embedded array through the positional operator or, when no element matches, pushes the entry as
 * a new element. Last purchase and last sale dates are adjusted in the same update, sometimes
 * recomputed from history. Item structure, barcodes, lots and the grid rows and columns are kept
 * in step by separate single-field updates.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Events.IndustriasEv;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
	/// <summary>
	/// Repository for Estoque documents; the base class supplies Collection, GetCollection and the
	/// Add, Update and Delete whole-document operations used here.
	/// </summary>
	public class EstoqueRepositoryWrite : RepositoryBaseWrite<Estoque>, IEstoqueRepositoryWrite
	{
		/// <summary>
		/// Quantity entry collection that the history queries in
		/// ObterUltimoEstoqueQuantidadeMovimentacao read from; the other methods reach the same
		/// collection through GetCollection&lt;EstoqueQuantidade&gt;.
		/// </summary>
		private readonly IMongoCollection<EstoqueQuantidade> _estoqueHistoricoCollection;

		public EstoqueRepositoryWrite()
		{
			this._estoqueHistoricoCollection = base.GetCollection<EstoqueQuantidade>();
		}

		/// <summary>
		/// Returns an action that undoes this insert; a null entity yields a do-nothing action and
		/// writes nothing.
		/// </summary>
		public override Action AddWithDeleteAction(Estoque entity)
		{
			EstoqueRepositoryWrite estoqueRepositoryWrite = this;
			Action action = new Action(() => {
			});
			if (HelperObject.IsNull(entity))
			{
				return action;
			}
			try
			{
				// Order matters: the stock document is written before its quantity entries and
				// grid data, and AtualizarLinhasColunas updates the document by Id, so it must
				// already exist.
				base.Add(entity);
				this.AdicionarQuantidades(entity.Quantidades);
				this.AtualizarLinhasColunas(entity as IEstoqueBase);
			}
			finally
			{
				// The undo action is assigned in a finally block, but if any write above throws,
				// the exception still propagates and the caller never receives it. When run, it
				// deletes every quantity entry whose parent is this stock and then the stock
				// itself.
				action = new Action(() => {
					estoqueRepositoryWrite.GetCollection<EstoqueQuantidade>().DeleteMany(Builders<EstoqueQuantidade>.Filter.Where((EstoqueQuantidade a) => a.EstoqueReferenciaParent == entity.Id), new CancellationToken());
					estoqueRepositoryWrite.Delete(entity);
				});
			}
			return action;
		}

		public override void Update(Estoque entity)
		{
			// The four informational fields are written first and in every case, even when the
			// full replace below is skipped.
			this.UpdateInformacoes(entity);
			// The stored document, not the incoming entity, decides whether the full replace may
			// run. Only while the stored stock still allows initial stock is the document replaced
			// and its quantity history rebuilt.
			if (!base.Collection.Find((Estoque x) => x.Id.Equals(entity.Id), null).FirstOrDefault(new CancellationToken()).PodeAdicionarEstoqueInicial)
			{
				return;
			}
			base.Update(entity);
			// Deleting before inserting keeps the history from holding both the old and the new
			// initial quantities for this stock.
			this.ExcluirQuantidadesParaAtualizarEstoqueInicial(entity);
			this.AdicionarQuantidades(entity.Quantidades);
		}

		/// <summary>
		/// Same sequence as Update(Estoque) without the PodeAdicionarEstoqueInicial check, so the
		/// document and its quantity entries are always replaced.
		/// </summary>
		public void UpdateEstoqueGrade(Estoque entity)
		{
			this.UpdateInformacoes(entity);
			base.Update(entity);
			this.ExcluirQuantidadesParaAtualizarEstoqueInicial(entity);
			this.AdicionarQuantidades(entity.Quantidades);
		}

		/// <summary>
		/// Replaces the whole document only; the quantity entry collection is left untouched.
		/// </summary>
		public void Reset(Estoque entity)
		{
			base.Update(entity);
		}

		/// <summary>
		/// Sets maximum, minimum, fractional sale and search information in one combined atomic
		/// update on the document with this Id; all other fields stay as stored.
		/// </summary>
		public void UpdateInformacoes(Estoque estoque)
		{
			UpdateDefinition<Estoque> updateDefinitions = Builders<Estoque>.Update.Set((Estoque x) => x.QuantidadeMaxima, estoque.QuantidadeMaxima);
			UpdateDefinition<Estoque> updateDefinitions1 = Builders<Estoque>.Update.Set((Estoque x) => x.QuantidadeMinima, estoque.QuantidadeMinima);
			UpdateDefinition<Estoque> updateDefinitions2 = Builders<Estoque>.Update.Set((Estoque x) => x.PermiteVendaFracionada, estoque.PermiteVendaFracionada);
			UpdateDefinition<Estoque> updateDefinitions3 = Builders<Estoque>.Update.Set<IReadOnlyCollection<string>>((Estoque x) => x.InformacoesPesquisa, estoque.InformacoesPesquisa);
			base.Collection.FindOneAndUpdate((Estoque x) => x.Id.Equals(estoque.Id), Builders<Estoque>.Update.Combine(new UpdateDefinition<Estoque>[] { updateDefinitions, updateDefinitions1, updateDefinitions2, updateDefinitions3 }), null, new CancellationToken());
		}

		/// <summary>
		/// Same as UpdateInformacoes, except that the search information comes from the argument
		/// instead of from the stock.
		/// </summary>
		public void UpdateInformacoesEstoqueRelacaoProdutoFornecedor(Estoque estoque, IReadOnlyCollection<string> informacoesPesquisa)
		{
			UpdateDefinition<Estoque> updateDefinitions = Builders<Estoque>.Update.Set((Estoque x) => x.QuantidadeMaxima, estoque.QuantidadeMaxima);
			UpdateDefinition<Estoque> updateDefinitions1 = Builders<Estoque>.Update.Set((Estoque x) => x.QuantidadeMinima, estoque.QuantidadeMinima);
			UpdateDefinition<Estoque> updateDefinitions2 = Builders<Estoque>.Update.Set((Estoque x) => x.PermiteVendaFracionada, estoque.PermiteVendaFracionada);
			UpdateDefinition<Estoque> updateDefinitions3 = Builders<Estoque>.Update.Set<IReadOnlyCollection<string>>((Estoque x) => x.InformacoesPesquisa, informacoesPesquisa);
			base.Collection.FindOneAndUpdate((Estoque x) => x.Id.Equals(estoque.Id), Builders<Estoque>.Update.Combine(new UpdateDefinition<Estoque>[] { updateDefinitions, updateDefinitions1, updateDefinitions2, updateDefinitions3 }), null, new CancellationToken());
		}

		private void ExcluirQuantidadesParaAtualizarEstoqueInicial(Estoque entity)
		{
			base.GetCollection<EstoqueQuantidade>().DeleteMany(Builders<EstoqueQuantidade>.Filter.Where((EstoqueQuantidade a) => a.EstoqueReferenciaParent == entity.Id), new CancellationToken());
		}

		/// <summary>
		/// Inserts the adjustment into the quantity entry collection, then increments the matching
		/// embedded quantity. It calls the increment directly, so no date fields are touched, and
		/// nothing is pushed when no element matches.
		/// </summary>
		public async Task AdicionarQuantidadeVasilhame(EstoqueQuantidadeAjusteVasilhame estoqueQuantidadeMovimentacoes)
		{
			this.GetCollection<EstoqueQuantidade>().InsertOne(estoqueQuantidadeMovimentacoes, null, new CancellationToken());
			await this.AtualizarEstoqueIncrementandoQuantidade(estoqueQuantidadeMovimentacoes, new List<UpdateDefinition<Estoque>>());
		}

		/// <summary>
		/// An empty sequence is skipped because the driver's InsertMany throws on an empty batch.
		/// </summary>
		private void AdicionarQuantidades(IEnumerable<EstoqueQuantidade> quantidades)
		{
			if (quantidades.Any<EstoqueQuantidade>())
			{
				base.GetCollection<EstoqueQuantidade>().InsertMany(quantidades, null, new CancellationToken());
			}
		}

		/// <summary>
		/// Quantity entries are inserted before the current document is read. The lot replace runs
		/// only when the stored stock allows initial stock, is normal, and
		/// ObterEstoqueLoteAtualizado returned a stock.
		/// </summary>
		public async Task Update(EstoqueComposicao estoqueComposicao)
		{
			this.AdicionarQuantidades(estoqueComposicao.Quantidades);
			Estoque estoqueAtual = base.Collection.Find((Estoque x) => x.Id.Equals(estoqueComposicao.Estoque.Id), null).FirstOrDefault(new CancellationToken());
			Estoque estoqueLote = estoqueComposicao.ObterEstoqueLoteAtualizado(estoqueAtual);
			if (estoqueAtual.PodeAdicionarEstoqueInicial && estoqueAtual.IsNormal && HelperObject.IsNotNull(estoqueLote))
			{
				base.Update(estoqueLote);
			}
			// Each composition quantity then goes through AtualizarEstoque one at a time and
			// awaited, so the date lookups see the entries inserted above.
			foreach (EstoqueQuantidadeComposicao estoqueQuantidade in estoqueComposicao.Quantidades)
			{
				await this.AtualizarEstoque(estoqueQuantidade, null);
			}
			// The item structure is synchronised only when a lot stock was produced, whether or
			// not the replace above ran.
			if (HelperObject.IsNotNull(estoqueLote))
			{
				this.UpdateEstrutura(estoqueComposicao.Estoque as IEstoqueBase);
			}
		}

		/// <summary>
		/// Null or empty input returns without writing. Otherwise the reservations go to their own
		/// collection and are then folded into each parent's QuantidadesReservadas array.
		/// </summary>
		public async Task SalvarQuantidadeReservada(IEnumerable<EstoqueQuantidadeReserva> estoqueQuantidadeReservas)
		{
			if (!HelperIEnumerable.ToListEmptyWhenNull<EstoqueQuantidadeReserva>(estoqueQuantidadeReservas).Any<EstoqueQuantidadeReserva>())
			{
				return;
			}
			this.GetCollection<EstoqueQuantidadeReserva>().InsertMany(estoqueQuantidadeReservas, null, new CancellationToken());
			foreach (EstoqueQuantidadeReserva estoqueQuantidadeReserva in estoqueQuantidadeReservas)
			{
				// A null result means no embedded reservation with this EstoqueReferencia exists
				// yet, so the entry is pushed whole instead of incremented.
				Estoque estoque = await this.AtualizarEstoqueIncrementandoQuantidadeReservada(estoqueQuantidadeReserva);
				if (HelperObject.IsNull(estoque))
				{
					await this.AtualizarEstoqueAdicionandoQuantidadeReservada(estoqueQuantidadeReserva);
				}
			}
		}

		/// <summary>
		/// ElementAt(-1) translates to the positional operator, so the Inc targets the array
		/// element matched by the ElemMatch in the filter. ReturnDocument.After makes a successful
		/// match return non-null.
		/// </summary>
		private async Task<Estoque> AtualizarEstoqueIncrementandoQuantidadeReservada(EstoqueQuantidadeReserva estoqueQuantidadeReserva)
		{
			FindOneAndUpdateOptions<Estoque> findOneAndUpdateOption = new FindOneAndUpdateOptions<Estoque>()
			{
				ReturnDocument = ReturnDocument.After
			};
			UpdateDefinition<Estoque> update = Builders<Estoque>.Update.Inc((Estoque x) => x.QuantidadesReservadas.ElementAt<EstoqueQuantidadeReserva>(-1).Quantidade, estoqueQuantidadeReserva.Quantidade);
			FilterDefinition<Estoque> filter = Builders<Estoque>.Filter.And(new FilterDefinition<Estoque>[] { Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => x.Id, estoqueQuantidadeReserva.EstoqueReferenciaParent), Builders<Estoque>.Filter.ElemMatch<EstoqueQuantidadeReserva>((Estoque x) => x.QuantidadesReservadas, (EstoqueQuantidadeReserva a) => a.EstoqueReferencia == estoqueQuantidadeReserva.EstoqueReferencia) });
			return await this.Collection.FindOneAndUpdateAsync<Estoque>(filter, update, findOneAndUpdateOption, new CancellationToken());
		}

		/// <summary>
		/// Pushes the reservation as a new array element. It only runs after the increment found no
		/// matching element.
		/// </summary>
		private async Task AtualizarEstoqueAdicionandoQuantidadeReservada(EstoqueQuantidadeReserva estoqueQuantidadeReserva)
		{
			await this.Collection.FindOneAndUpdateAsync<Estoque>(Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => x.Id, estoqueQuantidadeReserva.EstoqueReferenciaParent), Builders<Estoque>.Update.Push<EstoqueQuantidadeReserva>((Estoque x) => x.QuantidadesReservadas, estoqueQuantidadeReserva), null, new CancellationToken());
		}

		/// <summary>
		/// Every entry is inserted into the history, but only entries with Conversao false change
		/// the stock document. For example, of three entries where one is a conversion, two are
		/// applied.
		/// </summary>
		public async Task Add(IEnumerable<EstoqueQuantidadeMovimentacao> estoqueQuantidadeMovimentacoes)
		{
			this.AdicionarQuantidades(estoqueQuantidadeMovimentacoes);
			foreach (EstoqueQuantidadeMovimentacao estoqueQuantidadeMovimentacao in estoqueQuantidadeMovimentacoes.Where<EstoqueQuantidadeMovimentacao>((EstoqueQuantidadeMovimentacao e) => !e.Conversao))
			{
				// A new update list per entry holds that entry's consignment and average cost
				// increments, so they are not shared between entries.
				List<UpdateDefinition<Estoque>> updateDefinitions = new List<UpdateDefinition<Estoque>>();
				this.AtualizarQuantidadeConsignada(estoqueQuantidadeMovimentacao, updateDefinitions);
				this.AtualizarValoresQueCompoeCustoMedio(estoqueQuantidadeMovimentacao as EstoqueQuantidadeMovimentacaoEntrada, updateDefinitions);
				await this.AtualizarEstoque(estoqueQuantidadeMovimentacao, updateDefinitions);
			}
		}

		/// <summary>
		/// Inserts all entries first, then applies each to its parent stock in sequence with no
		/// extra update definitions.
		/// </summary>
		public async Task MovimentarEstoque(IEnumerable<EstoqueQuantidade> estoquesQuantidade)
		{
			this.AdicionarQuantidades(estoquesQuantidade);
			foreach (EstoqueQuantidade estoqueQuantidade in estoquesQuantidade)
			{
				await this.AtualizarEstoque(estoqueQuantidade, null);
			}
		}

		private void AtualizarQuantidadeConsignada(EstoqueQuantidadeMovimentacao estoqueQuantidadeMovimentacao, List<UpdateDefinition<Estoque>> listaUpdate)
		{
			// Always adds the consigned quantity increment, so a zero QuantidadeConsignada
			// produces an Inc by zero.
			listaUpdate.Add(Builders<Estoque>.Update.Inc((Estoque x) => x.QuantidadeConsignada, estoqueQuantidadeMovimentacao.QuantidadeConsignada));
		}

		/// <summary>
		/// Receives null when the movement is not an entry, because of the as cast in the caller.
		/// Purchase quantity and total grow only for entries flagged CompoeCustoMedio, which feed
		/// the average cost.
		/// </summary>
		private void AtualizarValoresQueCompoeCustoMedio(EstoqueQuantidadeMovimentacaoEntrada estoqueQuantidadeMovimentacaoEntrada, List<UpdateDefinition<Estoque>> listaUpdate)
		{
			if (HelperObject.IsNotNull(estoqueQuantidadeMovimentacaoEntrada) && estoqueQuantidadeMovimentacaoEntrada.CompoeCustoMedio)
			{
				listaUpdate.Add(Builders<Estoque>.Update.Inc((Estoque x) => x.QuantidadeCompra, estoqueQuantidadeMovimentacaoEntrada.Quantidade));
				listaUpdate.Add(Builders<Estoque>.Update.Inc((Estoque x) => x.TotalCompra, estoqueQuantidadeMovimentacaoEntrada.TotalLiquido));
			}
		}

		/// <summary>
		/// Collects the date updates, then tries to increment the existing embedded quantity. If no
		/// document matched, it pushes the entry instead, using the same list of extra updates.
		/// </summary>
		private async Task AtualizarEstoque(EstoqueQuantidade estoqueQuantidade, IEnumerable<UpdateDefinition<Estoque>> lista = null)
		{
			List<UpdateDefinition<Estoque>> listaUpdate = HelperIEnumerable.ToListEmptyWhenNull<UpdateDefinition<Estoque>>(lista);
			await this.AtualizarDataPrecoUltimaCompra(estoqueQuantidade, listaUpdate);
			await this.AtualizarDataUltimaVenda(estoqueQuantidade, listaUpdate);
			Estoque estoque = await this.AtualizarEstoqueIncrementandoQuantidade(estoqueQuantidade, listaUpdate);
			if (HelperObject.IsNull(estoque))
			{
				await this.AtualizarEstoqueAdicionandoQuantidade(estoqueQuantidade, listaUpdate);
			}
		}

		/// <summary>
		/// Only entry movements affect the last purchase fields. A non-positive quantity recomputes
		/// them from history, which already holds the inserted entry. For example, if +10 and -10
		/// share one MovimentacaoReferencia, they net to zero and are ignored, so an earlier
		/// remaining purchase becomes the latest.
		/// </summary>
		private async Task AtualizarDataPrecoUltimaCompra(EstoqueQuantidade estoqueQuantidade, List<UpdateDefinition<Estoque>> listaUpdate)
		{
			EstoqueQuantidadeMovimentacaoEntrada entrada = estoqueQuantidade as EstoqueQuantidadeMovimentacaoEntrada;
			if (HelperObject.IsNull(entrada))
			{
				return;
			}
			if (entrada.Quantidade <= decimal.Zero)
			{
				EstoqueQuantidadeMovimentacaoEntrada ultimaMovimentacao = await this.ObterUltimoEstoqueQuantidadeMovimentacao<EstoqueQuantidadeMovimentacaoEntrada>(estoqueQuantidade.EstoqueReferencia);
				if (HelperObject.IsNotNull(ultimaMovimentacao))
				{
					if (EstoqueRepositoryWrite.DefineUltimaCompra(ultimaMovimentacao.NaturezaOperacao))
					{
						listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.DataUltimaCompra, ultimaMovimentacao.DataEmissao));
						listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.PrecoUltimaCompra, ultimaMovimentacao.PrecoUnitarioLiquido));
					}
				}
				else
				{
					listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.DataUltimaCompra, DateTime.MinValue));
					listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.PrecoUltimaCompra, decimal.Zero));
				}
			}
			else
			{
				// A positive entry updates the fields only for a qualifying operation type, and
				// only when the stored last purchase date is not later than this entry's date.
				if (!EstoqueRepositoryWrite.DefineUltimaCompra(entrada.NaturezaOperacao))
				{
					return;
				}
				if (await this.ContemCompraPosterior(estoqueQuantidade, entrada.DataEmissao))
				{
					return;
				}
				listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.DataUltimaCompra, entrada.DataEmissao));
				listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.PrecoUltimaCompra, entrada.PrecoUnitarioLiquido));
			}
		}

		/// <summary>
		/// Sale dates mirror the purchase logic with the sign inverted: zero or positive quantities
		/// recompute from history, negative ones go through the Max path.
		/// </summary>
		private async Task AtualizarDataUltimaVenda(EstoqueQuantidade estoqueQuantidade, List<UpdateDefinition<Estoque>> listaUpdate)
		{
			EstoqueQuantidadeMovimentacaoSaida saida = estoqueQuantidade as EstoqueQuantidadeMovimentacaoSaida;
			if (HelperObject.IsNull(saida))
			{
				return;
			}
			if (saida.Quantidade >= decimal.Zero)
			{
				EstoqueQuantidadeMovimentacaoSaida ultimaMovimentacao = await this.ObterUltimoEstoqueQuantidadeMovimentacao<EstoqueQuantidadeMovimentacaoSaida>(estoqueQuantidade.EstoqueReferencia);
				if (HelperObject.IsNotNull(ultimaMovimentacao))
				{
					if (EstoqueRepositoryWrite.DefineUltimaVenda(ultimaMovimentacao.NaturezaOperacao))
					{
						listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.DataUltimaVenda, ultimaMovimentacao.DataEmissao));
					}
				}
				else
				{
					listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.DataUltimaVenda, DateTime.MinValue));
				}
			}
			else
			{
				if (!EstoqueRepositoryWrite.DefineUltimaVenda(saida.NaturezaOperacao))
				{
					return;
				}
				// Update.Max writes the date only when it is later than the stored
				// DataUltimaVenda, so out-of-order sales never move the date backwards.
				listaUpdate.Add(Builders<Estoque>.Update.Max((Estoque x) => x.DataUltimaVenda, saida.DataEmissao));
			}
		}

		/// <summary>
		/// Operation types that count as a purchase for the last purchase fields: purchase entry,
		/// received prescription entry and industrialisation.
		/// </summary>
		private static bool DefineUltimaCompra(INaturezaOperacao naturezaOperacao)
		{
			if (naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EntradaPorCompra)
			{
				return true;
			}
			if (naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.EntradaPorReceitaRecebida)
			{
				return true;
			}
			return naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Industrializacao;
		}

		/// <summary>
		/// Operation types that count as a sale for DataUltimaVenda.
		/// </summary>
		private static bool DefineUltimaVenda(INaturezaOperacao naturezaOperacao)
		{
			if (naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.SaidaPorVenda)
			{
				return true;
			}
			if (naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.SaidaPorManifestacaoDestinatario_OperacaoNaoRealizada)
			{
				return true;
			}
			return naturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.SaidaPorOperacaoNaoRealizada;
		}

		/// <summary>
		/// Walks every stock document through a cursor and unconditionally rewrites the three last
		/// movement fields from history, using MinValue or zero when nothing qualifies. It returns
		/// the number of documents processed, including ones whose values did not change.
		/// </summary>
		public async Task<int> RecalcularDatasUltimaMovimentacao()
		{
			int atualizados = 0;
			using (IAsyncCursor<Estoque> cursor = await Collection.Find(Builders<Estoque>.Filter.Empty).ToCursorAsync())
			{
				while (await cursor.MoveNextAsync())
				{
					foreach (Estoque estoque in cursor.Current)
					{
						var ultimaCompra = await ObterUltimaMovimentacaoValida<EstoqueQuantidadeMovimentacaoEntrada>(estoque, DefineUltimaCompra);
						var ultimaVenda = await ObterUltimaMovimentacaoValida<EstoqueQuantidadeMovimentacaoSaida>(estoque, DefineUltimaVenda);
						List<UpdateDefinition<Estoque>> listaUpdate = new List<UpdateDefinition<Estoque>>();
						listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.DataUltimaCompra, HelperObject.IsNull(ultimaCompra) ? DateTime.MinValue : ultimaCompra.DataEmissao));
						listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.PrecoUltimaCompra, HelperObject.IsNull(ultimaCompra) ? decimal.Zero : ultimaCompra.PrecoUnitarioLiquido));
						listaUpdate.Add(Builders<Estoque>.Update.Set((Estoque x) => x.DataUltimaVenda, HelperObject.IsNull(ultimaVenda) ? DateTime.MinValue : ultimaVenda.DataEmissao));
						await Collection.UpdateOneAsync(Builders<Estoque>.Filter.Eq((Estoque x) => x.Id, estoque.Id), Builders<Estoque>.Update.Combine(listaUpdate), null, new CancellationToken());
						atualizados++;
					}
				}
			}
			return atualizados;
		}

		/// <summary>
		/// Looks up the latest non-zero movement of each embedded quantity reference and keeps the
		/// one with the greatest DataEmissao whose operation type passes defineData. On equal dates
		/// the first one found wins. A stock with no quantities returns null.
		/// </summary>
		private async Task<TMovimentacao> ObterUltimaMovimentacaoValida<TMovimentacao>(Estoque estoque, Func<INaturezaOperacao, bool> defineData) where TMovimentacao : EstoqueQuantidadeMovimentacao
		{
			TMovimentacao ultima = null;
			foreach (var item in HelperIEnumerable.ToListEmptyWhenNull<EstoqueQuantidade>(estoque.Quantidades))
			{
				var movimentacao = await ObterUltimoEstoqueQuantidadeMovimentacao<TMovimentacao>(item.EstoqueReferencia);
				if (!HelperObject.IsNull(movimentacao) && defineData(movimentacao.NaturezaOperacao))
				{
					if (HelperObject.IsNull(ultima) || movimentacao.DataEmissao > ultima.DataEmissao)
					{
						ultima = movimentacao;
					}
				}
			}
			return ultima;
		}

		/// <summary>
		/// Reads only DataUltimaCompra of the parent stock. If the stock is missing, the default
		/// DateTime is returned and the comparison gives false.
		/// </summary>
		private async Task<bool> ContemCompraPosterior(EstoqueQuantidade estoqueQuantidade, DateTime dataEmissao)
		{
			var dataUltimaCompra = await this.Collection.Find(Builders<Estoque>.Filter.Eq((Estoque x) => x.Id, estoqueQuantidade.EstoqueReferenciaParent))
				.Project(x => x.DataUltimaCompra)
				.FirstOrDefaultAsync();

			return dataUltimaCompra > dataEmissao;
		}

		/// <summary>
		/// Groups the movements of this reference by MovimentacaoReferencia, sums each group and
		/// drops groups that net to zero. It orders the rest by the date of each group's last item,
		/// newest first, then loads that last item by Id. Any exception during the query yields
		/// null.
		/// </summary>
		private async Task<TMovimentacao> ObterUltimoEstoqueQuantidadeMovimentacao<TMovimentacao>(ObjectId estoqueReferencia) where TMovimentacao : EstoqueQuantidadeMovimentacao
		{
			try
			{
				var estoqueMovimentado = this._estoqueHistoricoCollection.OfType<TMovimentacao>().AsQueryable().Where(x => x.EstoqueReferencia.Equals(estoqueReferencia))
					.GroupBy(x => x.MovimentacaoReferencia, (movimentacaoReferencia, itens) => new { Id = movimentacaoReferencia, Quantidade = itens.Sum(x => x.Quantidade), DataEmissao = itens.Last().DataEmissao, EstoqueQuantidadeMovimentacaoId = itens.Last().Id })
					.Where(x => x.Quantidade != decimal.Zero)
					.OrderByDescending(x => x.DataEmissao)
					.FirstOrDefault();

				if (HelperObject.IsNull(estoqueMovimentado))
				{
					return null;
				}

				return await this._estoqueHistoricoCollection.OfType<TMovimentacao>().Find(x => x.Id.Equals(estoqueMovimentado.EstoqueQuantidadeMovimentacaoId))
					.FirstOrDefaultAsync();
			}
			catch (Exception)
			{
				return null;
			}
		}

		private async Task<Estoque> AtualizarEstoqueIncrementandoQuantidade(EstoqueQuantidade estoqueQuantidade, IEnumerable<UpdateDefinition<Estoque>> listaUpdate)
		{
			FindOneAndUpdateOptions<Estoque> findOneAndUpdateOption = new FindOneAndUpdateOptions<Estoque>()
			{
				ReturnDocument = ReturnDocument.After
			};
			UpdateDefinition<Estoque> incrementoQuantidade = Builders<Estoque>.Update.Inc((Estoque x) => x.Quantidades.ElementAt<EstoqueQuantidade>(-1).Quantidade, estoqueQuantidade.Quantidade);
			// The increment path also writes PodeEditarQuantidade, a value computed from the
			// parent Id followed by the text "false". The push path below does not write it.
			UpdateDefinition<Estoque> podeEditarQuantidade = Builders<Estoque>.Update.Set((Estoque x) => x.PodeEditarQuantidade, Hash.CalcularECifrarMd5Informacao(string.Format("{0}false", estoqueQuantidade.EstoqueReferenciaParent), true));
			// A new list copies the caller's definitions, so the caller's listaUpdate stays free
			// of the Inc. That lets the push fallback reuse it without also incrementing.
			List<UpdateDefinition<Estoque>> updateDefinitions = new List<UpdateDefinition<Estoque>>(listaUpdate) { incrementoQuantidade, podeEditarQuantidade };
			FilterDefinition<Estoque> filter = Builders<Estoque>.Filter.And(new FilterDefinition<Estoque>[] { Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => x.Id, estoqueQuantidade.EstoqueReferenciaParent), Builders<Estoque>.Filter.ElemMatch<EstoqueQuantidade>((Estoque x) => x.Quantidades, (EstoqueQuantidade a) => a.EstoqueReferencia == estoqueQuantidade.EstoqueReferencia) });
			return await this.Collection.FindOneAndUpdateAsync<Estoque>(filter, Builders<Estoque>.Update.Combine(updateDefinitions), findOneAndUpdateOption, new CancellationToken());
		}

		private async Task AtualizarEstoqueAdicionandoQuantidade(EstoqueQuantidade estoqueQuantidade, List<UpdateDefinition<Estoque>> listaUpdate)
		{
			// Here the caller's list is extended in place, so the push is combined with the date
			// and cost updates in a single write.
			listaUpdate.Add(Builders<Estoque>.Update.Push<EstoqueQuantidade>((Estoque x) => x.Quantidades, estoqueQuantidade));
			await this.Collection.FindOneAndUpdateAsync<Estoque>(Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => x.Id, estoqueQuantidade.EstoqueReferenciaParent), Builders<Estoque>.Update.Combine(listaUpdate), null, new CancellationToken());
		}

		/// <summary>
		/// For each item, it pushes the item when absent, then refreshes an existing grade barcode
		/// or lot, and finally the grid rows and columns. A null stock does nothing.
		/// </summary>
		public void UpdateEstrutura(IEstoqueBase estoqueBase)
		{
			if (HelperObject.IsNull(estoqueBase))
			{
				return;
			}
			FilterDefinition<Estoque> filterDefinition = Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => ((EstoqueBase)x).Id, estoqueBase.Id);
			foreach (IItemEstoque iten in estoqueBase.Itens)
			{
				this.AdicionarNovoItemLista(filterDefinition, iten);
				this.AtualizarItemCodigoBarraExistente(filterDefinition, iten as IItemEstoqueGrade);
				this.AtualizarItemLoteExistente(filterDefinition, iten as IItemEstoqueLote);
			}
			this.AtualizarLinhasColunas(estoqueBase);
		}

		private void AdicionarNovoItemLista(FilterDefinition<Estoque> filterEstoque, IItemEstoque item)
		{
			UpdateDefinition<Estoque> updateDefinitions = Builders<Estoque>.Update.Push<IItemEstoque>((Estoque x) => ((EstoqueBase)x).Itens, item);
			// The Not ElemMatch filter makes the push a no-op when an item with the same Id is
			// already in the array, so repeated calls do not duplicate items.
			FilterDefinition<Estoque> filter = Builders<Estoque>.Filter.And(new FilterDefinition<Estoque>[] { filterEstoque, Builders<Estoque>.Filter.Not(Builders<Estoque>.Filter.ElemMatch<IItemEstoque>((Estoque x) => ((EstoqueBase)x).Itens, (IItemEstoque x) => ((ItemEstoque)x).Id == item.Id)) });
			this.Collection.UpdateOne(filter, updateDefinitions, null, new CancellationToken());
		}

		/// <summary>
		/// Runs after AdicionarNovoItemLista, so the item is expected in the stored array. A
		/// case-insensitive match of barcodes leaves it as is.
		/// </summary>
		private void AtualizarItemCodigoBarraExistente(FilterDefinition<Estoque> filterEstoque, IItemEstoqueGrade item)
		{
			if (HelperObject.IsNull(item))
			{
				return;
			}
			IItemEstoqueGrade itemLista = (this.Collection
				.Find(filterEstoque)
				.FirstOrDefault() as EstoqueBase)
				.Itens.FirstOrDefault(x => x.Id == item.Id) as IItemEstoqueGrade;

			if (string.Equals(itemLista.CodigoBarras, item.CodigoBarras, StringComparison.CurrentCultureIgnoreCase))
			{
				return;
			}
			// The stored element is pulled, changed in memory and pushed back as two separate
			// updates, so the changed item ends up at the end of the array.
			var filter = Builders<Estoque>.Update.Pull<IItemEstoque>(e => ((EstoqueBase)e).Itens, itemLista);

			this.Collection.UpdateOne(filterEstoque, filter);
			itemLista.AtualizarCodigoBarras(item.CodigoBarras);
			var filter2 = Builders<Estoque>.Update.Push<IItemEstoque>(e => ((EstoqueBase)e).Itens, itemLista);

			this.Collection.UpdateOne(filterEstoque, filter2);
		}

		/// <summary>
		/// Reads the stored stock before the null checks. It proceeds only when
		/// item.VerificarAlteracoes returns true for the stored element, then replaces that element
		/// with the same pull-then-push sequence.
		/// </summary>
		private void AtualizarItemLoteExistente(FilterDefinition<Estoque> filterEstoque, IItemEstoqueLote item)
		{
			EstoqueBase estoque = this.Collection.Find(filterEstoque).FirstOrDefault() as EstoqueBase;

			if (HelperObject.IsNull(item) || HelperObject.IsNull(estoque))
			{
				return;
			}
			IItemEstoqueLote itemLista = estoque.Itens.FirstOrDefault(x => x.Id == item.Id) as IItemEstoqueLote;
		
			if (!item.VerificarAlteracoes(itemLista))
			{
				return;
			}
			var filter = Builders<Estoque>.Update.Pull<IItemEstoque>(e => ((EstoqueBase)e).Itens, itemLista);

			this.Collection.UpdateOne(filterEstoque, filter);
			itemLista.Atualizar(item);
			var filter2 = Builders<Estoque>.Update.Push<IItemEstoque>(e => ((EstoqueBase)e).Itens, itemLista);

			this.Collection.UpdateOne(filterEstoque, filter2);
		}

		/// <summary>
		/// Applies only when at least one item is a grade. It copies the entire LinhaColuna
		/// collection into the stock, whatever rows and columns the items use.
		/// </summary>
		public void AtualizarLinhasColunas(IEstoqueBase estoqueBase)
		{
			if (HelperObject.IsNull(estoqueBase) || !estoqueBase.Itens.Any((IItemEstoque x) => x is IGrade))
			{
				return;
			}
			List<LinhaColuna> linhaColunas = this.GetCollection<LinhaColuna>().Find((LinhaColuna x) => true, null).ToList<LinhaColuna>(new CancellationToken());
			UpdateDefinition<Estoque> updateDefinitions = Builders<Estoque>.Update.Set<IEnumerable<LinhaColuna>>((Estoque x) => ((EstoqueBase)x).LinhasColunas, linhaColunas);
			FilterDefinition<Estoque> filterDefinition = Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => ((EstoqueBase)x).Id, estoqueBase.Id);
			this.Collection.UpdateOne(filterDefinition, updateDefinitions, null, new CancellationToken());
		}

		/// <summary>
		/// Inserts the fuel entry into history and then applies it like other movements, including
		/// the date and price updates when its type is an entry or exit.
		/// </summary>
		public async Task Add(EstoqueQuantidadeCombustivel estoqueQuantidadeCombustivelSaida)
		{
			this.GetCollection<EstoqueQuantidade>().InsertOne(estoqueQuantidadeCombustivelSaida, null, new CancellationToken());
			await this.AtualizarEstoque(estoqueQuantidadeCombustivelSaida, null);
		}

		/// <summary>
		/// Uses the same increment-or-push pattern as AtualizarEstoque, but on
		/// QuantidadesEmProducao and with no date or cost updates.
		/// </summary>
		public async Task Add(EstoqueQuantidadeEmProducao estoqueQuantidadeEmProducao)
		{
			this.GetCollection<EstoqueQuantidade>().InsertOne(estoqueQuantidadeEmProducao, null, new CancellationToken());
			FilterDefinition<Estoque> filter1 = Builders<Estoque>.Filter.And(new FilterDefinition<Estoque>[] { Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => x.Id, estoqueQuantidadeEmProducao.EstoqueReferenciaParent), Builders<Estoque>.Filter.ElemMatch<EstoqueQuantidadeEmProducao>((Estoque x) => x.QuantidadesEmProducao, (EstoqueQuantidadeEmProducao x) => x.EstoqueReferencia == estoqueQuantidadeEmProducao.EstoqueReferencia) });
			UpdateDefinition<Estoque> update = Builders<Estoque>.Update.Inc((Estoque x) => x.QuantidadesEmProducao.ElementAt<EstoqueQuantidadeEmProducao>(-1).Quantidade, estoqueQuantidadeEmProducao.Quantidade);
			FindOneAndUpdateOptions<Estoque> findOneAndUpdateOption = new FindOneAndUpdateOptions<Estoque>()
			{
				ReturnDocument = ReturnDocument.After
			};
			Estoque estoque = await this.Collection.FindOneAndUpdateAsync<Estoque>(filter1, update, findOneAndUpdateOption, new CancellationToken());
			if (HelperObject.IsNull(estoque))
			{
				await this.Collection.FindOneAndUpdateAsync<Estoque>(Builders<Estoque>.Filter.Eq<ObjectId>((Estoque x) => x.Id, estoqueQuantidadeEmProducao.EstoqueReferenciaParent), Builders<Estoque>.Update.Push<EstoqueQuantidadeEmProducao>((Estoque x) => x.QuantidadesEmProducao, estoqueQuantidadeEmProducao), null, new CancellationToken());
			}
		}

		public void AtualizarEstoqueProdutoProduzido(TerminouOrdemProducaoEvent domainEvent)
		{
			Estoque estoque = this.Collection.Find((Estoque x) => x.Id.Equals(domainEvent.ProdutoProduzidoEstoque.Id), null).FirstOrDefault(new CancellationToken());
			// The stock is replaced with one built from the order's quantities only when it still
			// allows initial stock, has no quantities and its stored runtime type differs from the
			// event's stock type.
			if (estoque.PodeAdicionarEstoqueInicial && !estoque.Quantidades.Any<EstoqueQuantidade>() && !((object)estoque).GetType().FullName.Equals(((object)domainEvent.ProdutoProduzidoEstoque).GetType().FullName))
			{
				base.Update(domainEvent.ProdutoProduzidoEstoque.Criar<IEnumerable<EstoqueQuantidadeOrdemProducao>>(domainEvent.OrdemProducao.ObterQuantidadesEfetivar()));
			}
			// MovimentarEstoque is not awaited, so this method returns before the movement is
			// applied. UpdateEstrutura runs in the continuation whether the movement task
			// succeeded or faulted.
			this.MovimentarEstoque(domainEvent.OrdemProducao.ObterQuantidadesEfetivar()).ContinueWith(delegate (Task task)
			{
				this.UpdateEstrutura(domainEvent.OrdemProducao.ProdutoProduzidoEstoque as IEstoqueBase);
			});
		}

		/// <summary>
		/// These three bulk setters change one field on every stock whose Id is in the list. Ids
		/// with no document are ignored.
		/// </summary>
		public void AtualizarPermiteVendaFracionada(IEnumerable<ObjectId> estoquesReferencia, bool permiteVendaFracionada)
		{
			base.GetCollection<Estoque>().UpdateMany(Builders<Estoque>.Filter.In((Estoque x) => x.Id, estoquesReferencia), Builders<Estoque>.Update.Set((Estoque x) => x.PermiteVendaFracionada, permiteVendaFracionada), null, new CancellationToken());
		}

		public void AtualizarQuantidadeMinimaEstoque(IEnumerable<ObjectId> estoquesReferencia, decimal quantidadeMinima)
		{
			base.GetCollection<Estoque>().UpdateMany(Builders<Estoque>.Filter.In((Estoque x) => x.Id, estoquesReferencia), Builders<Estoque>.Update.Set((Estoque x) => x.QuantidadeMinima, quantidadeMinima), null, new CancellationToken());
		}

		public void AtualizarQuantidadeMaximaEstoque(IEnumerable<ObjectId> estoquesReferencia, decimal quantidadeMaxima)
		{
			base.GetCollection<Estoque>().UpdateMany(Builders<Estoque>.Filter.In((Estoque x) => x.Id, estoquesReferencia), Builders<Estoque>.Update.Set((Estoque x) => x.QuantidadeMaxima, quantidadeMaxima), null, new CancellationToken());
		}
	}
}
