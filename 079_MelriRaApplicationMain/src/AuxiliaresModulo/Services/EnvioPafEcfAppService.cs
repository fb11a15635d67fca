/*
 * Builds, signs, stores and sends the fiscal files for Reduction Z and stock, and queries the tax
 * server about the company's pending items and listed files. Generation reads ECF register
 * records, fiscal coupons, the inventory and concluded purchase movements, and turns them into a
 * ReducaoZ or Estoque object. That object then goes through Assinar and Salvar on the matching
 * TransmissaoArquivoFiscoService. The Transmitir methods take no argument and are called after
 * Salvar, so they send what the service has stored. Whether a file is regenerated or skipped
 * depends on whether it already exists in its sent or pending folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosInventario;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioEstoque;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.Report.CustomSources;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using ArquivoReducaoZ = MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias.ArquivoReducaoZ;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Application service behind IEnvioPafEcfAppService. It holds no mutable state of its own; all
    /// work goes through the injected repositories and fiscal file services.
    /// </summary>
    public class EnvioPafEcfAppService : IEnvioPafEcfAppService
    {
        private readonly IInventarioService _inventarioService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        /// <summary>
        /// Read repository for fiscal coupons. Reduction Z item lines come from these coupons.
        /// </summary>
        private readonly IRepositoryRead<CupomFiscal> _cupomFiscalreRepositoryRead;
        /// <summary>
        /// Consultation services: one returns the contributor's pending items and the other lists
        /// files. Both are keyed by the company's IE.
        /// </summary>
        private readonly ConsultaArquivoFiscoService<ConsultarPendenciasContribuinte, RespostaConsultarPendenciasContribuinte> _consultarPendenciasService;
        private readonly ConsultaArquivoFiscoService<ListarArquivos, RespostaListarArquivos> _listarArquivosService;
        /// <summary>
        /// Transmission services, one per file type. They sign, store and transmit, and each can
        /// report whether a file was already sent.
        /// </summary>
        private readonly TransmissaoArquivoFiscoService<ReducaoZ, Resposta, RespostaManutencao> _transmissaoServidorReducaoZService;
        private readonly TransmissaoArquivoFiscoService<Estoque, Resposta, RespostaManutencao> _transmissaoServidorEstoqueService;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;

        /// <summary>
        /// Only stores the injected dependencies; nothing is validated or loaded here.
        /// </summary>
        public EnvioPafEcfAppService(TransmissaoArquivoFiscoService<ReducaoZ, Resposta, RespostaManutencao> transmissaoServidorReducaoZService,
            TransmissaoArquivoFiscoService<Estoque, Resposta, RespostaManutencao> transmissaoServidorEstoqueService,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IInventarioService inventarioService,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead, IRepositoryRead<CupomFiscal> cupomFiscalreRepositoryRead, ConsultaArquivoFiscoService<ConsultarPendenciasContribuinte, RespostaConsultarPendenciasContribuinte> consultarPendenciasService, ConsultaArquivoFiscoService<ListarArquivos, RespostaListarArquivos> listarArquivosService)
        {
            _transmissaoServidorReducaoZService = transmissaoServidorReducaoZService;
            _transmissaoServidorEstoqueService = transmissaoServidorEstoqueService;
            _inventarioService = inventarioService;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _cupomFiscalreRepositoryRead = cupomFiscalreRepositoryRead;
            _consultarPendenciasService = consultarPendenciasService;
            _listarArquivosService = listarArquivosService;
        }

        /// <summary>
        /// Returns false when the file named by EnderecoWebServicePafEcf.Arquivo is missing.
        /// Otherwise it returns true when the head-office start date is unset, or once that date
        /// has been reached.
        /// </summary>
        public Task<bool> VerificarWebServiceAtivo()
        {
            return Task.Factory.StartNew(() =>
            {
                var modeloDocumentoFiscal = new EnderecoWebServicePafEcf();
                if (!File.Exists(modeloDocumentoFiscal.Arquivo))
                    return false;

                var revenda = _configuracaoServidorRepositoryRead.GetConfiguracaoRevendaMatriz();
                // A start date equal to DateTime.MinValue counts as not configured and enables
                // sending at once. Otherwise, if the start is on day 10 and today is day 9, the
                // result is false; from day 10 on it is true.
                if (revenda.DataInicioEnvioArquivosBlocoX.Date == DateTime.MinValue)
                    return true;
                return (revenda.DataInicioEnvioArquivosBlocoX.Date <= DateTime.Now.Date);
            });
        }

        /// <summary>
        /// Only signs the deserialized Reduction Z and returns it as text. Nothing is saved or
        /// sent.
        /// </summary>
        public string AssinarReducaoZ(string xml)
        {
            var reducaoZ = (ReducaoZ)HelperXml.StringXmlToObject(xml, typeof(ReducaoZ));
            return _transmissaoServidorReducaoZService.Assinar(reducaoZ).ToText();
        }

        public Task<string> TransmitirReducaoZ(string xml)
        {
            var reducaoZ = (ReducaoZ)HelperXml.StringXmlToObject(xml, typeof(ReducaoZ));

            // When the service already reports this file as sent or transmitted, a completed task
            // carrying a message is returned, and neither Salvar nor Transmitir runs.
            if (_transmissaoServidorReducaoZService.VerificarExistenciaArquivoEnviadoTransmitido(reducaoZ))
            {
                return Task.Factory.StartNew(() =>
                        {
                            return "Nenhum arquivo com informações pendente para transmissão.";
                        });
            }

            _transmissaoServidorReducaoZService.Salvar(reducaoZ);
            return _transmissaoServidorReducaoZService.Transmitir();
        }

        /// <summary>
        /// Saves each Reduction Z whose file is not yet in its CaminhoEnviados folder, then calls
        /// Transmitir once. Transmitir runs even when the list is empty or every file is skipped.
        /// </summary>
        public Task<string> TransmitirReducoesZ(IEnumerable<string> xmls)
        {
            foreach (var xml in xmls)
            {
                var reducaoZ = (ReducaoZ)HelperXml.StringXmlToObject(xml, typeof(ReducaoZ));
                if (!File.Exists(Path.Combine(reducaoZ.CaminhoEnviados, reducaoZ.Arquivo)))
                {
                    _transmissaoServidorReducaoZService.Salvar(reducaoZ);
                }
            }

            return _transmissaoServidorReducaoZService.Transmitir();
        }

        /// <summary>
        /// Automatic stock file at average cost. Deserialization, checks and generation all run on
        /// a background task.
        /// </summary>
        public Task SalvarEstoque(bool arquivoMensal, string xml, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                var estoque = (Estoque)HelperXml.StringXmlToObject(xml, typeof(Estoque));

                //Verificar se já existe o arquivo pra não ter que gerar novamente, por enquanto não estou validando nada da informação inicial do xml, somente se há o arquivo    
                if (File.Exists(Path.Combine(estoque.CaminhoEnviados, estoque.Arquivo)) || File.Exists(Path.Combine(estoque.CaminhoPendentes, estoque.Arquivo)) || DateTime.Today.Year <= 2020)
                    return;

                // Runs only when the file is in neither the sent nor the pending folder, and only
                // while the current year is later than 2020.
                var estoquePreenchido = PreencherEstoque(arquivoMensal, estoque, ValorEscriturarInventario.CustoMedio, usuarioIdentity);
                _transmissaoServidorEstoqueService.Salvar(_transmissaoServidorEstoqueService.Assinar(estoquePreenchido));
            });
        }

        /// <summary>
        /// Fills the Estoque passed in with one ProdutoEstoque per inventory item and returns that
        /// same instance. A monthly file covers purchases from day 1 of the reference month;
        /// otherwise the period starts on 1 January of the reference year. Both periods end on the
        /// reference date.
        /// </summary>
        private Estoque PreencherEstoque(bool arquivoMensal, Estoque estoque, ValorEscriturarInventario valorEscriturarInventario, IUsuarioIdentity usuarioIdentity)
        {
            var dataInicial = arquivoMensal ? new DateTime(estoque.Mensagem.DadoEstoque.DataReferencia.Year, estoque.Mensagem.DadoEstoque.DataReferencia.Month, 1) : new DateTime(estoque.Mensagem.DadoEstoque.DataReferencia.Year, 1, 1);

            // Zero and negative balances are requested on purpose. Products with no stock but with
            // purchases in the period still have to be reported.
            var parametrosRelatorioInventario = ParametrosArquivoInventario.Criar()
                                                                           .ComValorEscriturar(valorEscriturarInventario)
                                                                           .ComGerarEstoqueZeradoOuNegativo(true)
                                                                           .ComData(estoque.Mensagem.DadoEstoque.DataReferencia);

            // The inventory is taken on the reference date for the user's company. A null item
            // list becomes an empty list.
            var itensRelatorio = _inventarioService.GerarArquivoInventario(parametrosRelatorioInventario, HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)).Itens.ToListEmptyWhenNull();

            // Selects the company's concluded movements that contain any inventory product. These
            // are purchase invoices filtered by entry/exit date, or electronic inbound invoices
            // filtered by issue date, within the period. Inside each movement, only product items
            // whose fiscal operation moves stock are kept, grouped by product and summed. The
            // flattened list can therefore hold one entry per product per movement.
            var dadosEntradas = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.And(
                MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                    MovimentacaoSpecification.PorSituacaoConcluido(EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)),
                    itensRelatorio.Select(x => x.ProdutoEmpresa.Id)),
                MovimentacaoSpecification.Or(MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(
                    MovimentacaoSpecification.PorDataHoraEntradaSaida(dataInicial, estoque.Mensagem.DadoEstoque.DataReferencia)),
                    MovimentacaoSpecification.PorTipo<NotaFiscalEletronicaEntrada>(
                        MovimentacaoSpecification.PorDataEmissao(dataInicial, estoque.Mensagem.DadoEstoque.DataReferencia)))))
            .ToListEmptyWhenNull()
            .SelectMany(entrada => entrada.Itens.Where(u => u is IItemProduto && u.To<IItemDocumentoAuxiliar>().OperacaoFiscal.MovimentaEstoque).GroupBy(group => group.ProdutoServicoEmpresaReferencia)
            .Select(itemGroup =>
             new
             {
                 Id = itemGroup.Key,
                 ValorTotalAquisicao = itemGroup.Sum(a => a.Total),
                 QuantidadeTotalAquisicao = itemGroup.Sum(a => a.Quantidade),
                 ValorTotalICMSDebitoFornecedor = itemGroup.OfType<IItemDocumentoAuxiliarProduto>().Where(p => p.Percentual is IPercentualTributado).Sum(a => a.Percentual.To<IPercentualTributado>().Valor),
                 ValorBaseCalculoICMSST = itemGroup.OfType<IItemDocumentoAuxiliarProduto>().Where(p => p.Percentual is IPercentualSubstituicaoTributaria).Sum(a => a.Percentual.To<IPercentualSubstituicaoTributaria>().ValorBaseCalculoSt),
                 ValorTotalICMSST = itemGroup.OfType<IItemDocumentoAuxiliarProduto>().Where(p => p.Percentual is IPercentualSubstituicaoTributaria).Sum(a => a.Percentual.To<IPercentualSubstituicaoTributaria>().ValorSt)
             })).ToListEmptyWhenNull();

            // Every inventory product is visited; its purchase figures are looked up by product
            // id.
            foreach (var produto in itensRelatorio)
            {
                // Takes the first entry whose id matches the product; any other matching entries
                // are not read.
                var dadoEntrada = dadosEntradas.FirstOrDefault(x => x.Id == produto.ProdutoEmpresa.Id);
                // A product is skipped only when it has no purchase entry and a quantity of zero
                // or less. A negative balance with purchases in the period is still written.
                if (dadoEntrada.IsNull() && produto.Quantidade <= 0)
                    continue;

                // Descriptive, tax and price fields come from the inventory item and its product.
                // The five acquisition totals fall back to 0 when no purchase entry was found.
                var produtoEstoque = new ProdutoEstoque()
                {
                    CodigoGTIN = produto.ProdutoEmpresa.ProdutoServico.To<Produto>().CodigoBarras,
                    CodigoCEST = produto.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria,
                    CodigoNCMSH = produto.ProdutoEmpresa.NcmNbs.Codigo,
                    CodigoProprio = produto.ProdutoEmpresa.ProdutoServico.CodigoInterno,
                    Descricao = produto.ProdutoEmpresa.ProdutoServico.Descricao,
                    Quantidade = produto.Quantidade,
                    Unidade = produto.ProdutoEmpresa.ProdutoServico.UnidadeMedida.Sigla,
                    Aliquota = produto.Aliquota,
                    Ippt = produto.ProdutoEmpresa.ProdutoServico.IndicadorProducaoPropriaTerceiro.Tipo,
                    Iat = produto.ProdutoEmpresa.ProdutoServico.IndicadorArredondamentoTruncamento.Tipo,
                    SituacaoTributaria = produto.PercentualNaoContrinuinte.SituacaoTributaria.Tipo,
                    ValorUnitario = produto.Preco,

                    ValorTotalAquisicao = dadoEntrada?.ValorTotalAquisicao ?? 0m,
                    QuantidadeTotalAquisicao = dadoEntrada?.QuantidadeTotalAquisicao ?? 0m,
                    ValorTotalICMSDebitoFornecedor = dadoEntrada?.ValorTotalICMSDebitoFornecedor ?? 0m,
                    ValorBaseCalculoICMSST = dadoEntrada?.ValorBaseCalculoICMSST ?? 0m,
                    ValorTotalICMSST = dadoEntrada?.ValorTotalICMSST ?? 0m
                };

                // Appends to the caller's object, so a second call on the same Estoque would add
                // the products again.
                estoque.Mensagem.DadoEstoque.AdicionarProduto(produtoEstoque);
            }

            return estoque;
        }

        /// <summary>
        /// Last day of the month: move one month ahead, take day 1 of that month, step back one
        /// day. Day 15 of a 30-day month goes to day 15 of the next month, then day 1 of the next
        /// month, then day 30. A day 31 that AddMonths clamps still lands in the next month, so the
        /// result is the same.
        /// </summary>
        private DateTime ObterUltimoDia(DateTime data)
        {
            var dataProximoMes = data.AddMonths(1);
            var primeiroDiaProximoMes = new DateTime(dataProximoMes.Year, dataProximoMes.Month, 1);
            return primeiroDiaProximoMes.AddDays(-1);
        }
        /// <summary>
        /// Sends the stock files stored by earlier Salvar calls.
        /// </summary>
        public Task<string> TransmitirEstoques()
        {
            return _transmissaoServidorEstoqueService.Transmitir();
        }

        /// <summary>
        /// Reads the NF-e certificate thumbprint from the user's server configuration and passes it
        /// to the certificate validation.
        /// </summary>
        public void ValidarCertificado(IUsuarioIdentity usuarioIdentity)
        {
            var thumb = _configuracaoServidorRepositoryRead.Get(usuarioIdentity).NFe.CertificadoDigitalNFeThumbPrint.Valor;
            CertificadoDigital.ValidarCertificado(thumb);
        }

        /// <summary>
        /// Generates, signs and saves one Reduction Z per CRZ in an inclusive range, then returns a
        /// summary text. In date mode the range is replaced by the lowest and highest CRZ of the
        /// R02 records for the fabrication number within the dates.
        /// </summary>
        public async Task<string> GerarArquivoReducaoZ(int crzInicial, int crzFinal, string numeroFabricacao, bool isPorCrz, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task.Run(() =>
            {
                List<string> arquivosComFalha = new List<string>();
                int totalArquivosGerados = 0;
                // If the person found is not an Emitente, the cast gives null. Each CRZ then fails
                // inside the try and is reported.
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;

                if (!isPorCrz)
                {
                    var registros = _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.PorDataMovimento(RegistroPafEcfSpecifications.PorNumeroFabricacao(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(), numeroFabricacao), dataInicial.Date, dataFinal.Date));
                    // With no R02 records in the period both bounds become 0. The loop then runs
                    // once for CRZ 0, and unless an R02 with CRZ 0 exists, that run is reported as
                    // a failure.
                    crzInicial = registros.Any() ? registros.Min(x => x.Registro.To<RegistroR02>().CRZ) : 0;
                    crzFinal = registros.Any() ? registros.Max(x => x.Registro.To<RegistroR02>().CRZ) : 0;
                }

                // Each CRZ is handled on its own. An exception is turned into a message naming the
                // CRZ, and the loop moves on. If the start is greater than the end, nothing runs.
                for (int crz = crzInicial; crz <= crzFinal; crz++)
                {
                    try
                    {
                        var arquivoReducaoZ = GerarArquivoReducaoZ(crz, numeroFabricacao, empresa);
                        var arquivoAssinado = _transmissaoServidorReducaoZService.Assinar(arquivoReducaoZ);

                        _transmissaoServidorReducaoZService.Salvar(arquivoAssinado);
                        totalArquivosGerados++;
                    }
                    catch (Exception ex)
                    {
                        arquivosComFalha.Add($"Erro ao processar CRZ: {crz}. {ex.Message}");
                    }
                }

                // Builds a success count line, then a failure count followed by each failure
                // message. If nothing was processed and nothing failed, the joined result is an
                // empty string.
                List<string> mensagemRetorno = new List<string>();
                if (totalArquivosGerados > 0)
                    mensagemRetorno.Add($"{totalArquivosGerados} arquivo(s) processado(s)!");

                if (arquivosComFalha.Count > 0)
                {
                    mensagemRetorno.Add($"{arquivosComFalha.Count} arquivo(s) com erro:");
                    mensagemRetorno.AddRange(arquivosComFalha);
                }

                return string.Join(Environment.NewLine, mensagemRetorno);
            });

            return result;
        }

        /// <summary>
        /// Builds one Reduction Z from the R02 record for this CRZ and fabrication number, the R03
        /// totalizers of the same CRZ, and the items of the company's coupons from the R02 movement
        /// date.
        /// </summary>
        private ReducaoZ GerarArquivoReducaoZ(int crz, string numeroFabricacao, Emitente emitente)
        {
            // The first match is used. A record that is not a RegistroR also yields null and is
            // treated as not found.
            var registroR02 = _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.PorRegistroR02Crz(RegistroPafEcfSpecifications.PorNumeroFabricacao(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(), numeroFabricacao), crz)).FirstOrDefault() as RegistroR;

            // The message is collected by the public method's catch, so a missing CRZ does not
            // stop the rest of the range.
            if (registroR02.IsNull())
                throw new Exception($"Registro R02 não encontrado para CRZ {crz}.");

            var currentR02 = registroR02.Registro as RegistroR02;
            var totalizadores = _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.PorRegistroR03Crz(RegistroPafEcfSpecifications.PorNumeroFabricacao(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR03>(), numeroFabricacao), crz)).Select(x => x.Registro as RegistroR03).ToListEmptyWhenNull();

            var itensRelatorio = _cupomFiscalreRepositoryRead.Find(MovimentacaoSpecification.PorNumeroFabricacao(MovimentacaoSpecification.PorDataMovimento(EntityBaseEmpresaSpecification<CupomFiscal>.PorEmpresa(emitente.Id), currentR02.DataDoMovimento), numeroFabricacao))
                        .SelectMany(x => x.ObterItensArquivoReducaoZ()).ToListEmptyWhenNull();
            var arquivoReducaoZ = EnvioPafEcfReducaoZ.Criar()
                                                     .ComIe(emitente.ObterIe())
                                                     .ComModelo(currentR02.ModeloDoEcf)
                                                     .ComNumeroFabricacao(registroR02.NumeroFabricacao + $"{currentR02.MfAdicional.LimparEspacos()}")
                                                     .ComCoo(currentR02.COO)
                                                     .ComCro(currentR02.CRO)
                                                     .ComCrz(currentR02.CRZ)
                                                     .ComDataMovimento(currentR02.DataDoMovimento)
                                                     .ComDataHora(currentR02.DataHoraDeEmissao)
                                                     .ComGrandeTotal(currentR02.GtFinal)
                                                     .ComVendaBruta(currentR02.VendaBrutaDiaria)
                                                     .ComTotalizadores(totalizadores.Where(x => x.IsTotalizadorEnvioPafEcf).Select(x => EnvioPafEcfTotalizador.Criar().ComValor(x.ValorAcumulado).ComNome(x.TotalizadorEnvioPafEcf)).ToListEmptyWhenNull());

            // The coupon items finish the file from the prepared builder, and that result is
            // returned.
            return itensRelatorio.GerarArquivoReducaoZ(arquivoReducaoZ);
        }

        /// <summary>
        /// Blocks on the web service check. When it passes, it runs only the stock service's
        /// consultation.
        /// </summary>
        public void IniciarConsultas()
        {
            if (!VerificarWebServiceAtivo().Result)
                return;

            _transmissaoServidorEstoqueService.Consultar();
        }

        /// <summary>
        /// Manual stock file using the valuation chosen by the caller. For a monthly file the
        /// reference date moves to the last day of its month, so the period runs from day 1 to that
        /// last day.
        /// </summary>
        public async Task<string> GerarArquivoEstoque(bool arquivoMensal, DateTime dataReferencia, ValorEscriturarInventario valorEscriturarInventario, IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                var estoque = new Estoque();
                estoque.Mensagem.DadoEstoque.DataReferencia = arquivoMensal ? ObterUltimoDia(dataReferencia) : dataReferencia;
                estoque.Mensagem.Estabelecimento.Ie = empresa.ObterIe();

                // Only the sent folder is checked here. A file still in the pending folder can be
                // generated again, whereas SalvarEstoque also skips pending files.
                if (File.Exists(Path.Combine(estoque.CaminhoEnviados, estoque.Arquivo)))
                {
                    return $"Já existe o arquivo '{estoque.Arquivo}' enviado para o período informado.";
                }

                var estoquePreenchido = PreencherEstoque(arquivoMensal, estoque, valorEscriturarInventario, usuarioIdentity);
                _transmissaoServidorEstoqueService.Salvar(_transmissaoServidorEstoqueService.Assinar(estoquePreenchido));

                // Reports the file name and the pending folder, since the file is saved but not
                // transmitted.
                return $"Arquivo '{estoque.Arquivo}' processado em {estoque.CaminhoPendentes}";
            });

            return result;
        }

        /// <summary>
        /// Looks up the user's company, builds the request from its IE with spaces removed and only
        /// digits kept, and returns the service's reply text.
        /// </summary>
        public async Task<string> ConsultarPendencias(IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                // The variable named cnpj holds the IE digits; the request field is IE.
                string cnpj = empresa.ObterIe().LimparEspacos().ApenasNumeros();

                var consultarPendencias = new ConsultarPendenciasContribuinte();
                consultarPendencias.Mensagem.IE = cnpj;
                return _consultarPendenciasService.Consultar(consultarPendencias);
            });

            return result;
        }

        /// <summary>
        /// Same lookup and IE cleaning as ConsultarPendencias, but it sends a file-listing request
        /// to the other consultation service.
        /// </summary>
        public async Task<string> ConsultarArquivos(IUsuarioIdentity usuarioIdentity)
        {
            var result = await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));
                string cnpj = empresa.ObterIe().LimparEspacos().ApenasNumeros();

                var listarArquivos = new ListarArquivos();
                listarArquivos.Mensagem.IE = cnpj;
                return _listarArquivosService.Consultar(listarArquivos);
            });

            return result;
        }
    }
}
