/*
 * Serves the mobile app's electronic invoice (NF-e) requests. It turns a stored sales order
 * (DocumentoAuxiliarVenda) into an outgoing NF-e, starts its transmission and later returns its
 * data, DANFE image or PDF, XML and boletos as Base64 strings. GerarNfe runs the main path in this
 * order: check the configuration, load and validate the order, build the note through the
 * sales-exit app service, rewrite item fiscal operations and installments from the phone's data,
 * mark the order's quantities as imported, start transmission on a background thread, then add the
 * note. The reading methods load a note by id and read its authorized or cancelled XML from the
 * company's file folder. Apart from JSON parsing in the string overload of GerarNfe, the public
 * methods put the exception message into ApiData.Exception instead of throwing.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutoServicoEmpresas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.DesktopAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.IoC;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.OrientacoesDanfe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using DevExpress.XtraPrinting;
using System.Drawing.Imaging;

namespace MelriRa.Application.Main.MobileDevices.Services
{
	public class NotaFiscalEletronicaMobileAppService : INotaFiscalEletronicaMobileAppService
	{
		/// <summary>
		/// All dependencies come from the constructor and are never reassigned afterwards.
		/// </summary>
		private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
		private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
		private readonly IMovimentacaoSaidaAppService _movimentacaoSaidaAppService;
		private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
		private readonly INotaFiscalEletronicaService _notaFiscalEletronicaService;
		private readonly IEnvioEmailMobileService _envioEmailMobileService;
		private readonly IRepositoryRead<Estoque> _estoqueRepositoryRead;
		private readonly IContaRepositoryRead _contaRepositoryRead;
		private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
		private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
		private readonly INaturezaOperacaoRepositoryRead _naturezaOperacaoRepositoryRead;
		private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
		/// <summary>
		/// Produces the PDF and XML files whose paths ObterDadosNotaFiscalEletronicaMobile reads
		/// back from disk.
		/// </summary>
		private readonly IGeradorArquivoDocumentoFiscalEletronicoMobile _geradorArquivoDocumentoFiscalEletronicoMobile;
		/// <summary>
		/// Boleto source for the e-mail, download and print paths. It returns a result whose Key is
		/// a file path that may be empty.
		/// </summary>
		private readonly IGerarBoletoDePagar _gerarBoletoDePagar;
		/// <summary>
		/// Server configuration. Together with the company configuration, it decides whether the
		/// DANFE hides the tax reform totals.
		/// </summary>
		private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;

		public NotaFiscalEletronicaMobileAppService(
			IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
			IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
			IMovimentacaoSaidaAppService movimentacaoSaidaAppService,
			IConfiguracaoRepositoryRead configuracaoRepositoryRead,
			INotaFiscalEletronicaService notaFiscalEletronicaService,
			IEnvioEmailMobileService envioEmailMobileService,
			IRepositoryRead<Estoque> estoqueRepositoryRead,
			IContaRepositoryRead contaRepositoryRead,
			IPessoaRepositoryRead pessoaRepositoryRead,
			ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
			INaturezaOperacaoRepositoryRead naturezaOperacaoRepositoryRead,
			IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
			IGeradorArquivoDocumentoFiscalEletronicoMobile geradorArquivoDocumentoFiscalEletronicoMobile,
			IGerarBoletoDePagar gerarBoletoDePagar,
			IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
		{
			//--> Repositorios
			_movimentacaoRepositoryRead = movimentacaoRepositoryRead;
			_movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
			_movimentacaoSaidaAppService = movimentacaoSaidaAppService;

			_configuracaoRepositoryRead = configuracaoRepositoryRead;
			_notaFiscalEletronicaService = notaFiscalEletronicaService;
			_envioEmailMobileService = envioEmailMobileService;
			_estoqueRepositoryRead = estoqueRepositoryRead;
			_contaRepositoryRead = contaRepositoryRead;
			_pessoaRepositoryRead = pessoaRepositoryRead;
			_sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
			_naturezaOperacaoRepositoryRead = naturezaOperacaoRepositoryRead;
			_operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
			_geradorArquivoDocumentoFiscalEletronicoMobile = geradorArquivoDocumentoFiscalEletronicoMobile;
			_gerarBoletoDePagar = gerarBoletoDePagar;
			_configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
		}

		/// <summary>
		/// Parses the JSON text with JavaScriptSerializer and forwards to the typed overload. A
		/// parse failure is thrown to the caller, because it happens outside that overload's try
		/// block.
		/// </summary>
		public async Task<ApiData<string>> GerarNfe(string parametros, IUsuarioIdentity usuarioIdentity)
		{
			var converteParametros = new JavaScriptSerializer().Deserialize<ParametrosCriarNotaFiscalEletronicaDto>(parametros);
			return await GerarNfe(converteParametros, usuarioIdentity);
		}

		/// <summary>
		/// Returns the new note's id in Data. On failure, only the exception message is returned,
		/// and work already persisted stays in place, for example the order update done while
		/// marking imported quantities.
		/// </summary>
		public async Task<ApiData<string>> GerarNfe(ParametrosCriarNotaFiscalEletronicaDto parametros, IUsuarioIdentity usuarioIdentity)
		{
			var result = new ApiData<string>();
			try
			{
				//--> Pega a configuração da empresa
				var configuracao = ObterConfiguracao(usuarioIdentity);

				//--> Busca o DAV que esta sendo processado no Facil Mobile
				var dav = ObterDav(parametros.NumeroPedido, usuarioIdentity.IdEmpresa);

				//--> Processa a NFe
				var nfe = await ImportarMovimentacaoParaDto(usuarioIdentity, dav, CriarMovimentacaoDto(), configuracao, parametros);

				//--> Altera as propriedades de acordo com o mobile
				ProcessarItens(nfe, configuracao);
				// To<NotaFiscalEletronicaSaida>() yields null for other note types, and
				// ProcessarParcelas then leaves the installments as imported. An empty Parcelas
				// list does the same.
				ProcessarParcelas(nfe.To<NotaFiscalEletronicaSaida>(), parametros.Parcelas);
				// Runs after the note is built, so the order's quantities are marked as imported
				// only once building and item or installment rewriting have succeeded.
				ProcessarQuantidadeImportadaParceialmente(usuarioIdentity, parametros);

				//--> Transmite
				TransmitirNfe(nfe, usuarioIdentity);
				_movimentacaoRepositoryWrite.Add(nfe);

				//--> Retornando id da NFe
				result.Data = nfe.Id.ToStringEmptyWhenDefault();
			}
			catch (Exception ex)
			{
				result.Exception = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Records every product item of the order in ItensBase as imported with its full stock
		/// movement quantities. No filter on cancelled items is applied here. The order is updated,
		/// then reloaded, and each ItensImportacaoParcial the repository returns is effectuated
		/// before a second Update. Each ObterDav call also reruns the order and stock checks.
		/// </summary>
		private void ProcessarQuantidadeImportadaParceialmente(IUsuarioIdentity usuarioIdentity, ParametrosCriarNotaFiscalEletronicaDto parametrosDto)
		{
			var dav = ObterDav(parametrosDto.NumeroPedido, usuarioIdentity.IdEmpresa);
			var itensImportacaoParcial = dav.ItensBase
				.OfType<ItemDocumentoAuxiliarProduto>()
				.Select(itemDav => ItemImportacaoParcial.Criar()
					.ComNumero(itemDav.Numero)
					.ComProdutoServicoEmpresaReferencia(itemDav.ProdutoServicoEmpresaReferencia)
					.ComQuantidadesImportar(itemDav.EstoqueMovimentacao.Quantidades)
				).ToList();

			dav.AdicionarItensImportacaoParcial(itensImportacaoParcial);
			_movimentacaoRepositoryWrite.Update(dav);

			// The second pass works on the reloaded order, so it effectuates the stored import
			// items rather than only the list built above.
			dav = ObterDav(parametrosDto.NumeroPedido, usuarioIdentity.IdEmpresa);
			foreach (var itemImportacaoParcial in dav.ItensImportacaoParcial)
			{
				itemImportacaoParcial.EfetivarEstoqueImportado();
			}

			_movimentacaoRepositoryWrite.Update(dav);
		}

		/// <summary>
		/// Chooses each item's fiscal operation from the two CFOPs configured for mobile notes.
		/// Example: EmpresaPessoaMesmaUf false, presential sale and final consumer give the
		/// in-state operation if it exists. EmpresaPessoaMesmaUf true gives the in-state operation
		/// when it exists, and otherwise leaves the item unchanged. EmpresaPessoaMesmaUf false in
		/// any other case gives the out-of-state operation.
		/// </summary>
		private void ProcessarItens(Movimentacao nfe, Configuracao configuracao)
		{
			// To<> returns null when the note lacks the interface, and ?? false then treats it as
			// not a final consumer.
			var isConsumidorFinal = nfe.To<IMovimentacaoIndicadorOperacaoConsumidorFinal>()?.IndicadorOperacaoConsumidorFinal
				.Is<ConsumidorFinal>() ?? false;

			var indicadorPresenca = nfe.To<IMovimentacaoIndicadorPresencaComprador>()?.IndicadorPresencaComprador.Is<OperacaoPresencial>() ?? false;

			var cfopDentroEstado = configuracao.Saida.CfopPadraoNfeMobileDentroEstado.Referencia;
			var cfopForaEstado = configuracao.Saida.CfopPadraoNfeMobileForaEstado.Referencia;

			// TryParseReferencia turns the configured references into ids. Either lookup may
			// return null, which the branches below test before using the operation.
			var operacaoFiscalCfopDentroEstado = _operacaoFiscalRepositoryRead.GetById(cfopDentroEstado.TryParseReferencia());
			var operacaoFiscalCfopForaEstado = _operacaoFiscalRepositoryRead.GetById(cfopForaEstado.TryParseReferencia());
			// Holds the negation of EmpresaPessoaMesmaUf: it is true when that property is false.
			var empresaMesmaUfPessoa = !nfe.EmpresaPessoaMesmaUf;

			// Only items of type ItemDocumentoAuxiliar are changed. The first matching rule wins
			// through continue.
			foreach (var item in nfe.ItensBase.OfType<ItemDocumentoAuxiliar>())
			{
				if (indicadorPresenca && empresaMesmaUfPessoa && isConsumidorFinal && operacaoFiscalCfopDentroEstado.IsNotNull())
				{
					item.SetarOperacaoFiscal(operacaoFiscalCfopDentroEstado);
					continue;
				}

				if (indicadorPresenca && empresaMesmaUfPessoa && !isConsumidorFinal && operacaoFiscalCfopForaEstado.IsNotNull())
				{
					item.SetarOperacaoFiscal(operacaoFiscalCfopForaEstado);
					continue;
				}

				if (!empresaMesmaUfPessoa && operacaoFiscalCfopDentroEstado.IsNotNull())
				{
					item.SetarOperacaoFiscal(operacaoFiscalCfopDentroEstado);
					continue;
				}

				if (empresaMesmaUfPessoa)
				{
					item.SetarOperacaoFiscal(operacaoFiscalCfopForaEstado);
				}
			}
		}

		/// <summary>
		/// Returns an ApiData with Data null and no Exception while the note is not Concluido,
		/// Rejeitado or Cancelado. Callers can thereby tell a still-pending note from an error.
		/// </summary>
		public ApiData<DadosMovimentacaoMobileDto> ObterNfe(string id, IUsuarioIdentity usuarioIdentity)
		{
			var result = new ApiData<DadosMovimentacaoMobileDto>();
			try
			{
				var notaFiscal = ObterNotaFiscalEletronicaSaida(id);
				if (notaFiscal.Situacao.IsNot<Concluido>() && notaFiscal.Situacao.IsNot<Rejeitado>() && notaFiscal.Situacao.IsNot<Cancelado>())
				{
					return result;
				}

				// The cast cannot fail here, because ObterNotaFiscalEletronicaSaida throws for
				// anything that is not NotaFiscalEletronicaSaida.
				result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(notaFiscal.To<NotaFiscalEletronicaSaida>());
			}
			catch (Exception ex)
			{
				result.Exception = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Boletos are looked up by the document id and attached to the e-mail. Data becomes true
		/// only after both awaits succeed.
		/// </summary>
		public async Task<ApiData<bool>> EnviarEmailNfe(string documentoFiscalId, string email, IUsuarioIdentity usuarioIdentity)
		{
			var result = new ApiData<bool>();
			try
			{
				var documentos = await _gerarBoletoDePagar.ObterBoletos(documentoFiscalId, usuarioIdentity);
				await _envioEmailMobileService.EnviarEmailDocumentoFiscal(email, documentoFiscalId, documentos);
				result.Data = true;
			}
			catch (Exception ex)
			{
				result.Exception = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Renders the DANFE from the XML file in the folder of the company's CPF/CNPJ. Only
		/// Concluido and Cancelado notes have such a file, so any other situation comes back as an
		/// exception message.
		/// </summary>
		public ApiData<string> ObterDanfe(string documentoFiscalId, bool pdf)
		{
			var result = new ApiData<string>();
			try
			{
				var nfe = ObterNotaFiscalEletronicaSaida(documentoFiscalId);
				var geradorArquivos = new GeradorArquivos(nfe.Empresa.CpfCnpj);
				var nfeProc = CriarProcNfe(ObterXml(nfe, geradorArquivos));

				var configuracao = _configuracaoRepositoryRead.Get(nfe.EmpresaReferencia.ToString());

				var suprimirTotaisReformaTributaria = Configuracao.SuprimirTotaisReformaTributariaDanfeNfe(configuracao, _configuracaoServidorRepositoryRead.Get(nfe.EmpresaReferencia.ToString()));

				// Quantity decimal places default to 2 when the configuration or any part of the
				// path to CasasDecimaisQuantidade is null. The pdf flag picks between PDF and PNG
				// output.
				var content= pdf ? ExportDanfeToPdf(nfeProc, configuracao?.Geral?.CasasDecimaisQuantidade?.Valor ?? 2, suprimirTotaisReformaTributaria) : ExportDanfeToPng(nfeProc, configuracao?.Geral?.CasasDecimaisQuantidade?.Valor ?? 2, suprimirTotaisReformaTributaria);
				result.Data = Convert.ToBase64String(content);
			}
			catch (Exception ex)
			{
				result.Exception = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// The generators return results whose Key is a file path. Each present file is read fully
		/// and Base64-encoded, and an empty Key leaves the matching DTO property null.
		/// </summary>
		public async Task<ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>> ObterDadosNotaFiscalEletronicaMobile(string documentoFiscalId, IUsuarioIdentity usuarioIdentity)
		{
			var result = new ApiData<ArquivosDocumentoFiscalEletronicoMobileDto>();
			try
			{
				var nfe = ObterNotaFiscalEletronicaSaida(documentoFiscalId);
				var dadosPdf = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarPdf(nfe);
				var dadosXml = _geradorArquivoDocumentoFiscalEletronicoMobile.GerarXml(nfe);
				// Uses the overload that takes the loaded note, whereas EnviarEmailNfe passes only
				// the id.
				var dadosBoleto = await _gerarBoletoDePagar.ObterBoletos(nfe, usuarioIdentity);
				var mobileDto = new ArquivosDocumentoFiscalEletronicoMobileDto();

				//Converte para byte[] e depois para string
				if (!string.IsNullOrEmpty(dadosPdf.Key))
				{
					using (var memoryStreamPdf = new MemoryStream(File.ReadAllBytes(dadosPdf.Key)))
					{
						memoryStreamPdf.Position = 0;
						mobileDto.Pdf = Convert.ToBase64String(memoryStreamPdf.ToArray());
					}
				}

				if (!string.IsNullOrEmpty(dadosXml.Key))
				{
					using (var memoryXml = new MemoryStream(File.ReadAllBytes(dadosXml.Key)))
					{
						memoryXml.Position = 0;
						mobileDto.Xml = Convert.ToBase64String(memoryXml.ToArray());
					}
				}

				if (!string.IsNullOrEmpty(dadosBoleto.Key))
				{
					using (var memoryStreamBoleto = new MemoryStream(File.ReadAllBytes(dadosBoleto.Key)))
					{
						memoryStreamBoleto.Position = 0;
						mobileDto.Boleto = Convert.ToBase64String(memoryStreamBoleto.ToArray());
					}
				}

				result.Data = mobileDto;
			}
			catch (Exception ex)
			{
				result.Exception = ex.Message;
			}
			return result;
		}

		/// <summary>
		/// Task.Run moves the synchronous file reading and report rendering to the thread pool. The
		/// lambda is async so it can await the boletos. Output is always PNG, and ObterBoletos
		/// receives true as its third argument, unlike the download path.
		/// </summary>
		public async Task<ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>> ObterDadosImpressao(string documentoFiscalId, IUsuarioIdentity usuarioIdentity)
		{
			//--> Obtendo Danfe e Boleto para impressão direta
			return await Task.Run(async () =>
			{
				var result = new ApiData<DocumentoFiscalEletronicoImpressaoMobileDto>();
				try
				{
					var nfe = ObterNotaFiscalEletronicaSaida(documentoFiscalId);
					var geradorArquivos = new GeradorArquivos(nfe.Empresa.CpfCnpj);
					var nfeProc = CriarProcNfe(ObterXml(nfe, geradorArquivos));

					var configuracao = _configuracaoRepositoryRead.Get(nfe.EmpresaReferencia.ToString());
					var content = ExportDanfeToPng(nfeProc, configuracao?.Geral?.CasasDecimaisQuantidade?.Valor ?? 2, Configuracao.SuprimirTotaisReformaTributariaDanfeNfe(configuracao, _configuracaoServidorRepositoryRead.Get(nfe.EmpresaReferencia.ToString())));
					var dadosBoleto = await _gerarBoletoDePagar.ObterBoletos(nfe, usuarioIdentity, true);

					result.Data = new DocumentoFiscalEletronicoImpressaoMobileDto()
					{
						Danfe = Convert.ToBase64String(content)
					};

					//Converte para byte[] e depois para string
					if (!string.IsNullOrEmpty(dadosBoleto.Key))
					{
						using (var memoryStreamBoleto = new MemoryStream(File.ReadAllBytes(dadosBoleto.Key)))
						{
							memoryStreamBoleto.Position = 0;
							result.Data.Boletos = Convert.ToBase64String(memoryStreamBoleto.ToArray());
						}
					}
				}
				catch (Exception ex)
				{
					result.Exception = ex.Message;
				}
				return result;
			});
		}

		/// <summary>
		/// Replaces the note's installments with ones built from the phone's list, keeping amounts
		/// and dates from the imported installments. A null list throws in Any(), and that
		/// exception reaches GerarNfe's catch.
		/// </summary>
		private void ProcessarParcelas(NotaFiscalEletronicaSaida notaFiscalEletronicaSaida, IEnumerable<ParcelaMobileDto> parcelasDto)
		{
			if (notaFiscalEletronicaSaida.IsNull() || !parcelasDto.Any())
			{
				return;
			}

			// Gathers distinct account ids so all referenced accounts load in one GetIn query.
			// Both parts of the union read the id from Conta.
			var idsContas = parcelasDto.Where(parcela => parcela.Conta.IsNotNull()).Select(x => x.Conta.Id.TryParseReferencia())
				.Union(parcelasDto.Where(parcela => !parcela.ContaReferencia.IsNullOrEmpty()).Select(x => x.Conta.Id.TryParseReferencia()))
				.Distinct().ToListEmptyWhenNull();

			var contas = _contaRepositoryRead.GetIn(x => x.Id, idsContas);
			// Loads every referenced card administrator in a single query, for
			// ObterEspeciePagamento to pick from.
			var administradorasCartao = _pessoaRepositoryRead.GetIn(x => x.Id, parcelasDto.Select(x => x.AdministradoraCartaoReferencia.TryParseReferencia()));
			// These are the installments imported from the order. Each phone installment is
			// matched to one by equal Ordem.
			var parcelasAtuais = notaFiscalEletronicaSaida.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimento>().ToListEmptyWhenNull();
			var parcelas = new List<Parcela>();

			// Processed in ascending Ordem. For example, phone installments 2 and 1 are built as 1
			// then 2, each copying amount and due date from the imported installment with the same
			// Ordem.
			foreach (var parcelaMobileDto in parcelasDto.OrderBy(x => x.Ordem))
			{
				var parcelaAtual = parcelasAtuais.FirstOrDefault(x => x.Ordem == parcelaMobileDto.Ordem);
				var especie = ObterEspeciePagamento(administradorasCartao, parcelaMobileDto);
				parcelas.Add(CriarParcela(parcelaMobileDto, contas, parcelaAtual, especie));
			}

			// A new PagamentoRecebimento holding only the rebuilt installments replaces the note's
			// current one.
			var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
				.SetarParcelas(parcelas)
				.Criar();

			notaFiscalEletronicaSaida.AtualizarRecebimento(pagamentoRecebimento);
		}

		/// <summary>
		/// Money, dates, cost centre, plan and customer come from the existing installment. The
		/// account, species, network and rate come from the phone. Id and Versao are copied so the
		/// result stands in for the existing installment rather than adding a new one.
		/// </summary>
		private static Parcela CriarParcela(ParcelaMobileDto dto, IEnumerable<Conta> contas,
			ParcelaRecebimento parcelaAtual, EspeciePagamento especie)
		{
			var parcela = FluentFactory<ParcelaFactory>.Init()
				.SetarValor(parcelaAtual.Valor)
				.SetarVencimento(parcelaAtual.Vencimento)
				.SetarCentroCusto(parcelaAtual.CentroCusto)
				.SetarPlanoConta(parcelaAtual.PlanoConta)
				.SetarConta(contas.FirstOrDefault(x => x.Id == dto.Conta.Id.TryParseReferencia()))
				.SetarDataEmissao(parcelaAtual.DataEmissao)
				.SetarDescricao(parcelaAtual.Descricao)
				.SetarDescricaoRede(dto.Rede)
				.SetarIsCarteiraDigital(especie.Is<EspeciePagamentoCarteiraDigital>())
				.SetarDocumento(parcelaAtual.Documento)
				.SetarEmpresa(parcelaAtual.Empresa)
				.SetarEspeciePagamento(especie)
				.SetarJuro(parcelaAtual.Juro)
				.SetarNomeUsuario(parcelaAtual.NomeUsuario)
				.SetarMulta(parcelaAtual.Multa)
				.SetarPessoa(especie.To<IEspecieAdministradoraCartao>()?.Pessoa ?? parcelaAtual.Pessoa)
				.SetarPessoaDocumentoFiscalNome(parcelaAtual.Pessoa.Nome)
				.SetarPessoaDocumentoFiscalReferencia(parcelaAtual.PessoaReferencia)
				.SetarTaxaRede(AdministradoraCartaoProjection.Morfar(dto.Taxa))
				.SetarGerarBoleto(parcelaAtual.EspeciePagamento.EspecieRecebimento.Codigo == 6 || parcelaAtual.EspeciePagamento.EspecieRecebimento.Codigo == 8)
				.SetarAtivo(parcelaAtual.Ativo)
				.SetarId(parcelaAtual.Id)
				.SetarVersao(parcelaAtual.Versao)
				.Criar();

			return parcela;
		}

		/// <summary>
		/// Resolves the species by code and enriches only card and digital-wallet codes. Every
		/// other code is returned as resolved.
		/// </summary>
		private static EspeciePagamento ObterEspeciePagamento(IEnumerable<Pessoa> administradorasCartao, ParcelaMobileDto parcelaMobileDto)
		{
			var especie = EspeciePagamentoValueObjectService.ObterEspeciePagamentoPorCodigo(parcelaMobileDto.EspeciePagamentoCodigo);
			switch (especie.Codigo)
			{
				case 2://--> CreditoCartao 
				case 7://--> DebitoCartao
					// The card type follows the rate flags, not the code. Example: code 2 with
					// Taxa.Debito true builds a card whose first argument is false but whose type
					// is TipoCartao.Debito.
					var tipoCartao = parcelaMobileDto.Taxa.Debito || parcelaMobileDto.Taxa.DebitoParcelado
						 ? TipoCartao.Debito
						 : TipoCartao.Credito;
					especie = new EspeciePagamentoCartao(
						especie.Codigo == 7,
						tipoCartao,
						parcelaMobileDto.Rede,
						parcelaMobileDto.CodigoAutorizacaoCartao,
						administradorasCartao.FirstOrDefault(x => x.Id == parcelaMobileDto.AdministradoraCartaoReferencia.TryParseReferencia()));
					break;
				case 24://--> CarteiraDigital
					// Rede fills both of the first two arguments, and CodigoAutorizacaoCartao
					// fills both the third and fifth.
					especie = new EspeciePagamentoCarteiraDigital(
						parcelaMobileDto.Rede,
						parcelaMobileDto.Rede,
						parcelaMobileDto.CodigoAutorizacaoCartao,
						administradorasCartao.FirstOrDefault(x => x.Id == parcelaMobileDto.AdministradoraCartaoReferencia.TryParseReferencia()),
						parcelaMobileDto.CodigoAutorizacaoCartao);
					break;
			}
			return especie;
		}

		/// <summary>
		/// Loads all stocks in one query. It then rejects items whose stock is tracked by grade,
		/// lot or serial but whose movement is the plain EstoqueMovimentacao type, meaning no
		/// grade, lot or serial detail was captured. Normal stocks, detailed movements and other
		/// stock kinds pass.
		/// </summary>
		private void ValidarEstoqueItens(IEnumerable<IItemDocumentoAuxiliarProduto> itens)
		{
			var estoques = _estoqueRepositoryRead.GetIn(x => x.Id, itens.Select(item => item.EstoqueMovimentacao.Id));
			foreach (var item in itens)
			{
				var estoque = estoques.FirstOrDefault(x => x.Id == item.EstoqueMovimentacao.Id);
				if (estoque.IsNormal) continue;

				if (item.EstoqueMovimentacao.IsExactlyObject<EstoqueMovimentacao>() && estoque.Is<EstoqueGrade>())
					throw new Exception($"O item {item.ProdutoServico.Descricao} é controlado por 'Grade' e não possui dados da grade vendida. Este pedido deve ser faturado através do Sistema ZenriZo");

				if (item.EstoqueMovimentacao.IsExactlyObject<EstoqueMovimentacao>() && estoque.Is<EstoqueLote>())
					throw new Exception($"O item {item.ProdutoServico.Descricao} é controlado por 'Lote' e não possui dados do lote vendido. Este pedido deve ser faturado através do Sistema ZenriZo");

				if (item.EstoqueMovimentacao.IsExactlyObject<EstoqueMovimentacao>() && estoque.Is<EstoqueSerial>())
					throw new Exception($"O item {item.ProdutoServico.Descricao} é controlado por 'Serial' e não possui dados dos seriais vendidos. Este pedido deve ser faturado através do Sistema ZenriZo");
			}
		}

		/// <summary>
		/// Any id that does not resolve to a NotaFiscalEletronicaSaida, including other movement
		/// types, gives the same not-found message. Callers receive the note with its payments and
		/// receipts already filled.
		/// </summary>
		private NotaFiscalEletronica ObterNotaFiscalEletronicaSaida(string id)
		{
			var nfe = _movimentacaoRepositoryRead.GetById(id.TryParseReferencia()) as NotaFiscalEletronica;
			if (nfe.IsNull() || nfe.IsNot<NotaFiscalEletronicaSaida>())
				throw new Exception($"Nenhuma NF-e localizada com o ID {id}.");
			_movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(nfe);
			return nfe;
		}

		/// <summary>
		/// Renders the simplified DANFE report and exports it as a 600 dpi PNG into memory.
		/// </summary>
		private static byte[] ExportDanfeToPng(NFeProc nfeProc, int casasDecimaisQuantidade, bool suprimirTotaisReformaTributaria)
		{
			using (var memoryStream = new MemoryStream())
			{
				((Relatorio)new RelatorioDanfeSimplificado().ComNfeProc(nfeProc).ComCasasDecimaisQuantidade(casasDecimaisQuantidade).ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributaria))
						.Processar()
						.ExportToImage(memoryStream, new ImageExportOptions
						{
							Resolution = 600,
							Format = ImageFormat.Png
						});
				return memoryStream.GetBuffer();
			}
		}

		/// <summary>
		/// Same report as the PNG export, written as PDF.
		/// </summary>
		private static byte[] ExportDanfeToPdf(NFeProc nfeProc, int casasDecimaisQuantidade, bool suprimirTotaisReformaTributaria)
		{
			using (var memoryStream = new MemoryStream())
			{
				((Relatorio)new RelatorioDanfeSimplificado().ComNfeProc(nfeProc).ComCasasDecimaisQuantidade(casasDecimaisQuantidade).ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReformaTributaria))
						.Processar()
						.ExportToPdf(memoryStream);

				return memoryStream.GetBuffer();
			}
		}

		/// <summary>
		/// Deserializes the XML text into an NFeProc for the DANFE report.
		/// </summary>
		private static NFeProc CriarProcNfe(string xml)
		{
			var nfe = HelperXml.StringXmlToObject(xml, typeof(NFeProc)).To<NFeProc>();
			if (string.IsNullOrEmpty(xml))
				throw new Exception("Arquivo ProcNFe não localizado.");
			return nfe;
		}

		/// <summary>
		/// Picks the folder by situation, reading by access key. Concluido reads the authorized
		/// folder and Cancelado the cancellation folder. Any other situation leaves the string
		/// empty and throws.
		/// </summary>
		private static string ObterXml(Movimentacao nfe, GeradorArquivos geradorArquivos)
		{
			var xml = string.Empty;
			if (nfe.Situacao.Is<Concluido>())
			{
				xml = geradorArquivos.ObterXmlPastaAutorizado(nfe.ObterChaveAcesso());
			}
			else if (nfe.Situacao.Is<Cancelado>())
			{
				xml = geradorArquivos.ObterXmlPastaCancelamento(nfe.ObterChaveAcesso());
			}

			if (string.IsNullOrEmpty(xml))
				throw new Exception("Arquivo XML não localizado.");
			return xml;
		}

		/// <summary>
		/// Builds the note DTO from the order through the sales-exit app service, then overrides
		/// fields with mobile values. The assignments must follow the import call, because that
		/// call returns the DTO they write to.
		/// </summary>
		private async Task<Movimentacao> ImportarMovimentacaoParaDto(IUsuarioIdentity usuarioIdentity,
			DocumentoAuxiliarVenda dav, MovimentacaoDto nfeDto, Configuracao configuracao,
			ParametrosCriarNotaFiscalEletronicaDto parametrosDto)
		{
			var indicadorPresenca = IndicadoresPresencaComprador.ObterPorCodigo(parametrosDto.CodigoIndicadorPresenca);
			var indicadorOperacao = IndicadoresOperacaoConsumidorFinal.ObterPorCodigo(parametrosDto.CodigoIndicadorOperacao);
			var naturezasOperacao = _naturezaOperacaoRepositoryRead.GetAll();
			var sequencia = _sequenciaMovimentacaoRepositoryRead.GetOneBy(x => x.Id, configuracao.Saida.SequenciaMovimentacaoNFe.ReferenciaObjectId);
			nfeDto = await _movimentacaoSaidaAppService.ImportarMovimentacoesParaDto(nfeDto, new[] { dav.Id.ToStringEmptyWhenDefault() }, usuarioIdentity, false);
			nfeDto.FinalidadeEmissaoNfe = FinalidadesEmissaoNFe.ObterPorCodigo(1).ProjectedAsDto();
			// Zero means the phone sent no DANFE orientation. It is replaced by 3 on the caller's
			// DTO itself before the lookup.
			if (parametrosDto.CodigoIndicadorDanfe == 0)
			{
				parametrosDto.CodigoIndicadorDanfe = 3;
			}
			nfeDto.OrientacaoDanfe = OrientacoesDanfe.ObterPorCodigo(parametrosDto.CodigoIndicadorDanfe).ProjectedAsDto();
			// Presence indicator code 1 is set here and then overwritten with the phone's
			// indicator a few lines below.
			nfeDto.IndicadorPresencaComprador = IndicadoresPresencaComprador.ObterPorCodigo(1).ProjectedAsDto();
			nfeDto.OrigemMobile = true;
			nfeDto.OrigemPedirMenu = dav.OrigemPedirMenu;
			nfeDto.SequenciaMovimentacao = sequencia.ProjectedAsDto();
			// Series is empty when the configured sequence is not a SequenciaNFe.
			nfeDto.Serie = sequencia.To<SequenciaNFe>()?.Serie ?? string.Empty;
			// Uses the nature of operation whose description exactly equals the configured mobile
			// default. When no default is configured, it uses nature code 1.
			nfeDto.NaturezaOperacao = !string.IsNullOrEmpty(configuracao.Saida.NaturezaOperacaoPadraoMobile.Valor)
				? naturezasOperacao.FirstOrDefault(x => x.Descricao.Equals(configuracao.Saida.NaturezaOperacaoPadraoMobile.Valor)).ProjectedAsDto()
				: NaturezasOperacao.ObterPorCodigo(1).ProjectedAsDto();
			nfeDto.IndicadorOperacao = indicadorOperacao.ProjectedAsDto();
			nfeDto.IndicadorPresencaComprador = indicadorPresenca.ProjectedAsDto();
			// Discount, other expenses, freight and carrier are copied from the order's
			// proportional totals, so the note matches the order.
			nfeDto.TotalDescontoAplicado = dav.TotalDescontoProporcional;
			nfeDto.TotalOutrasDespesas = dav.TotalOutrasDespesasProporcional;
			nfeDto.ModalidadeFrete = dav.ModalidadeFrete.ProjectedAsDto();
			nfeDto.TotalFrete = dav.TotalFrete;
			nfeDto.Transportadora = dav.Transportadora.ProjectedPessoaHistoricoAsDto();

			// The vehicle is set only when the phone sent one. Any exception while building it is
			// swallowed, so a bad vehicle entry does not stop the note from being generated.
			try
			{
				if (parametrosDto.Veiculo != null && parametrosDto.Veiculo.IsNotNull())
				{
					nfeDto.Veiculo = new VeiculoDto
					{
						Placa = parametrosDto.Veiculo.Placa,
						Antt = parametrosDto.Veiculo.Antt,
						Uf = UFValueObjectService.ObterPorSigla(parametrosDto.Veiculo.Uf).ProjectedAsDto()
					};
				}
			}
			catch (Exception)
			{

			}

			ReferenciarChaveAcesso(nfeDto, parametrosDto);

			// Turns the DTO into the domain Movimentacao returned to GerarNfe, using the user name
			// and configuration.
			return nfeDto.MorfarNotaFiscalEletronicaSaida(usuarioIdentity.NomeUsuario, configuracao);
		}

		/// <summary>
		/// Adds a referenced document only when the trimmed key has exactly 44 characters. The
		/// untrimmed value is stored, so " &lt;44 chars&gt; " passes the check and keeps its
		/// spaces. It replaces any referenced documents the import produced.
		/// </summary>
		private static void ReferenciarChaveAcesso(MovimentacaoDto nfeDto,
			ParametrosCriarNotaFiscalEletronicaDto parametrosDto)
		{
			var chaveAcesso = HelperString.ToStringEmptyWhenNull(parametrosDto.NfeReferenciada).Trim();
			if (string.IsNullOrEmpty(chaveAcesso) || chaveAcesso.Length != 44)
			{
				return;
			}

			var doc = new DocumentoFiscalReferenciadoDto
			{
				ChaveAcesso = parametrosDto.NfeReferenciada
			};

			nfeDto.DocumentosFiscaisReferenciados = new[] { doc };
		}

		/// <summary>
		/// Starting DTO of type NotaFiscalEletronica marked CalculadoPeloSistema, passed into the
		/// import.
		/// </summary>
		private MovimentacaoDto CriarMovimentacaoDto()
		{
			return new MovimentacaoDto(TipoMovimentacao.NotaFiscalEletronica)
			{
				CalculadoPeloSistema = true
			};
		}

		/// <summary>
		/// Fails before any order is read when no NF-e numbering sequence is configured.
		/// </summary>
		private Configuracao ObterConfiguracao(IUsuarioIdentity usuarioIdentity)
		{
			var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
			if (!configuracao.Saida.SequenciaMovimentacaoNFe.IsValid)
				throw new Exception("Sequência de númeração para NF-e não definida");
			return configuracao;
		}

		/// <summary>
		/// Finds the order by company and number. It throws when the order is missing, not a
		/// DocumentoAuxiliarVenda, or already Concluido, and it validates stock for non-cancelled
		/// product items. During one GerarNfe call it runs three times.
		/// </summary>
		private DocumentoAuxiliarVenda ObterDav(int numeroDav, string idEmpresa)
		{
			var dav =
					_movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorDocumentoAuxiliarVenda(
							MovimentacaoSpecification.PorNumero(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa), numeroDav)))
							as
							DocumentoAuxiliarVenda;
			if (dav.IsNull())
				throw new Exception($"Pedido de venda #{numeroDav} não encontrado.");

			if (dav.Situacao.Is<Concluido>())
				throw new Exception($"Pedido de venda #{numeroDav} já foi faturado.");

			ValidarEstoqueItens(dav.Itens.Where(item => !item.Cancelado).OfType<IItemDocumentoAuxiliarProduto>());
			return dav;
		}

		/// <summary>
		/// Runs transmission on a dedicated low-priority background thread, so GerarNfe returns
		/// without waiting for it. As a background thread, it does not keep the process alive.
		/// </summary>
		private void TransmitirNfe(Movimentacao movimentacao, IUsuarioIdentity usuarioIdentity)
		{
			var thread = new Thread(() =>
			{
				//--> Espera 1,5s para dar tempo e criar o DAV importado.
				Thread.Sleep(1500);
				try
				{
					_notaFiscalEletronicaService.Transmitir(
							new List<IDocumentoFiscalEletronico> { movimentacao.To<IDocumentoFiscalEletronico>() }, usuarioIdentity, null);

					// Efetivar runs only when transmission left the note Autorizado.
					if (movimentacao.Situacao.Is<Autorizado>())
						movimentacao.Efetivar(usuarioIdentity.NomeUsuario);
				}
				catch (Exception ex)
				{
					// Failures are only logged, because the caller has already received the note
					// id.
					LoggerFactory.CreateLog().LogError("Ocorreu um erro ao efetivar NF-e Mobile", ex);
				}
				finally
				{
					// Runs after success and failure alike, so the note's state after the
					// transmission attempt is always written back.
					_movimentacaoRepositoryWrite.Update(movimentacao);
				}
			})
			{
				Priority = ThreadPriority.Lowest,
				IsBackground = true
			};

			thread.Start();
		}

		/// <summary>
		/// Finds an NF-e by number and series within the user's company. Unlike the id overload, it
		/// does not require the exit subtype and fills no payments. It returns null Data while the
		/// note is not in a final situation.
		/// </summary>
		public ApiData<DadosMovimentacaoMobileDto> ObterNfe(long numeroNfe, string serie, IUsuarioIdentity usuarioIdentity)
		{
			var result = new ApiData<DadosMovimentacaoMobileDto>();
			try
			{
				var specification = MovimentacaoSpecification.PorSerie(
						MovimentacaoSpecification.PorTipo(
								MovimentacaoSpecification.PorNumero(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa), numeroNfe),
								TipoMovimentacao.NotaFiscalEletronica), serie);
				var nfe = _movimentacaoRepositoryRead.FindOne(specification);
				if (nfe.IsNull())
					throw new Exception($"NF-e número {numeroNfe} série {serie} não localizada.");

				if (nfe.Situacao.IsNot<Concluido>() && nfe.Situacao.IsNot<Rejeitado>() && nfe.Situacao.IsNot<Cancelado>())
				{
					return result;
				}

				result.Data = DocumentoFiscalEletronicoMobileProjection.ProjectedAsMobileDto(nfe);
			}
			catch (Exception ex)
			{
				result.Exception = ex.Message;
			}
			return result;
		}
	}
}
