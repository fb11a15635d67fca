/*
 * Turns a mobile order into an NFC-e, sends it to the tax authority and builds a receipt for a
 * mobile printer, either as an image, as a list of text lines, or both.
 * CriarNotaFiscalConsumidorEletronica fills the order's dependencies, creates the note and hands
 * it to EmitirNotaOnline. That method tries online transmission and falls back to offline
 * contingency when the service is unreachable. An authorized note is then finalized on a
 * background thread. ObterImpressao reads the stored proc XML back through ObterNFeProc and lays
 * out the receipt; ObterImpressoPorDocumentoFiscalId reuses it to reprint a stored note.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using DevExpress.XtraReports.UI;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Impressao = MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile.Impressao;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
	/// <summary>
	/// Stateless apart from its injected repositories. The one per-call state that crosses threads
	/// is the note object, which the background finalization thread and the receipt builder both
	/// use.
	/// </summary>
	[DoNotVirtualize]
	public class NotaFiscalConsumidorEletronicaMobileService : INotaFiscalConsumidorEletronicaMobileService
	{
		/// <summary>
		/// Value written back to the server configuration after a temporary switch to offline
		/// contingency.
		/// </summary>
		private const int TipoEmissaoNormal = 1;
		/// <summary>
		/// Emission type that makes EmitirContingenciaAutomatica skip transmission and emit offline
		/// directly. It is also set temporarily when the online service is found unavailable.
		/// </summary>
		private const int TipoEmissaoContingenciaOffline = 9;
		/// <summary>
		/// Compared with the proc's tpAmb to add the no-fiscal-value notice to the receipt.
		/// </summary>
		private const int TipoAmbienteHomologacao = 2;

		#region Dependences

		/// <summary>
		/// Used directly to transmit the note or emit it offline.
		/// </summary>
		private readonly INotaFiscalConsumidorEletronicaService _notaFiscalConsumidorEletronicaService;
		/// <summary>
		/// Read directly for the emission type and the service-status probe, and also passed to the
		/// order's dependency filling.
		/// </summary>
		private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
		/// <summary>
		/// Persists the note after emission and again after background finalization.
		/// </summary>
		private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
		/// <summary>
		/// Used only to load a stored note for reprinting.
		/// </summary>
		private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
		/// <summary>
		/// Read directly for print options, and also passed to the order's dependency filling.
		/// </summary>
		private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
		/// <summary>
		/// Like most repositories below, used here only as an argument to
		/// PedidoMobile.PreencherDependencias.
		/// </summary>
		private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
		private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
		private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
		private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
		private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
		private readonly IContaRepositoryRead _contaRepositoryRead;
		/// <summary>
		/// Writes the changed NFC-e emission type during automatic contingency.
		/// </summary>
		private readonly IRepositoryBaseWrite<ConfiguracaoServidor> _configuracaoServidorRepositoryWrite;
		private readonly IRepositoryRead<TabelaPreco> _tabelaRepositoryRead;
		private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
		private readonly IObjetoRepositoryRead _objetoRepositoryRead;
		private readonly IRepositoryEmpresaRead<RelacaoEspecieConta> _relacaoEspecieContaRepositoryRead;

		public NotaFiscalConsumidorEletronicaMobileService(
			INotaFiscalConsumidorEletronicaService notaFiscalConsumidorEletronicaService,
			IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
			IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
			IConfiguracaoRepositoryRead configuracaoRepositoryRead,
			IPessoaRepositoryRead pessoaRepositoryRead,
			ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
			IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
			IRepositoryRead<RegistroAbastecimento> abastecimentoRepositoryRead,
			IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
			IContaRepositoryRead contaRepositoryRead,
			IRepositoryBaseWrite<ConfiguracaoServidor> configuracaoServidorRepositoryWrite,
			IRepositoryRead<TabelaPreco> tabelaRepositoryRead,
			IRepositoryRead<FormaPagamento> formaPagamentoRepositoryRead,
			IObjetoRepositoryRead objetoRepositoryRead,
			IRepositoryEmpresaRead<RelacaoEspecieConta> relacaoEspecieContaRepositoryRead, 
			IMovimentacaoRepositoryRead movimentacaoRepositoryRead)
		{
			_notaFiscalConsumidorEletronicaService = notaFiscalConsumidorEletronicaService;
			_configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
			_movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
			_configuracaoRepositoryRead = configuracaoRepositoryRead;
			_pessoaRepositoryRead = pessoaRepositoryRead;
			_sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
			_produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
			_abastecimentoRepositoryRead = abastecimentoRepositoryRead;
			_operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
			_contaRepositoryRead = contaRepositoryRead;
			_configuracaoServidorRepositoryWrite = configuracaoServidorRepositoryWrite;
			_tabelaRepositoryRead = tabelaRepositoryRead;
			_formaPagamentoRepositoryRead = formaPagamentoRepositoryRead;
			_objetoRepositoryRead = objetoRepositoryRead;
			_relacaoEspecieContaRepositoryRead = relacaoEspecieContaRepositoryRead;
			_movimentacaoRepositoryRead = movimentacaoRepositoryRead;
		}

		#endregion

		#region Public

		/// <summary>
		/// Returns the receipt for a new NFC-e built from the mobile order. A rejection surfaces as
		/// an exception whose message is the note history's observation, so the caller gets no
		/// receipt for a rejected note. Any exception from online transmission while the service
		/// still answers also propagates from here.
		/// </summary>
		public Impressao CriarNotaFiscalConsumidorEletronica(Emitente empresa, IUsuarioIdentity usuarioIdentity, PedidoMobile pedidoMobile, LarguraImpressoMobile larguraImpressora)
		{
			// Loaded once and shared by dependency filling and receipt layout, so both see the
			// same print settings.
			Configuracao configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

			// The result of CriarNotaFiscalConsumidorEletronica is cast to
			// NotaFiscalConsumidorEletronica, so any other movement type would fail here with an
			// invalid cast.
			NotaFiscalConsumidorEletronica notaFiscalConsumidorEletronica = (NotaFiscalConsumidorEletronica)pedidoMobile.PreencherDependencias(
				_objetoRepositoryRead,
				_formaPagamentoRepositoryRead,
				_tabelaRepositoryRead,
				_configuracaoRepositoryRead,
				_configuracaoServidorRepositoryRead,
				_pessoaRepositoryRead,
				_sequenciaMovimentacaoRepositoryRead,
				null,
				_produtoServicoEmpresaRepositoryRead,
				_abastecimentoRepositoryRead,
				_operacaoFiscalRepositoryRead,
				_contaRepositoryRead,
				_relacaoEspecieContaRepositoryRead,
				empresa,
				usuarioIdentity.NomeUsuario,
				0,
				TipoMovimentacao.NotaFiscalConsumidorEletronica,
				configuracao)
				.CriarNotaFiscalConsumidorEletronica();

			// Returns after transmission and persistence; finalization of an authorized note may
			// still be running on another thread when the receipt is built below.
			EmitirNotaOnline(notaFiscalConsumidorEletronica, usuarioIdentity);

			// Checked after emission because emission sets the situation. Any situation other than
			// Rejeitado, including contingency, proceeds to printing.
			if (notaFiscalConsumidorEletronica.Situacao is Rejeitado)
			{
				throw new Exception(notaFiscalConsumidorEletronica.Historico.Observacao);
			}
			else
			{
				return ObterImpressao(notaFiscalConsumidorEletronica, configuracao, empresa, larguraImpressora);
			}
		}

		#endregion

		#region SEFAZ

		/// <summary>
		/// Emits the note, saves it, and, only when the resulting situation is Autorizado, starts
		/// finalization on a background thread. Other situations, such as an offline contingency
		/// note, are saved and left as they are.
		/// </summary>
		private void EmitirNotaOnline(NotaFiscalConsumidorEletronica notaFiscalConsumidor, IUsuarioIdentity usuarioIdentity)
		{
			EmitirContingenciaAutomatica(usuarioIdentity, notaFiscalConsumidor);

			// Saved before the situation check so the emission outcome is stored whether or not
			// the note is authorized.
			_movimentacaoRepositoryWrite.Update(notaFiscalConsumidor);

			if (notaFiscalConsumidor.Situacao is Autorizado == false)
				return;

			// Finalization runs off the request thread. The finally block saves the note and
			// publishes the effectivation event even when Efetivar throws, and that failure is
			// only logged with the note number.
			Thread thread = new Thread(() =>
			{
				try
				{
					notaFiscalConsumidor.Efetivar(usuarioIdentity.NomeUsuario);
				}
				catch (Exception e)
				{
					LoggerFactory.CreateLog().LogError($"Falha ao efetivar NFC-e #{notaFiscalConsumidor.Numero}", e);
				}
				finally
				{
				   _movimentacaoRepositoryWrite.Update(notaFiscalConsumidor);
				   notaFiscalConsumidor.PublicarEventoDeEfetivacao();
				}
			});
			// A background thread does not keep the process alive, so a shutdown can cut
			// finalization short.
			thread.IsBackground = true;
			thread.Priority = ThreadPriority.Lowest;
			thread.Start();
		}

		/// <summary>
		/// Chooses between online transmission and offline contingency. When the configured NFC-e
		/// type is already offline contingency, or the connection check fails, the note is emitted
		/// offline directly and the configuration is left unchanged. When transmission throws, the
		/// service status is probed. If the service is unavailable, the stored type is switched to
		/// offline, the note is emitted offline, and the type is set to normal. If the service
		/// answers, the original exception is rethrown.
		/// </summary>
		private void EmitirContingenciaAutomatica(IUsuarioIdentity usuarioIdentity, IDocumentoFiscalEletronico documentoFiscal)
		{
			var config = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            if (config.NFe.TipoEmissaoNFCe.Valor != TipoEmissaoContingenciaOffline && CheckConexao())
            {
                try
                {
                    _notaFiscalConsumidorEletronicaService.Transmitir(new[] { documentoFiscal }, usuarioIdentity, null);
                }
                catch (Exception)
                {
                    if (!ServicoDisponivel(config, documentoFiscal))
                    {
                        AlterarTipoEmissao(usuarioIdentity, TipoEmissaoContingenciaOffline);
                        _notaFiscalConsumidorEletronicaService.EmitirEmContingenciaOffline(documentoFiscal, usuarioIdentity, false);
                        // Writes the normal type regardless of what the type was before the
                        // switch.
                        AlterarTipoEmissao(usuarioIdentity, TipoEmissaoNormal);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            else
            {
                _notaFiscalConsumidorEletronicaService.EmitirEmContingenciaOffline(documentoFiscal, usuarioIdentity, false);
            }
			
		}

		/// <summary>
		/// CheckForInternetConnection reports failure by throwing, so any exception means no
		/// connection.
		/// </summary>
		private bool CheckConexao()
		{
			try
            {
                ConexaoInternet.CheckForInternetConnection();
                return true;
            }
            catch (Exception)
			{
				return false;
			}
		}

        /// <summary>
        /// Probes the authority's status service with a strategy built from the company and server
        /// settings. A non-empty response counts as available. Any exception, including the cast of
        /// the company to JuridicaHistorico or a missing address part, counts as unavailable and so
        /// leads the caller into offline contingency.
        /// </summary>
        private bool ServicoDisponivel(ConfiguracaoServidor configuracaoServidor, IDocumentoFiscalEletronico documentoFiscalEletronico)
        {
            try
            {
                var documentoFiscalStrategyFactory = FluentFactory<DocumentoFiscalStrategyFactory>
                        .Init()
                        .SetarCnpjEmpresa(((JuridicaHistorico)documentoFiscalEletronico.Empresa).Cnpj)
                        .SetarCodigoIbgeUfEmpresa(documentoFiscalEletronico.Empresa.EnderecoPrincipal.Municipio.Uf.CodigoIbge)
                        .SetarTipoAmbiente(configuracaoServidor.NFe.TipoAmbiente.Valor)
                        .SetarTipoDocumento(TipoDocumento.NFCe)
                        .SetarTipoEmissao(configuracaoServidor.NFe.TipoEmissaoNFe.Valor)
                        .SetarTumbPrint(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor)
                        .SetarPin(configuracaoServidor.NFe.Pin.ValorDescifrado);

                IDocumentoFiscalStrategy documentoFiscalStrategy = documentoFiscalStrategyFactory
                        .SetarEmpresaReferencia(configuracaoServidor.EmpresaReferencia.ToString())
                        .SetarProxy(configuracaoServidor.Geral.ObterProxy())
                        .SetarGerarNovosCodigosPagamentoNt2020006(configuracaoServidor.NFe.GerarNovosCodigosPagamentoNt2020006)
                        .SetarGerarQRVersao3Nt2025001(configuracaoServidor.NFe.GerarQRVersao3Nt2025001)
                        .SetarGerarCamposReferenteReformaTributariaConsumo(configuracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo)
                        .Criar();
                return !string.IsNullOrEmpty(documentoFiscalStrategy.ConsultarSituacaoServico());
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the server configuration again instead of reusing the caller's copy, sets only the
        /// NFC-e emission type and writes the whole configuration back.
        /// </summary>
        private void AlterarTipoEmissao(IUsuarioIdentity usuarioIdentity, int tipoEmissao)
        {
            var config = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            config.NFe.TipoEmissaoNFCe.SetarValor(tipoEmissao);

            _configuracaoServidorRepositoryWrite.Update(config);
        }
		
		/// <summary>
		/// Loads the proc XML saved for the note's access key, from the files kept under the
		/// company's CPF/CNPJ, and deserializes it. When the situation code is 4, the cancelled
		/// proc file is read instead. The `as` cast yields null if the deserialized object is not
		/// an NFeProc.
		/// </summary>
		public NFeProc ObterNFeProc(NotaFiscalConsumidorEletronica nfce)
		{
			GeradorArquivos geradorArquivos = new GeradorArquivos(nfce.Empresa.CpfCnpj);
			int modelo = nfce.Situacao.Codigo;
			object resultado;
			if (modelo == 4)
				resultado = geradorArquivos.ObterProcNfeCancelada(nfce.ChaveAcesso);
			else
				resultado = geradorArquivos.ObterProcNfe(nfce.ChaveAcesso);

			return HelperXml.StringXmlToObject((string)resultado, typeof(NFeProc)) as NFeProc;
		}

		/// <summary>
		/// Renders the DANFE NFC-e to a 600 dpi PNG and returns it as Base64. The A4 setting takes
		/// precedence over the printer width; otherwise Velox uses the 56/57/58 mm layout and every
		/// other width uses the 79/80 mm layout. Any failure is logged with its message and yields
		/// null, and the text receipt is still built without the image.
		/// </summary>
		public string ObterImpressoBase64(NFeProc nfeProc, Configuracao configuracao, Emitente emitente, LarguraImpressoMobile larguraImpressora)
		{
			try
			{
				MemoryStream imagem = new MemoryStream();
				// Each report receives a single parameter "Via" with value 1, and the proc as its
				// object.
				var parametros = new Parametros
				{
					ListaDeParametros = new List<IParametro>
					{
						new Parametro
						{
							Tipo = typeof(int),
							Titulo = "Via",
							Valor = 1
						}
					},
					Objeto = nfeProc
				};

				if (configuracao.Saida.ImprimirDanfeNfceEmFolhaA4.Valor)
				{
					RelatorioDanfeNfceA4 relatorioDanfeNfceA4 = new RelatorioDanfeNfceA4(nfeProc, emitente.Imagem, true);
					relatorioDanfeNfceA4.Parametros = parametros;

					relatorioDanfeNfceA4.Processar().ExportToImage(imagem, new DevExpress.XtraPrinting.ImageExportOptions
					{
						Resolution = 600,
						Format = System.Drawing.Imaging.ImageFormat.Png
					});
				}
				else if (larguraImpressora == LarguraImpressoMobile.Velox)
				{
					RelatorioDanfeNfce56Mm57Mm58Mm relatorioDanfeNfce56Mm57Mm58Mm = new RelatorioDanfeNfce56Mm57Mm58Mm(nfeProc, configuracao.Saida.ImprimirDetalheDaVendaNfce.Valor, 0, emitente.Imagem, true, configuracao.Saida.ImprimirItemResumidoDanfeNfce.Valor, false);
					relatorioDanfeNfce56Mm57Mm58Mm.Parametros = parametros;

					relatorioDanfeNfce56Mm57Mm58Mm.Processar().ExportToImage(imagem, new DevExpress.XtraPrinting.ImageExportOptions
					{
						Resolution = 600,
						Format = System.Drawing.Imaging.ImageFormat.Png
					});
				}
				else
				{
					RelatorioDanfeNfce79Mm80Mm relatorioDanfeNfce79Mm80Mm = 
						new RelatorioDanfeNfce79Mm80Mm(nfeProc, configuracao.Saida.ImprimirDetalheDaVendaNfce.Valor,
							                                       configuracao.Saida.ImprimirItemResumidoDanfeNfce.Valor,
							                                       configuracao.Saida.ImprimirItemResumidoDanfeNfce.Valor,
																   0, 
																   emitente.Imagem,
																   true,
																   false);

					relatorioDanfeNfce79Mm80Mm.Parametros = parametros;

					relatorioDanfeNfce79Mm80Mm.Processar().ExportToImage(imagem, new DevExpress.XtraPrinting.ImageExportOptions
					{
						Resolution = 600,
						Format = System.Drawing.Imaging.ImageFormat.Png
					});
				}

				// Stores a debug copy when running in the test environment; errors there are
				// swallowed, so the copy never affects the returned Base64.
				SalvarEmLogImagemImpressaoNfce(imagem);

				// ToArray copies the whole buffer regardless of the stream position, so the stream
				// needs no rewind.
				return Convert.ToBase64String(imagem.ToArray());
			}
			catch (Exception e)
			{
				LoggerFactory.CreateLog().LogError("Erro ao gerar impressão base64", e.Message);
			}
			return null;
		}

			/// <summary>
			/// Reprints a stored note. It returns null when the id does not load a movement, or
			/// when the movement is not an NFC-e.
			/// </summary>
			public Impressao ObterImpressoPorDocumentoFiscalId(Emitente empresa, string documentoFiscalId, LarguraImpressoMobile larguraImpressao)
			{
				// Configuration is looked up by the company id here, while new notes use the
				// user's company id.
				Configuracao configuracao = _configuracaoRepositoryRead.Get(empresa.Id.ToString());
				NotaFiscalConsumidorEletronica notaFiscalConsumidorEletronica = _movimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(documentoFiscalId)) as NotaFiscalConsumidorEletronica;

				if (notaFiscalConsumidorEletronica == null)
				{
					return null;
				}

				return ObterImpressao(notaFiscalConsumidorEletronica, configuracao, empresa, larguraImpressao);
			}

		#endregion

		#region Métodos Privados

		/// <summary>
		/// Only in the test environment, saves the rendered image under Logs/ImpressaoMobile next
		/// to the running executable. The file name has minute resolution, for example
		/// 05-03-2024_1407.jpeg, so two prints within one minute write to the same file.
		/// </summary>
		private static void SalvarEmLogImagemImpressaoNfce(MemoryStream imagem)
		{
			try
			{
				if (!AmbienteTeste.IsValid) return;

				Image returnImage = Image.FromStream(imagem);

				var path = Path.Combine(HelperString.ToStringEmptyWhenNull(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName)),
					"Logs",
					"ImpressaoMobile");

				if (!Directory.Exists(path))
					Directory.CreateDirectory(path);

				returnImage.Save($"{path}\\{DateTime.Now:dd-MM-yyyy}_{DateTime.Now:HHmm}.jpeg");
			}
			catch
			{
				// ignored
			}
		}

		/// <summary>
		/// Builds the text receipt line by line from the proc XML rather than from the note entity,
		/// except for the CNPJ, consumer document, number and series. Each InformacaoImpressao is
		/// one printed row, and each Coluna is a cell in that row. The image is attached only when
		/// a non-default width is requested. A null proc would throw at the first field access.
		/// </summary>
		private Impressao ObterImpressao(NotaFiscalConsumidorEletronica notaFiscal,
										 Configuracao configuracao,
										 Emitente empresa,
										 LarguraImpressoMobile largura)
		{
			NFeProc proc = ObterNFeProc(notaFiscal);

			Impressao impressao = new Impressao();

			if (largura != default(LarguraImpressoMobile))
				impressao.RelatorioBase64 = ObterImpressoBase64(proc, configuracao, empresa, largura);

			// A 32-wide separator row, made by padding an empty string with '-', recurs between
			// the sections below.
			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(proc.NFe.InfNFe.Emit.xNome.ToUpper()).IsCentralizado().ComDestaque()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Format("CNPJ: {0}", notaFiscal.Empresa.CpfCnpjFormatado)).IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Concat(
				string.Format("{0}, ", proc.NFe.InfNFe.Emit.enderEmit.xLgr),
				string.Format("{0} - ", proc.NFe.InfNFe.Emit.enderEmit.nro),
				string.Format("{0} ", proc.NFe.InfNFe.Emit.enderEmit.xBairro),
				string.Format("{0} - ", proc.NFe.InfNFe.Emit.enderEmit.xMun),
				string.Format("{0}", proc.NFe.InfNFe.Emit.enderEmit.UF).ToUpper())).IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("DOCUMENTO AUXILIAR DA NOTA FISCAL").IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("DE CONSUMIDOR ELETRÔNICA").IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("Não permite aproveitamento de crédito de ICMS").IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			// An empty authorization protocol marks the note as contingency. The same notice
			// appears again near the bottom where the protocol would be.
			if (string.IsNullOrEmpty(proc.protNFe.infProt.nProt))
			{
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("EMITIDA EM CONTINGÊNCIA").IsCentralizado().ComDestaque()));
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("Pendente de autorização").IsCentralizado()));
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));
			}

			// Item detail is optional. Each value string joins quantity and unit without a space.
			// For example, qCom 2.5, uCom UN, vUnCom 3.1 and vProd 7.75 give "2.5UN  3.10  7.75",
			// with separators following the current culture.
			if (configuracao.Saida.ImprimirDetalheDaVendaNfce.Valor)
			{
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("CÓDIGO  DESCRIÇÃO")).Add(Coluna.Criar().ComTexto("QTD  UNIT  TOTAL").IsAlinhadoDireita()));

				foreach (var item in proc.NFe.InfNFe.Det)
				{
					string descricao = string.Format("{0} {1}", item.Prod.cProd, item.Prod.xProd).ToUpper();
					string valores = string.Concat(
						string.Format("{0:#0.####}", item.Prod.qCom),
						string.Format("{0}  ", item.Prod.uCom),
						string.Format("{0:#0.00##}  ", item.Prod.vUnCom),
						string.Format("{0:n2}", item.Prod.vProd));

					// Olivetti prints the description and values side by side in one row; every
					// other width uses two rows per item.
					if (largura == LarguraImpressoMobile.Olivetti)
					{
						impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(descricao)).Add(Coluna.Criar().ComTexto(valores).IsAlinhadoDireita()));
					}
					else
					{
						impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(descricao)));
						impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(valores).IsAlinhadoDireita()));
					}
				}

				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));
			}

			// The item count is the number of Det entries, not the sum of quantities. The label
			// column has weight 3 so the count stays narrow.
			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("QTD TOTAL DE ITENS").ComPeso(3)).Add(Coluna.Criar().ComTexto($"{proc.NFe.InfNFe.Det.Count}").IsAlinhadoDireita()));

			impressao.Add(
				InformacaoImpressao.Criar()
					.Add(Coluna.Criar().ComTexto("VALOR TOTAL R$"))
					.Add(Coluna.Criar().ComTexto($"{proc.NFe.InfNFe.Total.ICMSTot.vProd:n2}").IsAlinhadoDireita()));

			// Surcharge, delivery and discount rows are printed only when their total is positive.
			if (proc.NFe.InfNFe.Total.ICMSTot.vOutro > 0)
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("ACRÉSCIMO R$")).Add(Coluna.Criar().ComTexto($"{proc.NFe.InfNFe.Total.ICMSTot.vOutro:n2}").IsAlinhadoDireita()));

			if (proc.NFe.InfNFe.Total.ICMSTot.vFrete > 0)
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("VALOR DA ENTREGA R$")).Add(Coluna.Criar().ComTexto($"{proc.NFe.InfNFe.Total.ICMSTot.vFrete:n2}").IsAlinhadoDireita()));

			if (proc.NFe.InfNFe.Total.ICMSTot.vDesc > 0)
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("DESCONTO R$")).Add(Coluna.Criar().ComTexto($"{proc.NFe.InfNFe.Total.ICMSTot.vDesc:n2}").IsAlinhadoDireita()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("VALOR A PAGAR R$").ComDestaque()).Add(Coluna.Criar().ComTexto($"{proc.NFe.InfNFe.Total.ICMSTot.vNF:n2}").IsAlinhadoDireita().ComDestaque()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			// The rows under this header come from the obsCont entries of the additional info,
			// each shown as its field name and text. A null obsCont list would throw here.
			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("FORMA DE PGTO")).Add(Coluna.Criar().ComTexto("VALOR PAGO").IsAlinhadoDireita()));

			foreach (var observacao in proc.NFe.InfNFe.InfAdic.obsCont)
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(observacao.xCampo)).Add(Coluna.Criar().ComTexto(observacao.xTexto).IsAlinhadoDireita()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("CONSULTE PELA CHAVE DE ACESSO EM").IsCentralizado().ComDestaque()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(proc.NFe.infNFeSupl.UrlChave).IsCentralizado()));

			// The access key is printed in groups of four characters: positions 0–23 as six groups
			// on one row and 24–43 as five groups on the next. For a 44-character key this gives
			// eleven groups.
			string chave = proc.protNFe.infProt.chNFe;

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Concat(HelperString.CopiarTexto(chave, 0, 4, true), " ", HelperString.CopiarTexto(chave, 4, 4, true), " ", HelperString.CopiarTexto(chave, 8, 4, true), " ", HelperString.CopiarTexto(chave, 12, 4, true), " ", HelperString.CopiarTexto(chave, 16, 4, true), " ", HelperString.CopiarTexto(chave, 20, 4, true))).IsCentralizado()));
			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Concat(HelperString.CopiarTexto(chave, 24, 4, true), " ", HelperString.CopiarTexto(chave, 28, 4, true), " ", HelperString.CopiarTexto(chave, 32, 4, true), " ", HelperString.CopiarTexto(chave, 36, 4, true), " ", HelperString.CopiarTexto(chave, 40, 4, true))).IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			// Without a recipient the consumer is unidentified. Otherwise the document, name and
			// address rows each appear only when present. The document comes from the note's
			// Pessoa, not from the XML.
			if (proc.NFe.InfNFe.Dest == null)
			{
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("CONSUMIDOR NÃO IDENTIFICADO").IsCentralizado().ComDestaque()));
			}
			else
			{
				if (!string.IsNullOrEmpty(notaFiscal.Pessoa.Documento))
					impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Format("CONSUMIDOR {0}", notaFiscal.Pessoa.DocumentoFormatado)).IsCentralizado().ComDestaque()));

				if (!string.IsNullOrEmpty(proc.NFe.InfNFe.Dest.xNome))
					impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(proc.NFe.InfNFe.Dest.xNome).IsCentralizado()));

				if (proc.NFe.InfNFe.Dest.enderDest != null)
					impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Concat(
						string.Format("{0}, ", proc.NFe.InfNFe.Dest.enderDest.xLgr),
						string.Format("{0} - ", proc.NFe.InfNFe.Dest.enderDest.nro),
						string.Format("{0} ", proc.NFe.InfNFe.Dest.enderDest.xBairro),
						string.Format("{0} - ", proc.NFe.InfNFe.Dest.enderDest.xMun),
						string.Format("{0}", proc.NFe.InfNFe.Dest.enderDest.UF))).IsCentralizado()));
			}

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			// Number and series are zero-padded. For example, number 123 and series 1 print as
			// "000000123" and "001".
			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Format("NFC-e No.: {0:000000000} Série: {1:000}", proc.NFe.InfNFe.Ide.nNF, proc.NFe.InfNFe.Ide.serie)).ComDestaque().IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Format("Emissão: {0:G}", proc.NFe.InfNFe.Ide.dhEmi)).ComDestaque().IsCentralizado()));

			// An authorized note shows its protocol and receipt time; a contingency note repeats
			// the pending-authorization notice instead.
			if (!string.IsNullOrEmpty(proc.protNFe.infProt.nProt))
			{
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Format("Protocolo de autorização: {0}", proc.protNFe.infProt.nProt)).ComDestaque().IsCentralizado()));
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Format("Data de autorização: {0:G}", proc.protNFe.infProt.dhRecbto)).ComDestaque().IsCentralizado()));
			}
			else
			{
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("EMITIDA EM CONTINGÊNCIA").IsCentralizado().ComDestaque()));
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("Pendente de autorização").IsCentralizado()));
			}

			if (proc.NFe.InfNFe.Ide.tpAmb == TipoAmbienteHomologacao)
			{
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO").IsCentralizado().ComDestaque()));
				impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto("SEM VALOR FISCAL").IsCentralizado().ComDestaque()));
			}

			// The QR code content is passed as text and marked with IsQrCode, so the printer side
			// renders it as a code.
			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(proc.NFe.infNFeSupl.QrCode.Conteudo).IsQrCode().IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			// Round-tripping through ASCII bytes leaves only ASCII text, and any character outside
			// ASCII becomes '?'.
			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(Encoding.UTF8.GetString(Encoding.ASCII.GetBytes(proc.NFe.InfNFe.InfAdic.infCpl))).IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(string.Concat("Sistema ZenriZo ", InformacoesSistema.ObterReleaseSistema())).IsCentralizado()));

			impressao.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(HelperString.PreencherComCaractereDireita("", 32, '-')).IsCentralizado()));

			// Attaches the note's number and series to the receipt as document metadata, separate
			// from the printed rows.
			impressao.ComInformacaoDocumento(InformacaoDocumento.Criar().ComNumero(notaFiscal.Numero).ComSerie(notaFiscal.Serie));

			return impressao;
		}

		#endregion
	}
}
