/*
 * Turns a Shopee order into a sales movement, which is a DAV or, when requested, an NFe. It also
 * stores each company's Shopee token and categories, and looks up the movement or NFe XML tied to
 * an order. GerarMovimentacao drives the main path: it may dump the order as JSON, loads the
 * listings (Anuncio) for the order's items, rejects orders that already have a live movement, and
 * finds or creates the buyer. It then loads the linked products and kits, rejects unlinked items,
 * and has Morfar build items, freight, payment and numbering before the movement is added. Product
 * items come from CriarItens and kit components from CriarItensKits, and both use CriarEstoque for
 * stock data, while the payment species comes from the order's payment text via
 * ObterMetodoPagamentoShopee and TraduzirFormaPagamentoShopee. Two repositories are static fields
 * so the static helpers can reach them, and each constructor call replaces them for every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.ShopeesModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.ShopeesProjection;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using CentroCusto = MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto.CentroCusto;
using IItem = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens.IItem;
using PrioridadeFactory = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Infrastructure.Crosscutting.Model.Prioridades.PrioridadeFactory>;
using PlanoConta = MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta.PlanoConta;

namespace MelriRa.Application.Main.ShopeesModulo
{
	/// <summary>
	/// Application service behind IShopeeAppService; it keeps no per-call state, so each public
	/// method works only through the injected repositories.
	/// </summary>
	public class ShopeeAppService : IShopeeAppService
	{
		#region[ Fields ]

		/// <summary>
		/// Token store per company; SalvarToken and ExcluirToken write through it, while
		/// ObterTokenUsuario reads from it with a company filter.
		/// </summary>
		private readonly Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Token> _tokenRepositoryWrite;
		private readonly Infrastructure.Data.Core.Interfaces.IRepositoryRead<Token> _tokenRepositoryRead;
		/// <summary>
		/// Category writes; AtualizarCategorias deletes and re-adds a company's categories through
		/// it.
		/// </summary>
		private readonly Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Category> _categoryRepositoryWrite;
		private readonly Infrastructure.Data.Core.Interfaces.IRepositoryRead<Category> _categoryRepositoryRead;
		/// <summary>
		/// Shopee listings; each links a Shopee item id to a company product reference or a kit
		/// reference, and may carry variations used for grade matching.
		/// </summary>
		private readonly Infrastructure.Data.Core.Interfaces.IRepositoryRead<Anuncio> _anuncioRepositoryRead;
		/// <summary>
		/// Static because the static CriarEstoque calls ObterComposicaoMontagem through it; the
		/// constructor overwrites it, so the most recently constructed instance's repository is the
		/// one every instance uses.
		/// </summary>
		private static Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
		private readonly Domain.Main.Aggregates.CadastrosAgg.Pessoas.IPessoaRepositoryRead _pessoaRepositoryRead;
		private readonly Domain.Main.Aggregates.CadastrosAgg.Pessoas.IPessoaRepositoryWrite _pessoaRepositoryWrite;
		private readonly Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
		private readonly Domain.Main.Aggregates.FinanceirosAgg.Contas.IContaRepositoryRead _contaRepositoryRead;
		/// <summary>
		/// Read side of movement sequences; Morfar reads the NFe sequence's series through it.
		/// </summary>
		private readonly Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes.ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
		/// <summary>
		/// Write side of movement sequences; its Proximo call is deferred inside the delegate that
		/// GerarMovimentacao passes to Morfar.
		/// </summary>
		private readonly Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes.ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
		private readonly Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
		private readonly Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
		private readonly Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoRepositoryRead _SequenciaMovimentacaoRepositoryRead;
		/// <summary>
		/// Static for the same reason as the product repository: CriarItensKits is static and
		/// reloads each kit with its components through it.
		/// </summary>
		private static Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IKitRepositoryRead _kitRepositoryRead;
		
		#endregion

		#region[ Properties ]
		/// <summary>
		/// Directory of the running process's main module, which is not necessarily the current
		/// working directory.
		/// </summary>
		private string PastaExecutavel
		{
			get
			{
				var dllLocalizacao = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
	            return Path.GetDirectoryName(dllLocalizacao);
			}
		}

		/// <summary>
		/// Folder for the test-environment order dumps written by SalvarJson; SalvarJson creates it
		/// on demand.
		/// </summary>
		private string PastaLog => Path.Combine(PastaExecutavel, "PedidosShopee");

		#endregion

		#region[ Constructors ]

		/// <summary>
		/// Only stores the injected repositories; the two static ones end up shared by all
		/// instances.
		/// </summary>
		public ShopeeAppService(
			Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Token> tokenRepositoryWrite,
			Infrastructure.Data.Core.Interfaces.IRepositoryRead<Token> tokenRepositoryRead,
			Infrastructure.Data.Core.Interfaces.IRepositoryBaseWrite<Category> categoryRepositoryWrite,
			Infrastructure.Data.Core.Interfaces.IRepositoryRead<Category> categoryRepositoryRead,
			Infrastructure.Data.Core.Interfaces.IRepositoryRead<Anuncio> anuncioRepositoryRead,
			Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
			Domain.Main.Aggregates.CadastrosAgg.Pessoas.IPessoaRepositoryRead pessoaRepositoryRead,
			Domain.Main.Aggregates.CadastrosAgg.Pessoas.IPessoaRepositoryWrite pessoaRepositoryWrite,
			Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.IConfiguracaoRepositoryRead configuracaoRepositoryRead,
			Domain.Main.Aggregates.FinanceirosAgg.Contas.IContaRepositoryRead contaRepositoryRead,
			Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes.ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
			Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes.ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
			Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
			Domain.Main.Aggregates.MovimentacoesAgg.IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
			Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IKitRepositoryRead kitRepositoryRead)
		{
			_tokenRepositoryWrite = tokenRepositoryWrite;
			_tokenRepositoryRead = tokenRepositoryRead;
			_categoryRepositoryWrite = categoryRepositoryWrite;
			_categoryRepositoryRead = categoryRepositoryRead;
			_anuncioRepositoryRead = anuncioRepositoryRead;
			_produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
			_pessoaRepositoryRead = pessoaRepositoryRead;
			_pessoaRepositoryWrite = pessoaRepositoryWrite;
			_configuracaoRepositoryRead = configuracaoRepositoryRead;
			_contaRepositoryRead = contaRepositoryRead;
			_sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
			_sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
			_movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
			_movimentacaoRepositoryRead = movimentacaoRepositoryRead;
			_kitRepositoryRead = kitRepositoryRead;
		}
		#endregion

		#region Metodos publicos
		/// <summary>
		/// Builds and stores one movement for a Shopee order and returns its DTO. The order of
		/// steps matters: the duplicate check runs before ObterPessoa because ObterPessoa adds or
		/// updates the buyer's record. VerificarProdutosVinculados runs before Morfar so an order
		/// with unlinked items fails with a readable list rather than inside item creation.
		/// gerarNfe selects the NFe type, sequence and series; otherwise the movement is a DAV from
		/// the DAV sequence.
		/// </summary>
		public async Task<MovimentacaoDto> GerarMovimentacao(Order order, string idEmpresa, string nomeUsuario, PlanoContaDto planoConta, CentroCustoDto centroCusto, bool gerarNfe = false)
		{
			SalvarJson(order);

			// A null item list becomes empty, so the listing query, the link check and both item
			// builders see zero items instead of null.
			order.item_list = order.item_list ?? new List<OrderItem>();

			// Listings are matched by Shopee item id. Sorting descending on the
			// active-and-not-deleted flag puts true first, so the FirstOrDefault lookups in later
			// methods pick a live listing when one item id has several.
			var anuncios = _anuncioRepositoryRead.GetIn(x => x.IdShopee, order.item_list.Select(item => item.item_id))
				.OrderByDescending(x => x.Ativo && !x.Deletado).ToList();

			// Throws when the order number already has a movement that is neither unusable nor
			// cancelled, before any person record is touched.
			VerificarExistenciaMovimentacaoParaIdPedidoShopee(order);

			// Resolves the buyer from the order's document, creating or updating the person record
			// unless the order carries no document.
			var pessoa = ObterPessoa(order, idEmpresa);
			var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa));
			var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
			// Kits and products are both looked up from every listing; VerificarProdutosVinculados
			// accepts an order item matched in either set.
			var produtoServicoKit = _kitRepositoryRead.GetIn(y => y.Id, anuncios.Select(y => y.KitReferencia).Distinct());
			// All listings' product references are loaded in a single aggregate call.
			var produtosServicos = await _produtoServicoEmpresaRepositoryRead.AggregateIn(anuncios.Select(anuncio => anuncio.ProdutoServicoEmpresaReferencia));

			VerificarProdutosVinculados(order, anuncios, produtosServicos, produtoServicoKit, gerarNfe);

			// Cash-book account, handed to Morfar as the fallback input for the installment's
			// account.
			var conta = _contaRepositoryRead.ObterContaLivroCaixa();

			// The number delegate is evaluated lazily: Proximo runs only when Morfar reaches
			// SetarNumero, after items, freight and payment are built, so an exception in those
			// steps never calls it.
			var movimentacao = Morfar(
				order,
				pessoa,
				empresa,
				configuracao,
				produtosServicos,
				produtoServicoKit,
				anuncios,
				conta,
				PlanoContaProjection.Morfar(planoConta),
				CentroCustoProjection.Morfar(centroCusto),
				nomeUsuario,
				gerarNfe,
				() => _sequenciaMovimentacaoRepositoryWrite.Proximo(gerarNfe ? configuracao.Saida.SequenciaMovimentacaoNFe.ReferenciaObjectId : configuracao.Saida.SequenciaMovimentacaoDav.ReferenciaObjectId));

			// The movement is added only once it is fully built; nothing earlier in this method
			// writes a movement.
			_movimentacaoRepositoryWrite.Add(movimentacao);

			return MovimentacaoProjection.ProjectedAsDto(movimentacao);
		}



		/// <summary>
		/// Upsert by company: an existing token has its dates and access and refresh values
		/// replaced in place, otherwise a new token bound to empresaReferencia is created and
		/// added.
		/// </summary>
		public async Task<TokenDto> SalvarToken(TokenDto dto, string empresaReferencia)
		{
			var token = ObterTokenUsuario(empresaReferencia);

			if (HelperObject.IsNotNull(token))
			{
				token.Atualizar(dto.DataAtualizacao, dto.ExpiraEm, dto.TokenAcesso, dto.TokenAtualizacao);
				await _tokenRepositoryWrite.UpdateAsync(token);
			}
			else
			{
				token = TokenProjection.Morfar(dto, empresaReferencia);
				await _tokenRepositoryWrite.AddAsync(token);
			}

			return TokenProjection.ProjectedAsDto(token);
		}

		/// <summary>
		/// Replaces the company's whole category set: all existing rows are deleted first, then
		/// each projected category is added one at a time. An empty input leaves the company with
		/// no categories.
		/// </summary>
		public async Task AtualizarCategorias(IEnumerable<CategoryDto> dto, string empresaReferencia)
		{
			var criterio = EntityBaseEmpresaSpecification<Category>.PorEmpresa(empresaReferencia);

			var listaCategorias = _categoryRepositoryRead.Find(criterio);

			_categoryRepositoryWrite.Delete(listaCategorias);

			var categorias = CategoryShopeeProjection.MorfarCollection(dto, empresaReferencia);

			foreach (var category in categorias)
			{
				await _categoryRepositoryWrite.AddAsync(category);
			}
		}

		/// <summary>
		/// Reads back the company's categories as stored by AtualizarCategorias.
		/// </summary>
		public async Task<IEnumerable<CategoryDto>> ObterCategorias(string empresaReferencia)
		{
			var criterio = EntityBaseEmpresaSpecification<Category>.PorEmpresa(empresaReferencia);
			var dados = _categoryRepositoryRead.Find(criterio);
			return CategoryShopeeProjection.ProjectedAsCollectionDto(dados);
		}

		/// <summary>
		/// Returns the company's stored token projected as a DTO, giving the same result as
		/// ObterToken.
		/// </summary>
		public TokenDto ObterListaCategorias(string empresaReferencia)
		{
			return TokenProjection.ProjectedAsDto(ObterTokenUsuario(empresaReferencia));
		}

		public TokenDto ObterToken(string empresaReferencia)
		{
			return TokenProjection.ProjectedAsDto(ObterTokenUsuario(empresaReferencia));
		}

		/// <summary>
		/// Deletes the company's token; any exception thrown while finding or deleting it is
		/// swallowed, so callers get no signal of failure.
		/// </summary>
		public void ExcluirToken(string idEmpresa)
		{
			try
			{
				var dados = ObterTokenUsuario(idEmpresa);
				_tokenRepositoryWrite.Delete(dados);
			}
			catch (Exception)
			{
				// ignored
			}
		}

		/// <summary>
		/// Returns the NFe XML for a Shopee order, or an empty string when the order has no
		/// movement or no completed fiscal movement. The synchronous repository calls run inside a
		/// task started with StartNew.
		/// </summary>
		public async Task<string> ObterXmlNfe(string pedidoId)
		{
			var xmlDados = await Task.Factory.StartNew(() =>
			{
				var movimentacao = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoShopee(pedidoId));

				if (HelperObject.IsNull(movimentacao))
				{
					return string.Empty;
				}
				
				// If the order's movement is already a fiscal document it is used directly;
				// otherwise the completed movement that references it is looked up.
				var movimentacaoFiscal = movimentacao is DocumentoFiscal
					? movimentacao
					: _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorMovimentacaoReferenciada(movimentacao.Id)));

				if (HelperObject.IsNull(movimentacaoFiscal))
				{
					return string.Empty;
				}

				// The company snapshot is cast to JuridicaHistorico to read its CNPJ, so the
				// emitting company must be of that type. GeradorArquivos is built from the CNPJ's
				// digits and asked for the document under the movement's access key; a null result
				// becomes an empty string.
				var generation = new GeradorArquivos(HelperString.ApenasNumeros(((JuridicaHistorico)movimentacaoFiscal.Empresa).Cnpj));
				return HelperString.ToStringEmptyWhenNull(generation.ObterProcNfe(movimentacaoFiscal.ObterChaveAcesso()));
			});
			
			return xmlDados;
		}

		/// <summary>
		/// Returns the completed fiscal movement that references the order's movement. Unlike
		/// ObterXmlNfe, it throws a user message in both not-found cases, and it always follows the
		/// reference, even when the order's own movement is an NFe.
		/// </summary>
		public async Task<Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao> ObterMovimentacao(string pedidoId)
		{
			var movimentacao = await Task.Factory.StartNew(() =>
			{
				var movimentacaoEncontrada = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorIdPedidoShopee(pedidoId));

				if (HelperObject.IsNull(movimentacaoEncontrada))
				{
					throw new Exception("Nenhuma DAV relacionada a este pedido foi encontrada, utilize a opção gerar DAV para faturar o pedido");
				}

				var movimentacaoFiscal = _movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorMovimentacaoReferenciada(movimentacaoEncontrada.Id)));

				if (HelperObject.IsNull(movimentacaoFiscal))
				{
					throw new Exception(string.Format("A DAV relacionada ao pedido ainda não foi faturada. Número da DAV: {0}", movimentacaoEncontrada.Numero));
				}

				return movimentacaoFiscal;
			});
			
			return movimentacao;
		}

		#endregion

		#region Metodos privados

		/// <summary>
		/// Dumps the raw order as JSON only when AmbienteTeste.IsValid. For example, order_sn
		/// 2401ABC goes to PedidosShopee/Pedido_2401ABC.json, overwriting an earlier dump of the
		/// same order. Any IO or serialization error is ignored, so the dump never stops invoicing.
		/// </summary>
		private void SalvarJson(Order order)
		{
			if (!AmbienteTeste.IsValid)
			{
				return;
			}
			
			try
			{
				if (!Directory.Exists(PastaLog))
				{
					Directory.CreateDirectory(PastaLog);
				}

				var nomeArquivo = $"Pedido_{order.order_sn}.json";
				var caminhoArquivo = Path.Combine(PastaLog, nomeArquivo);

				var json = (new System.Web.Script.Serialization.JavaScriptSerializer()).Serialize(order);

				System.IO.File.WriteAllText(caminhoArquivo, json);
			}
			catch (Exception)
			{
				//ignored
			}

		}

		/// <summary>
		/// Guards against invoicing an order twice: any movement for the order_sn that is neither
		/// Inutilizado nor Cancelado blocks generation, so a cancelled or unusable one can be
		/// replaced.
		/// </summary>
		private void VerificarExistenciaMovimentacaoParaIdPedidoShopee(Order order)
		{
			var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorIdPedidoShopee(order.order_sn))
				.Where(x => !(x.Situacao is Inutilizado) && !(x.Situacao is Cancelado)).ToList();
			
			if (!movimentacoes.Any())
			{
				return;
			}

			// Each blocking movement is listed oldest first, labelled Nfe for model-55 notes and
			// Dav otherwise, with its number zero-padded to nine digits; for example, 42 becomes
			// 000000042.
			var nfes = string.Join(", ", movimentacoes.OrderBy(x => x.DataInclusao).Select(x => $"\nNúmero do {(x.Tipo.Equals(TipoMovimentacao.NotaFiscalModelo55) ? "Nfe" : "Dav")}: {HelperLong.ToStringLeftZero(x.Numero, 9)} - Situação: {x.Situacao.Descricao}"));
			
			throw new Exception($"Já existe uma movimentação para este pedido!{nfes}");
		}

		/// <summary>
		/// An order item counts as unlinked when no listing has its item id, or when its listing's
		/// product reference and kit reference both miss the loaded sets. Repeated item ids are
		/// reported once, and the message names the document kind based on gerarNfe.
		/// </summary>
		private static void VerificarProdutosVinculados(Order order, IEnumerable<Anuncio> anuncios, IEnumerable<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<Domain.Main.Aggregates.CadastrosAgg.Kits.Kit> kits, bool gerarNfe)
		{
			var produtosNaoVinculados = order.item_list
				.Where(orderItem => {
					var anuncio = anuncios.FirstOrDefault(a => a.IdShopee.Equals(orderItem.item_id));

					if (HelperObject.IsNull(anuncio))
					{
						return true;
					}
				
					return !produtosEmpresa.Any(x => x.Id.Equals(anuncio.ProdutoServicoEmpresaReferencia))
						&& !kits.Any(x => x.Id.Equals(anuncio.KitReferencia));
				})
				.GroupBy(x => x.item_id)
				.Select(x => x.First())
				.ToList();

			if (!produtosNaoVinculados.Any())
			{
				return;
			}

			var listaProdutos = string.Join("\n", produtosNaoVinculados.Select(x => $" - {x.item_name} (ID Shopee: {x.item_id})"));

			throw new Exception($"Produtos não vinculados:\n{listaProdutos}\n\nVincule o produto da Shopee ao cadastro correspondente para gerar {(gerarNfe ? "esta NFe" : "este DAV")}.");
		}

		/// <summary>
		/// Assembles the movement from data already loaded. Product and kit items are merged, and
		/// freight and its modality are chosen. The gap between item totals plus freight and the
		/// amount paid becomes either a discount or an other expense. A single installment for
		/// total_amount, due today, carries the payment.
		/// </summary>
		private Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao Morfar(Order order, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa pessoa, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa, Configuracao configuracao, IEnumerable<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<Domain.Main.Aggregates.CadastrosAgg.Kits.Kit> kits, IEnumerable<Anuncio> anuncios, Domain.Main.Aggregates.FinanceirosAgg.Contas.Conta conta, Domain.Main.Aggregates.FinanceirosAgg.PlanosConta.PlanoConta planoConta, Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto.CentroCusto centroCusto, string nomeUsuario, bool gerarNfe, Func<long> obterNumero)
		{
			// Each builder runs only when its set is non-empty; CriarItens and CriarItensKits each
			// walk every order item and throw for any item whose listing has no match in their own
			// set.
			var itensProdutoEmpresa = !produtosEmpresa.Count().Equals(0) ? CriarItens(order, pessoa, empresa, configuracao, produtosEmpresa, anuncios) : new List<IItem>();

			var itensProdutoKit = !kits.Count().Equals(0) ? CriarItensKits(order, pessoa, empresa, configuracao, kits, anuncios) : new List<IItem>();
			// Union, not Concat, so items that are equal under the item type's own equality appear
			// once.
			var itens = itensProdutoEmpresa.Union(itensProdutoKit);

			// The buyer's Shopee username is appended to the note when the person is a Consumidor,
			// as ObterPessoa returns for orders without a buyer document.
			var compradorLogin = pessoa is Consumidor
				? $"Comprador: \n{order.buyer_username}"
				: string.Empty;

			var observacao = $"Pedido: {order.order_sn}\n"
				+ $"Forma de pagamento: {ObterMetodoPagamentoShopee(order)}\n"
				+ $"Forma de envio: {HelperString.ToStringEmptyWhenNull(order.shipping_carrier)}\n"
							 + compradorLogin;
			
			// With financial detail present, the freight the buyer actually paid is used;
			// otherwise Shopee's estimate is used.
			var valorEstimadoDoFrete = order.PossuiDetalheFinanceiro ? order.FretePagoComprador : order.estimated_shipping_fee;
			
			// Third-party freight is declared only when there is a carrier and a positive freight
			// value; no carrier, or a zero or negative value, means no freight.
			var modalidadeCode = HelperObject.IsNotNull(order.shipping_carrier) && valorEstimadoDoFrete > 0 ? (int)ModalidadeFreteFrontend.ContratacaoDoFreteFretePorContaTerceiros : (int)ModalidadeFreteFrontend.SemFreteSemOcorrenciaTransporte;

			var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init()
						  .SetarValor(valorEstimadoDoFrete)
						  .Criar(code: modalidadeCode);

			var configSequenciaMovimentacao = configuracao.Saida.SequenciaMovimentacaoNFe;

			// The series is read only for NFe, from the NFe sequence cast to SequenciaNFe; the
			// null-conditional turns a null cast result into a null series, and DAVs always get
			// null.
			var serieSequenciaMovimentacao = gerarNfe ? HelperObject.To<SequenciaNFe>(_sequenciaMovimentacaoRepositoryRead.GetOneBy(x => x.Id, configSequenciaMovimentacao.ReferenciaObjectId))?.Serie : null;
			
			// A positive value means Shopee charged less than items plus freight; a negative value
			// means it charged more. For example, items 2 × 50.00 = 100.00 with freight 15.00 and
			// total_amount 110.00 give 5.00, recorded as a discount. With total_amount 120.00 the
			// result is -5.00, recorded as 5.00 of other expenses. Both the item sum and the
			// result are rounded to two decimals.
			var valorDescontoTaxaFidelidade = HelperDecimal.ArredondarParaDuasCasasDecimais(HelperDecimal.ArredondarParaDuasCasasDecimais(order.item_list.Sum(x => x.model_discounted_price * x.model_quantity_purchased)) + valorEstimadoDoFrete - order.total_amount);

			// Fetched once per order; when it is null, card payments fall back to plain species
			// code 1 in ObterEspeciePagamentoShopee.
			var administradoraCartao = ObterAdministradoraCartaoPadrao();

			// Contributors get the normal operation indicator and every other classification is
			// treated as a final consumer. The installment account and species prefer the client's
			// defaults from ClientePadraoPagamentoHelper, with the cash-book account and the
			// Shopee-derived species as inputs. Interest and fine settings come from the company
			// configuration, the forecast date is tomorrow, the priority is medium and the DANFE
			// orientation is portrait.
			return FluentFactory<Domain.Main.Aggregates.MovimentacoesAgg.MovimentacaoFactory>.Init()
					 .SetarIndicadorOperacaoConsumidorFinal(pessoa.Classificacao is Infrastructure.Crosscutting.Model.Classificacoes.Contribuinte ? IndicadoresOperacaoConsumidorFinal.ObterNormal() : IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal())
					.SetarDataHoraEmissao(DateTime.Now)
					.SetarPessoa(pessoa.ObterPessoaHistorico())
					.SetarEmpresa(empresa.ObterPessoaHistorico())
					.AdicionarItens(itens.ToArray())
					.SetarNomeUsuario(nomeUsuario)
					.SetarModalidadeFrete(modalidadeFrete)
					.SetarObservacao(observacao.Trim())
					.SetarDataHoraPrevisao(DateTime.Now.AddDays(1))
					.SetarPagamentoRecebimento(FluentFactory<PagamentoRecebimentoFactory>.Init()
																.SetarParcelas(new Parcela[] {
																	FluentFactory<ParcelaFactory>.Init()
																		.SetarOrdem(1)
																		.SetarCentroCusto(centroCusto)
																		.SetarDescricao("Gerado pelo sistema")
																		.SetarConta(ClientePadraoPagamentoHelper.ObterContaPadraoCliente(pessoa, _contaRepositoryRead, conta))
																		.SetarEspeciePagamento(ClientePadraoPagamentoHelper.ObterEspeciePagamentoPadraoCliente(pessoa, ObterEspeciePagamentoShopee(order, administradoraCartao)))
																		.SetarNomeUsuario(nomeUsuario)
																		.SetarVencimento(DateTime.Today)
																		.SetarPlanoConta(planoConta)
																		.SetarDataEmissao(DateTime.Today)
																		.SetarEmpresa(empresa)
																		.SetarPessoa(pessoa)
																		.SetarValor(order.total_amount)
																		.SetarJuro(FluentFactory<JuroFactory>.Init()
																						.SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
																						.SetarPercentual(configuracao.Financeiro.PercentualJuro.Valor)
																						.SetarTipo(configuracao.Financeiro.TipoCalculoJuro.Valor)
																						.Criar())
																		.SetarMulta(FluentFactory<MultaFactory>.Init()
																						.SetarPercentual(configuracao.Financeiro.PercentualMulta.Valor)
																						.SetarDiasCarencia(configuracao.Financeiro.DiasCarenciaJuroMulta.Valor)
																						.Criar())
																		.Criar()
																	}).Criar())
					.SetarPrioridade(PrioridadeFactory.Init().Criar((int)PrioridadesFrontend.Media))
					.SetarTipo(gerarNfe ? TipoMovimentacao.NotaFiscalModelo55 : TipoMovimentacao.DocumentoAuxiliarDeVenda)
					.SetarNumero(obterNumero())
					.SetarSerie(serieSequenciaMovimentacao)
					.SetarIdPedidoShopee(order.order_sn)
					.SetarTotalOutrasDespesas(valorDescontoTaxaFidelidade < 0 ? valorDescontoTaxaFidelidade * -1 : 0)
					.SetarTotalDescontoAplicado(valorDescontoTaxaFidelidade > 0 ? valorDescontoTaxaFidelidade : 0)
					.SetarIndicadorPresencaComprador(new OperacaoNaoPresencialPelaInternet())
					.SetarFinalidadeEmissaoNfe(new NFeNormal())
					.SetarNaturezaOperacao(new Venda())
					.SetarOrientacaoDanfe(FluentFactory<OrientacaoDanfeFactory>.Init().Criar(code: (int)OrientacoesDanfeFrontend.Retrato))
					.SetarSequenciaMovimentacao(configSequenciaMovimentacao.ReferenciaObjectId.ToString())
					.SetarOrgaoGovernamental(OrgaoGovernamental.Estadual)
					.SetarTipoOperacaoEnteGovernamental(TipoOperacaoEnteGovernamental.Fornecimento)
					.Criar();
		}

		/// <summary>
		/// Builds one fiscal-document item per order item from its linked company product.
		/// VerificarProdutosVinculados has already ensured every item has a listing; the linked
		/// product must be a ProdutoEmpresa, otherwise the item throws "não localizado". The unit
		/// price is Shopee's discounted model price.
		/// </summary>
		private static List<IItem> CriarItens(Order order, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa pessoa, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa, Configuracao configuracao, IEnumerable<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa> produtosEmpresa, IEnumerable<Anuncio> anuncios)
		{
			return order.item_list.Select(orderItem => {
									  var anuncioItem = anuncios.FirstOrDefault(a => a.IdShopee.Equals(orderItem.item_id));
									  var produtoEmpresaItem = produtosEmpresa.FirstOrDefault(x => x.Id.Equals(anuncioItem.ProdutoServicoEmpresaReferencia)) as ProdutoEmpresa;
									  if (HelperObject.IsNull(produtoEmpresaItem))
									  {
										  throw new Exception($"Produto {orderItem.item_name} ({orderItem.item_id}) não localizado!");
									  }

									  // Both tax lookups read the UF of the buyer's main national
									  // address, so that address and its municipality must be
									  // present; the buyer's foreign flag and classification also
									  // feed the lookup.
									  var percentual = produtoEmpresaItem.TributacaoEstadual.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
									  var percentualReformaTributaria = produtoEmpresaItem.TributacaoIbsCbs.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
									  // The stock quantity equals the purchased model quantity;
									  // the grade id is resolved first, so a variation that cannot
									  // be matched stops the whole order.
									  var estoque = EstoqueProjection.Morfar(CriarEstoque(produtoEmpresaItem, orderItem.model_quantity_purchased, configuracao, ObterEstoqueGradeId(anuncioItem, orderItem, produtoEmpresaItem)), orderItem.model_quantity_purchased);

									  return FluentFactory<ItemDocumentoFiscalFactory>.Init()
																					  .SetarCalculadoPeloSistema(true)
																					  .SetarEstoque(estoque)
																					  .SetarDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
																					  .SetarPrecoUnitario(orderItem.model_discounted_price)
																					  .SetarDecimaisPrecoUnitario(configuracao.Geral.CasasDecimaisValorUnitario.Valor)
																					  .SetarDataHora(DateTime.Today)
																					  .SetarProdutoServico(produtoEmpresaItem.ProdutoServico.MorfarProdutoServicoHistorico(produtoEmpresaItem.PercentualComissao, produtoEmpresaItem.Produto?.Marca, produtoEmpresaItem.Produto.UnidadeMedida, null, produtoEmpresaItem.Localizacao, null))
																					  .SetarProdutoServicoEmpresaReferencia(produtoEmpresaItem.Id)
																					  .SetarNCMNBS(produtoEmpresaItem.NcmNbs)
																					  .SetarEmpresa(empresa.ObterPessoaHistorico())
																					  .SetarDestinatario(pessoa.ObterPessoaHistorico())
																					  .SetarOperacaoFiscal(percentual.OperacaoFiscal)
																					  .SetarIpi(produtoEmpresaItem.TributacaoFederal.TributacaoIpi.IpiSaida)
																					  .SetarPercentual(percentual)
																					  .SetarPercentualReformaTributaria(percentualReformaTributaria)
																					  .SetarPis(produtoEmpresaItem.TributacaoFederal.TributacaoPisCofins.PISSaida)
																					  .SetarCofins(produtoEmpresaItem.TributacaoFederal.TributacaoPisCofins.COFINSSaida)
																					  .SetarCodigoEspecificadorSubstituicaoTributaria(produtoEmpresaItem.CodigoEspecificadorSubstituicaoTributaria)
																					  .SetarLimiteDesconto(produtoEmpresaItem.LimiteDesconto)
																					.SetarPesoBruto(produtoEmpresaItem.Produto.PesoBruto)
																					.SetarPesoLiquido(produtoEmpresaItem.Produto.PesoLiquido)
																					  .Criar();

								  }).Where(x => HelperObject.IsNotNull(x)).ToList();
		}

		/// <summary>
		/// Expands each kit order item into one auxiliary-document item per kit component. The kit
		/// is reloaded through the static kit repository, with the company id, to get its component
		/// list. Each component gets the order item's quantity and discounted unit price. Its stock
		/// is built without a grade id, so a grade-stocked component gets a plain stock entry.
		/// </summary>
		private static List<IItem> CriarItensKits(Order order, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa pessoa, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa empresa, Configuracao configuracao, IEnumerable<Domain.Main.Aggregates.CadastrosAgg.Kits.Kit> kits, IEnumerable<Anuncio> anuncios)
		{
			return order.item_list.SelectMany(orderItem => {
									  var anuncioItem = anuncios.FirstOrDefault(a => a.IdShopee.Equals(orderItem.item_id));
									  var kitItem = kits.FirstOrDefault(x => x.Id.Equals(anuncioItem.KitReferencia));
									  
									  if (HelperObject.IsNull(kitItem))
									  {
										  throw new Exception($"Kit {orderItem.item_name} ({orderItem.item_id}) não localizado!");
									  }

									  var itens = _kitRepositoryRead.Find(EntitySpecification<Domain.Main.Aggregates.CadastrosAgg.Kits.Kit>.PorId(kitItem.Id), string.Empty, empresa.Id.ToString()).FirstOrDefault();

									  var itensDoKit = new List<IItem>();

									  foreach (var item in itens.Itens)
									  {
										  var produtoEmpresaItem = HelperObject.To<ProdutoEmpresa>(item.ProdutoServicoEmpresa);
										  var percentual = produtoEmpresaItem.TributacaoEstadual.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
										  var percentualReformaTributaria = produtoEmpresaItem.TributacaoIbsCbs.ObterPercentual(pessoa.Carteira.EnderecoPrincipalNacional.Municipio.Uf, pessoa.IsEstrangeiro, pessoa.Classificacao, true);
										  var estoque = EstoqueProjection.Morfar(CriarEstoque(produtoEmpresaItem, orderItem.model_quantity_purchased, configuracao), orderItem.model_quantity_purchased);
										  var itemKit = FluentFactory<ItemDocumentoAuxiliarFactory>.Init()
																						  .SetarCalculadoPeloSistema(true)
																						  .SetarEstoque(estoque)
																						  .SetarDecimaisQuantidade(configuracao.Geral.CasasDecimaisQuantidade.Valor)
																						  .SetarPrecoUnitario(orderItem.model_discounted_price)
																						  .SetarDecimaisPrecoUnitario(configuracao.Geral.CasasDecimaisValorUnitario.Valor)
																						  .SetarDataHora(DateTime.Today)
																						  .SetarProdutoServico(produtoEmpresaItem.ProdutoServico.MorfarProdutoServicoHistorico(produtoEmpresaItem.PercentualComissao, produtoEmpresaItem.Produto?.Marca, produtoEmpresaItem.Produto.UnidadeMedida, null, produtoEmpresaItem.Localizacao, null))
																						  .SetarProdutoServicoEmpresaReferencia(produtoEmpresaItem.Id)
																						  .SetarNCMNBS(produtoEmpresaItem.NcmNbs)
																						  .SetarEmpresa(empresa.ObterPessoaHistorico())
																						  .SetarDestinatario(pessoa.ObterPessoaHistorico())
																						  .SetarOperacaoFiscal(percentual.OperacaoFiscal)
																						  .SetarIpi(produtoEmpresaItem.TributacaoFederal.TributacaoIpi.IpiSaida)
																						  .SetarPercentual(percentual)
																						  .SetarPercentualReformaTributaria(percentualReformaTributaria)
																						  .SetarPis(produtoEmpresaItem.TributacaoFederal.TributacaoPisCofins.PISSaida)
																						  .SetarCofins(produtoEmpresaItem.TributacaoFederal.TributacaoPisCofins.COFINSSaida)
																						  .SetarCodigoEspecificadorSubstituicaoTributaria(produtoEmpresaItem.CodigoEspecificadorSubstituicaoTributaria)
																						  .SetarLimiteDesconto(produtoEmpresaItem.LimiteDesconto)
																						.SetarPesoBruto(produtoEmpresaItem.Produto.PesoBruto)
																						.SetarPesoLiquido(produtoEmpresaItem.Produto.PesoLiquido)
																						  .Criar();
										  itensDoKit.Add(itemKit);
									  }

									  // One list per order item; SelectMany flattens all of them
									  // into a single item list.
									  return itensDoKit.ToListEmptyWhenNull();

								  }).Where(x => HelperObject.IsNotNull(x)).ToList();
		}

		/// <summary>
		/// Exact, case-sensitive match on the Shopee text; any spelling not listed, such as
		/// lower-case "pix" or an empty string, falls to the default code 1. ShopeePay, SPayLater
		/// and the generic wallet share the Pix code.
		/// </summary>
		public static int TraduzirFormaPagamentoShopee(string paymentMethod) {
			switch (paymentMethod) {
				case "Credit Card":
					return 2; // CartaoCredito
				case "Debit Card":
					return 21; // CartaoDebito
				case "Pix":
				case "PIX":
					return 24; // PagamentoInstantaneo (PIX)
				case "Boleto":
				case "Boleto Bancario":
				case "Boleto Bancário":
					return 8; // BoletoBancario
				case "ShopeePay":
				case "Shopee Pay":
					return 24; // ShopeePay carteira digital — PIX/instantâneo
				case "SPayLater":
				case "SPayLater Credit":
					return 24; // SPayLater — crédito parcelado via Shopee
				case "Bank Transfer":
					return 12; // Depósito / Transferência bancária
				case "Wallet":
					return 24; // Carteira digital genérica — PIX/instantâneo
				case "Cash on Delivery":
				case "COD":
					return 1; // Dinheiro
				default:
					return 1; // Dinheiro
			}
		}
		/// <summary>
		/// Returns an empty string when both the escrow method and payment_method are missing; the
		/// result feeds both the observation text and TraduzirFormaPagamentoShopee.
		/// </summary>
		private static string ObterMetodoPagamentoShopee(Order order){
			// Em pedidos ShopeePay (wallet) o campo escrow_detail.buyer_payment_info.buyer_payment_method
			// pode ser null — nesse caso caímos para o payment_method, que tipicamente é "Wallet".
			var metodoEscrow = order.escrow_detail?.buyer_payment_info?.buyer_payment_method;
			if (!string.IsNullOrEmpty(metodoEscrow)) {
				return metodoEscrow;
			}

			return HelperString.ToStringEmptyWhenNull(order.payment_method);
		}

	/// <summary>
	/// A payment counts as card when its code is 2 or 21, or when escrow says it was paid by credit
	/// card. A non-card payment returns the species for its code, and a card payment without an
	/// administrator falls back to code 1. Otherwise a card species is built: debit only for code
	/// 21 and credit in every other card case, with brand and transaction id taken from the first
	/// payment_info entry or left empty.
	/// </summary>
	private static EspeciePagamento ObterEspeciePagamentoShopee(Order order, Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa administradoraCartao) {
		var paymentMethod = ObterMetodoPagamentoShopee(order);
		var tipoPagamento = TraduzirFormaPagamentoShopee(paymentMethod);

		bool isCartao = tipoPagamento == 2 || tipoPagamento == 21 || order.escrow_detail?.buyer_payment_info?.is_paid_by_credit_card == true;
		if (!isCartao || HelperObject.IsNull(administradoraCartao)) {
			return EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(isCartao ? 1 : tipoPagamento);
		}
		var paymentInfo = order.payment_info?.FirstOrDefault();
		var tipoCartao = tipoPagamento == 21 ? TipoCartao.Debito : TipoCartao.Credito;
		return new EspeciePagamentoCartao(true, tipoCartao, paymentInfo?.card_brand ?? string.Empty, paymentInfo?.transaction_id ?? string.Empty, administradoraCartao);
	}
	/// <summary>
	/// First active person registered as a card credentialer or administrator, in repository order;
	/// any exception yields null.
	/// </summary>
	private Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa ObterAdministradoraCartaoPadrao() {
		try
		{
			var administradoras = _pessoaRepositoryRead.Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.CredenciadorAdministradoraCartao)).ToListEmptyWhenNull();
			return administradoras.FirstOrDefault();
		}
		catch { return null; }
	}

		/// <summary>
		/// Builds the stock DTO for a sold quantity. Only when the product is a composition with
		/// normal stock, and the configuration assembles compositions automatically, does it also
		/// set QuantidadeParaMontarComposicao. That value comes from the composition's assembly
		/// data, checked against the sold quantity and the negative-stock permission configured for
		/// DAV movements.
		/// </summary>
		private static EstoqueDto CriarEstoque(Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa produtoEmpresa, decimal quantidade, Configuracao configuracao, string estoqueGradeId = "")
		{
			var estoqueDto = CriarEstoqueDto(produtoEmpresa, quantidade, estoqueGradeId);

			var composicaoEmpresa = produtoEmpresa as ComposicaoEmpresa;

			if (HelperObject.IsNull(composicaoEmpresa) || !composicaoEmpresa.Estoque.IsNormal || !configuracao.Saida.MontarComposicaoAutomaticamente.Valor)
			{
				return estoqueDto;
			}

			estoqueDto.QuantidadeParaMontarComposicao = _produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(composicaoEmpresa.Id.ToString(), Enumerable.Empty<ComponenteBase>()).ValidarQuantidadeVendida(estoqueDto.Quantidade, estoqueDto.Quantidade, configuracao.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(TipoMovimentacao.DocumentoAuxiliarDeVenda));

			return estoqueDto;
		}

		/// <summary>
		/// A grade-stocked product with a grade id gets an EstoqueGradeDto holding only the chosen
		/// grade, set to the sold quantity; everything else gets a plain EstoqueDto with the stock
		/// id and quantity. First throws when the id matches no grade item, which
		/// ObterEstoqueGradeId already rules out for product items.
		/// </summary>
		private static EstoqueDto CriarEstoqueDto(Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa produtoEmpresa, decimal quantidade, string estoqueGradeId)
		{
			if (!(produtoEmpresa.Estoque is EstoqueGrade estoqueGrade) || string.IsNullOrEmpty(estoqueGradeId))
			{
				return new EstoqueDto()
				{
					Id = produtoEmpresa.Estoque.Id.ToStringEmptyWhenDefault(),
					Quantidade = quantidade
				};
			}

			var estoqueGradeDto = GradeProjection.ProjectedAsDto(estoqueGrade.Lista.OfType<IItemEstoqueGrade>().First(x => x.Id.ToString().Equals(estoqueGradeId)), false);
			estoqueGradeDto.Estoque.Quantidade = quantidade;

			var estoqueGradeDto2 = new EstoqueGradeDto()
			{
				Id = produtoEmpresa.Estoque.Id.ToStringEmptyWhenDefault(),
				Grades = new List<GradeDto>() { estoqueGradeDto }
			};

			return estoqueGradeDto2;
		}

		/// <summary>
		/// Picks the grade item for an order line of a grade-stocked product; other products return
		/// an empty string. The listing variation whose nonzero ModelIdShopee equals the order's
		/// model_id supplies its Sku, otherwise the order's model_sku is used. The candidate must
		/// equal the string form of a grade item's id, or the order fails with instructions to link
		/// the variations.
		/// </summary>
		private static string ObterEstoqueGradeId(Anuncio anuncio, OrderItem orderItem, Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa produtoEmpresa)
		{
			if (!(produtoEmpresa.Estoque is EstoqueGrade estoqueGrade))
			{
				return string.Empty;
			}

			var model = anuncio.Variacoes.ToListEmptyWhenNull()
				.FirstOrDefault(v => v.ModelIdShopee != 0 && v.ModelIdShopee == orderItem.model_id);

			var candidatoGradeId = HelperObject.IsNotNull(model) && !string.IsNullOrEmpty(model.Sku)
				? model.Sku
				: HelperString.ToStringEmptyWhenNull(orderItem.model_sku);

			var gradeEncontrada = estoqueGrade.Lista.OfType<IItemEstoqueGrade>().Any(x => x.Id.ToString().Equals(candidatoGradeId));

			if (!gradeEncontrada)
			{
				throw new Exception($"Não foi possível identificar a variação da grade para o item '{orderItem.item_name}' (variação '{orderItem.model_name}'). Edite o anúncio e vincule as variações na aba \"Variações\" (coluna \"Model Shopee\") antes de gerar o DAV.");
			}

			return candidatoGradeId;
		}

		/// <summary>
		/// Resolves the buyer: a raw buyer_cpf_id of exactly 14 characters is searched as a CNPJ
		/// and any other length as a CPF, using the value after RemoverPontoBarraHifen; for
		/// example, "12345678000199" is a CNPJ search. A fresh person is built from the order. It
		/// is added when no match exists; otherwise the match's wallet is updated from it and
		/// saved.
		/// </summary>
		private Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa ObterPessoa(Order order, string idEmpresa)
		{
			Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa buscado = null;
			var cpfOuCnpj = order != null && HelperString.ToStringEmptyWhenNull(order.buyer_cpf_id).Length == 14 ? "CNPJ" : "CPF";

			var cpfSemFormatacao = HelperString.RemoverPontoBarraHifen(order?.buyer_cpf_id) ?? string.Empty;

			if (string.IsNullOrEmpty(cpfSemFormatacao))
			{
				// With no document at all, the generic consumer is returned and no person is
				// created or updated.
				return _pessoaRepositoryRead.FindOne(PessoaSpecifications.Consumidor());
			}

			if (cpfOuCnpj.Equals("CPF"))
			{
				buscado = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCpf(cpfSemFormatacao));
			}
			else if (cpfOuCnpj.Equals("CNPJ"))
			{
				buscado = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCnpj(cpfSemFormatacao));
			}

			var pessoaAtualizada = ObterPessoaAtualizada(order, idEmpresa);

			if (HelperObject.IsNull(buscado))
			{
				_pessoaRepositoryWrite.Add(pessoaAtualizada);
				return pessoaAtualizada;
			}

			// Only the wallet is refreshed from the order; the stored name and documents are not
			// replaced by the new person's values.
			buscado.Carteira.AtualizarCarteira(pessoaAtualizada.Carteira);
			_pessoaRepositoryWrite.Update(buscado);

			return buscado;
		}

		/// <summary>
		/// Builds an unsaved person from the order. The name comes from the recipient address,
		/// which also serves as the trade name for a CNPJ, and the classification is NormalCpf in
		/// both cases. The document and client role come from SetarDocumento, and the wallet has a
		/// null e-mail and addresses from SetarEndereco.
		/// </summary>
		private Domain.Main.Aggregates.CadastrosAgg.Pessoas.Pessoa ObterPessoaAtualizada(Order order, string idEmpresa)
		{
			var cpfOuCnpj = order != null && HelperString.ToStringEmptyWhenNull(order.buyer_cpf_id).Length == 14 ? "CNPJ" : "CPF";
			var cpfSemFormatacao = HelperString.RemoverPontoBarraHifen(order?.buyer_cpf_id) ?? string.Empty;

			var factory = FluentFactory<PessoaFactory>.Init()
				.SetarClassificacao((int)Infrastructure.Crosscutting.Model.Classificacoes.ClassificacaoFrontend.NormalCpf)
				.SetarNome(HelperString.ToStringEmptyWhenNull(order?.recipient_address?.name))
				.SetarNomeFantasia(HelperObject.IsNotNull(cpfOuCnpj) && cpfOuCnpj.Equals("CNPJ") ? order?.recipient_address?.name : null)
				.SetarObservacao("Cadastro realizado através da importação do pedido da Shopee");

			SetarDocumento(cpfOuCnpj, cpfSemFormatacao, factory);

			var carteiraFactory = FluentFactory<CarteiraFactory>.Init().SetarEmailPrincipal(null);

			SetarEndereco(idEmpresa, order, carteiraFactory);
			
			factory.SetarCarteira(carteiraFactory.Criar());

			return factory.Criar();
		}

		/// <summary>
		/// The main address parsed from full_address is preferred, and a delivery address is kept
		/// beside it only when both exist. If only the delivery address could be built, it becomes
		/// the main address. If neither could be built, the company's own main address is copied,
		/// so the person always receives a main address.
		/// </summary>
		private void SetarEndereco(string idEmpresa, Order order, CarteiraFactory carteiraFactory)
		{
			var enderecoPrincipal = CriarEnderecoPrincipal(order);
			var enderecoEntrega = CriarEnderecoEntrega(order);

			if (!(enderecoPrincipal is null))
			{
				carteiraFactory.SetarEnderecoPrincipal(enderecoPrincipal);
			}

			if (!(enderecoPrincipal is null) && !(enderecoEntrega is null))
			{
				carteiraFactory.SetarEnderecoEntrega(enderecoEntrega);
			}

			if (enderecoPrincipal is null && !(enderecoEntrega is null))
			{
				carteiraFactory.SetarEnderecoPrincipal(enderecoEntrega);
			}

			if (enderecoPrincipal is null && enderecoEntrega is null)
			{
				carteiraFactory.SetarEnderecoPrincipal(_pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa)).Carteira.EnderecoPrincipal);
			}
		}

		/// <summary>
		/// The municipality is matched on city and state names, ignoring accents and case, against
		/// the municipality value list; no match or any exception returns null. The number is
		/// empty, the street comes from region and the whole full_address goes to the complement.
		/// </summary>
		private Endereco CriarEnderecoEntrega(Order order)
		{
			Endereco endereco = null;
			
			try
			{
				var cidade = order.recipient_address.city;
				var estado = order.recipient_address.state;

				var municipios = new MunicipioValueObjectRepository().Dados;
				var municipio = municipios.FirstOrDefault(x => HelperString.RemoveDiacritics(x.Nome).ToLower().Equals(HelperString.RemoveDiacritics(cidade).ToLower()) && HelperString.RemoveDiacritics(x.Uf.Nome).ToLower().Equals(HelperString.RemoveDiacritics(estado).ToLower()));

				if (municipio is null)
				{
					return null;
				}

				endereco = FluentFactory<EnderecoFactory>.Init()
					.SetarNumero(string.Empty)
					.SetarBairro(order.recipient_address.district)
					.SetarCep(order.recipient_address.zipcode)
					.SetarComplemento(order.recipient_address.full_address)
					.SetarLogradouro(order.recipient_address.region)
					.SetarMunicipio(municipio)
					.SetarPais(municipio.Uf.Pais)
					.Criar();

			}
			catch (Exception)
			{
				//ignored
			}
			return endereco;
		}

		/// <summary>
		/// Uses the same municipality match, but the number and street are the second and third
		/// comma-separated parts of full_address; for example, "Rua A, 10, Centro" gives number "
		/// 10" and street " Centro". Fewer than three parts throws inside the try and returns null,
		/// which leaves SetarEndereco to use the delivery address.
		/// </summary>
		private Endereco CriarEnderecoPrincipal(Order order)
		{
			Endereco endereco = null;
			
			try
			{
				var cidade = order.recipient_address.city;
				var estado = order.recipient_address.state;

				var municipios = new MunicipioValueObjectRepository().Dados;
				var municipio = municipios.FirstOrDefault(x => HelperString.RemoveDiacritics(x.Nome).ToLower().Equals(HelperString.RemoveDiacritics(cidade).ToLower()) && HelperString.RemoveDiacritics(x.Uf.Nome).ToLower().Equals(HelperString.RemoveDiacritics(estado).ToLower()));

				if (municipio is null)
				{
					return null;
				}

				endereco = FluentFactory<EnderecoFactory>.Init()
					.SetarNumero(order.recipient_address.full_address.Split(',')[1])
					.SetarBairro(order.recipient_address.district)
					.SetarCep(order.recipient_address.zipcode)
					.SetarComplemento(order.recipient_address.full_address)
					.SetarLogradouro(order.recipient_address.full_address.Split(',')[2])
					.SetarMunicipio(municipio)
					.SetarPais(municipio.Uf.Pais)
					.Criar();

			}
			catch (Exception)
			{
				//ignored
			}
			return endereco;
		}
		
		/// <summary>
		/// Documents are set only when ApenasNumeros of the number has length 11 or 14; docType
		/// picks CPF or CNPJ, and the person is also given a client role. Any other length leaves
		/// the person without a document or client role.
		/// </summary>
		private void SetarDocumento(string docType, string docNumber, PessoaFactory pessoaFactory)
		{
			if (HelperString.ApenasNumeros(docNumber).Length != 11 && HelperString.ApenasNumeros(docNumber).Length != 14)
			{
				return;
			}

			pessoaFactory.SetarCNPJ(docType.Equals("CNPJ") ? docNumber : null)
			.SetarCPF(docType.Equals("CPF") ? docNumber : null)
			.SetarCliente(FluentFactory<ClienteFactory>.Init().Criar());
		}
		
		/// <summary>
		/// Single-token lookup by company; it returns null when none exists, which SalvarToken
		/// treats as a new token.
		/// </summary>
		private Token ObterTokenUsuario(string empresaReferencia)
		{
			var criterio = EntityBaseEmpresaSpecification<Token>.PorEmpresa(empresaReferencia);
			return _tokenRepositoryRead.FindOne(criterio);
		}
		#endregion
	}
}
