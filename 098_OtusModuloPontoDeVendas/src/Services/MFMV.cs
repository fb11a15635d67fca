/*
 * Two services live here. FarmaciaService runs pharmacy PBM operations: each call builds a fresh
 * provider through the PbmFactory fluent chain and stamps it with a number from a rolling counter
 * shared by the instance. It turns Rejeitado responses into exceptions and stores TransacaoPbm
 * records once a sale or confirmation goes through. Most methods that take a PreDocumentoFiscal
 * act only for PortalDrogaria and quietly do nothing for other types. RegistrosPafNfceService
 * fetches report lines from a remote service, writes them to a text file under a Fiscal folder
 * beside the executable, signs and appends the signature to that file, then tells the user where
 * it went.
 */
using System;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Collections.Generic;

using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;

using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.ViewModels;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;

using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using static MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperIEnumerable;
using static MelriRa.Infrastructure.Crosscutting.NetFramework.Signature.Assinaturas;

namespace Otus.Modulo.PontoDeVendas.Services
{
    /// <summary>
    /// Mutable holder for a network name, an NSU and an amount, all set by the constructor.
    /// </summary>
    public class InformacaoTransacao
    {
        public InformacaoTransacao(string rede, string nsu, decimal valor)
        {
            Rede = rede;
            Nsu = nsu;
            Valor = valor;
        }

        public string Rede { get; set; }
        public string Nsu { get; set; }
        public decimal Valor { get; set; }
    }
    
    public class FarmaciaService : IFarmaciaService
    {
        private readonly IRepositoryWrite<TransacaoPbm> _transacaoPbmRepositoryWrite;
        /// <summary>
        /// Per-instance counter behind ObterNumeroSequencial. It starts at 0, so the first number
        /// handed out is 1.
        /// </summary>
        private int _numeroSequencial = 0;

        public FarmaciaService(IRepositoryWrite<TransacaoPbm> transacaoPbmRepositoryWrite) 
            => _transacaoPbmRepositoryWrite = transacaoPbmRepositoryWrite;

        /// <summary>
        /// Hands out numbers from 1 to 9999 in a cycle: 9998 becomes 9999, and the next call sees
        /// 9999, resets to 0 and returns 1. Every factory chain in this class takes one number. A
        /// method that calls TestarAtividade first therefore uses two consecutive numbers.
        /// </summary>
        private int ObterNumeroSequencial()
        {
            if (_numeroSequencial == 9999)
            {
                _numeroSequencial = 0;
            }

            return _numeroSequencial += 1;
        }

        /// <summary>
        /// Builds a provider for the given PBM and runs its activity test, discarding any result.
        /// The other operations call this before their real request.
        /// </summary>
        public void TestarAtividade(TipoPbm pbm)
        {
            FluentFactory<PbmFactory>
                .Init()
                .SetarPbm(pbm)
                .SetarNumeroSequencial(ObterNumeroSequencial())
                .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                .Criar()
                .TestarAtividade();
        }

        /// <summary>
        /// Passes the query straight to the provider. A Rejeitado status throws with the provider's
        /// message. An Aprovado status with an empty authorized-product list also throws. Any other
        /// status is returned unchanged for the caller to handle.
        /// </summary>
        public IRetornoConsulta Consultar(string numeroAutorizacao, bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao, TipoPbm pbm)
        {
            var retorno =
                FluentFactory<PbmFactory>
                    .Init()
                    .SetarPbm(pbm)
                    .SetarNumeroSequencial(ObterNumeroSequencial())
                    .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                    .Criar()
                    .Consultar(numeroAutorizacao, numeroCartaoPortalDrogaria, operadora, cnpjEstabelecimento, numeroPdv, dadosComplementares, indicadorContinuacao);

            if (retorno.Status == Status.Rejeitado)
            {
                throw new Exception(retorno.MensagemRetorno);
            }
            
            if (retorno.Status == Status.Aprovado && !retorno.ProdutosAutorizados.Any())
            {
                throw new Exception("Autorização não possui produtos autorizados.");
            }

            return retorno;
        }

        /// <summary>
        /// Returns null when there is no document or its PBM is not PortalDrogaria. Otherwise it
        /// tests activity, sends the items built by ObterItens under the stored authorization
        /// number, and wraps the receipt and authorized products. A rejection throws.
        /// </summary>
        public RetornoProdutosAutorizadosComprovante EfetivarTransacao(bool numeroCartaoPortalDrogaria, string operadora, string cnpjEstabelecimento, int numeroPdv, string dadosComplementares, int indicadorContinuacao, PreDocumentoFiscal preDocumentoFiscal, long numeroDocumento)
        {
            // IsNull is checked first, so a null document returns null here instead of failing on
            // RetornoConsultaPbm.
            if (preDocumentoFiscal.IsNull() || preDocumentoFiscal.RetornoConsultaPbm.TipoPbm != TipoPbm.PortalDrogaria)
            {
                return null;
            }

            TestarAtividade(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm);

            var pbmService =
                FluentFactory<PbmFactory>
                    .Init()
                    .SetarPbm(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm)
                    .SetarNumeroSequencial(ObterNumeroSequencial())
                    .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                    .Criar();

            var itensPdv = ObterItens(preDocumentoFiscal);

            var retorno =
                pbmService.EfetivarTransacao(
                    preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao,
                    numeroCartaoPortalDrogaria,
                    operadora,
                    cnpjEstabelecimento,
                    numeroPdv,
                    dadosComplementares,
                    indicadorContinuacao,
                    preDocumentoFiscal.Numero,
                    itensPdv);

            if (retorno.Status == Status.Rejeitado)
            {
                throw new Exception(retorno.MensagemRetorno);
            }

            return new RetornoProdutosAutorizadosComprovante(retorno.ReciboImpressao, retorno.ProdutosAutorizados);
        }

        /// <summary>
        /// Builds the product list sent to the provider. Active PBM items are converted for the
        /// document's PBM type first. For PortalDrogaria only, each converted item's net price is
        /// capped at the matching sale item's unit price, and all active non-PBM items are appended
        /// after the PBM ones. For other PBM types only the active PBM items are returned.
        /// </summary>
        public IEnumerable<IProdutoVendido> ObterItens(PreDocumentoFiscal preDocumentoFiscal)
        {
            var produtos = new List<IProdutoVendido>();

            var itensPbm =
                preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalPbm>()
                    .Where(x => x.Ativo)
                    .Select(x => x.ObterProdutoVendido(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm))
                    .ToListEmptyWhenNull();

            if (preDocumentoFiscal.RetornoConsultaPbm.TipoPbm == TipoPbm.PortalDrogaria)
            {
                foreach (var produtoVendido in itensPbm)
                {
                    // Matches on barcode across every item in the document, active or not, PBM or
                    // not, and takes the first hit. First throws if no item carries that barcode.
                    var itemPdv = preDocumentoFiscal.Itens.First(x => x.ProdutoServicoLocal.Barras.Equals(produtoVendido.To<ProdutoVendidoPortalDrogaria>().CodigoBarras));

                    // Lowers the net price only when the sale price is below it. A net price of
                    // 12.50 against a unit price of 10.00 becomes 10.00. Against a unit price of
                    // 15.00 it stays 12.50.
                    if (itemPdv.PrecoUnitario < produtoVendido.To<ProdutoVendidoPortalDrogaria>().PrecoLiquido)
                    {
                        produtoVendido.To<ProdutoVendidoPortalDrogaria>().PrecoLiquido = itemPdv.PrecoUnitario;
                    }
                }
            }

            produtos.AddRange(itensPbm);

            if (preDocumentoFiscal.RetornoConsultaPbm.TipoPbm == TipoPbm.PortalDrogaria)
            {
                // Active items that are not ItemDocumentoFiscalPbm are added only when at least
                // one exists.
                if (preDocumentoFiscal.Itens.Where(x => !(x is ItemDocumentoFiscalPbm) && x.Ativo).ToListEmptyWhenNull().Any())
                {
                    var itensNaoPbm = preDocumentoFiscal.Itens.Where(x => !(x is ItemDocumentoFiscalPbm) && x.Ativo).ToListEmptyWhenNull();

                    var produtosVendidosNaoPbm = new List<ProdutoVendidoPortalDrogaria>();
                    // Each non-PBM item sends its catalogue price in both price positions, its
                    // quantity converted with ToInt, and its item number.
                    produtosVendidosNaoPbm.AddRange(itensNaoPbm.Select(x => new ProdutoVendidoPortalDrogaria(x.ProdutoServicoLocal.Barras, x.ProdutoServicoLocal.Quantidade.ToInt(), x.ProdutoServicoLocal.Preco, x.ProdutoServicoLocal.Preco, x.NumeroItem)));

                    produtos.AddRange(produtosVendidosNaoPbm);
                }
            }

            return produtos;
        }

        /// <summary>
        /// Cancels by an explicit operator and authorization number. It uses the logged-in
        /// company's CpfCnpj as the establishment document, not a value from a consultation. A
        /// rejection throws.
        /// </summary>
        public void AnularVendaPortalDrogaria(string operadora, string numeroAutorizacao, int numeroPdv)
        {
            TestarAtividade(TipoPbm.PortalDrogaria);

            var retorno =
                FluentFactory<PbmFactory>
                    .Init()
                    .SetarPbm(TipoPbm.PortalDrogaria)
                    .SetarNumeroSequencial(ObterNumeroSequencial())
                    .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                    .Criar()
                    .AnularVenda(operadora, numeroAutorizacao, DadosSistema.EmpresaLogada.CpfCnpj, numeroPdv);

            if (retorno.Status == Status.Rejeitado)
            {
                throw new Exception(retorno.MensagemRetorno);
            }
        }

        /// <summary>
        /// Cancels the sale recorded on the document's consultation, for PortalDrogaria only. Null
        /// documents and other types return without any call.
        /// </summary>
        public void AnularVenda(PreDocumentoFiscal preDocumentoFiscal, int numeroPdv)
        {
            if (preDocumentoFiscal.IsNull() || preDocumentoFiscal.RetornoConsultaPbm.TipoPbm != TipoPbm.PortalDrogaria)
            {
                return;
            }

            TestarAtividade(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm);

            var retorno =
                FluentFactory<PbmFactory>
                    .Init()
                    .SetarPbm(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm)
                    .SetarNumeroSequencial(ObterNumeroSequencial())
                    .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                    .Criar()
                    .AnularVenda(preDocumentoFiscal.RetornoConsultaPbm.Operadora, preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao, preDocumentoFiscal.RetornoConsultaPbm.CnpjEstabelecimento, numeroPdv);

            // The message is lowercased so the phrase checks below ignore case. Contains still
            // compares exactly, so an accented wording would not match these unaccented phrases.
            var msgRetorno = retorno.MensagemRetorno.ToLower();

            // A rejection whose message contains any of these three phrases is swallowed and the
            // method returns normally. Every other rejection throws.
            if (retorno.Status == Status.Rejeitado && 
                !msgRetorno.Contains("autorizacao invalido") &&
                !msgRetorno.Contains("nao encontrada") &&
                !msgRetorno.Contains("transacao expirada"))
            {
                throw new Exception(retorno.MensagemRetorno);
            }
        }

        /// <summary>
        /// Confirms a PortalDrogaria transaction and then stores it. The response status is not
        /// inspected. Once the call returns, the record is saved with the consultation's
        /// authorization number passed where SalvarTransacaoPbm expects the NSU.
        /// </summary>
        public void ConfirmarTransacao(PreDocumentoFiscal preDocumentoFiscal, int numeroPdv, long numeroDocumento)
        {
            if (preDocumentoFiscal.IsNull() || preDocumentoFiscal.RetornoConsultaPbm.TipoPbm != TipoPbm.PortalDrogaria)
            {
                return;
            }

            TestarAtividade(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm);

            var retorno =
                FluentFactory<PbmFactory>
                    .Init()
                    .SetarPbm(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm)
                    .SetarNumeroSequencial(ObterNumeroSequencial())
                    .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                    .Criar()
                    .ConfirmacaoTransacao(preDocumentoFiscal.RetornoConsultaPbm.Operadora, preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao, preDocumentoFiscal.RetornoConsultaPbm.CnpjEstabelecimento, numeroPdv);

            SalvarTransacaoPbm(preDocumentoFiscal, preDocumentoFiscal.RetornoConsultaPbm.CnpjConvenio, preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao, numeroDocumento);
        }

        /// <summary>
        /// Completes the sale and returns the receipt lines to print. There is no null or PBM-type
        /// guard, so it runs for any TipoPbm and expects RetornoConsultaPbm to be set.
        /// </summary>
        public IEnumerable<string> ConfirmarVenda(PreDocumentoFiscal preDocumentoFiscal, long numeroDocumento, string numeroCartao, string operadora, string cnpjEstabelecimento, string dadosComplementares)
        {
            TestarAtividade(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm);

            // Runs before any document field below is read for the request.
            preDocumentoFiscal.AtualizarDadosEmissor();

            var pbmService =
                FluentFactory<PbmFactory>
                    .Init()
                    .SetarPbm(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm)
                    .SetarNumeroSequencial(ObterNumeroSequencial())
                    .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                    .Criar();

            // Only active PBM items are sent as products. The total passed further down sums Total
            // over every PBM item, including inactive ones.
            var produtos =
                preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalPbm>()
                    .Where(x => x.Ativo)
                    .Select(x => x.ObterProdutoVendido(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm))
                    .ToListEmptyWhenNull();

            var retorno =
                pbmService.Vender(
                    preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao,
                    preDocumentoFiscal.NumeroSequencialEcf,
                    preDocumentoFiscal.Serie,
                    DadosSistema.NumeroPdvSat,
                    numeroDocumento,
                    preDocumentoFiscal.ChaveAcesso.ApenasNumeros(),
                    preDocumentoFiscal.ObterTipoDocumentoFiscal(),
                    produtos,
                    operadora,
                    cnpjEstabelecimento,
                    dadosComplementares,
                    preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalPbm>().Sum(y => y.Total),
                    preDocumentoFiscal.DadosCartaoConvenio);

            if (retorno.Status == Status.Rejeitado)
            {
                throw new Exception(retorno.MensagemRetorno);
            }

            // Stored only after a non-rejected response, using the convenio CNPJ and NSU that the
            // provider returned.
            SalvarTransacaoPbm(preDocumentoFiscal, retorno.CnpjConvenio, retorno.Nsu, numeroDocumento);

            return retorno.ReciboImpressao;
        }

        /// <summary>
        /// Builds and adds one TransacaoPbm record. The convenio CNPJ comes from the consultation
        /// unless that value is null, empty or whitespace, in which case the passed-in value is
        /// used. With a consultation value of "" and a passed value of "X", for example, "X" is
        /// stored.
        /// </summary>
        private void SalvarTransacaoPbm(PreDocumentoFiscal preDocumentoFiscal, string cnpjConvenioRetorno, string nsu, long numeroDocumento)
        {
            var cnpjConvenio = string.IsNullOrWhiteSpace(preDocumentoFiscal.RetornoConsultaPbm.CnpjConvenio) ? cnpjConvenioRetorno : preDocumentoFiscal.RetornoConsultaPbm.CnpjConvenio;

            var documentoFiscal =
                DocumentoFiscalPbm.Criar()
                    .ComChaveAcesso(preDocumentoFiscal.ChaveAcesso)
                    .ComNumero(numeroDocumento)
                    .ComSerie(preDocumentoFiscal.Serie)
                    .ComNumeroFabricacaoEcf(preDocumentoFiscal.NumeroFabricacao)
                    .ComNumeroSequencialEcf(preDocumentoFiscal.NumeroSequencialEcf)
                    .ComTipoMovimentacao(preDocumentoFiscal.ObterTipoDocumentoFiscal())
                    .Build();

            // Takes every PBM item, with no Ativo filter, unlike the product lists sent to the
            // provider.
            var produtosAutorizados = preDocumentoFiscal.Itens.OfType<ItemDocumentoFiscalPbm>().Select(x => x.ObterProdutoAutorizado());

            var transacaoPbm =
                TransacaoPbm.Criar()
                    .ComTipoPbm(preDocumentoFiscal.RetornoConsultaPbm.TipoPbm)
                    .ComNumeroAutorizacao(preDocumentoFiscal.RetornoConsultaPbm.NumeroAutorizacao)
                    .ComCnpjConvenio(cnpjConvenio)
                    .ComNsu(nsu)
                    .ComProdutosAutorizados(produtosAutorizados)
                    .ComDocumentoFiscal(documentoFiscal)
                    .ComEmpresaReferencia(DadosSistema.EmpresaLogada.Id);

            _transacaoPbmRepositoryWrite.Add(transacaoPbm);
        }

        /// <summary>
        /// Tests activity and then returns the provider's closing result as text.
        /// </summary>
        public string Fechar(TipoPbm tipoPbm)
        {
            TestarAtividade(tipoPbm);

            return
                FluentFactory<PbmFactory>
                    .Init()
                    .SetarPbm(tipoPbm)
                    .SetarNumeroSequencial(ObterNumeroSequencial())
                    .SetarConfiguracaoFarmacia(DadosSistema.ObterConfiguracaoFarmacia())
                    .Criar()
                    .Fechar();
        }
    }

    /// <summary>
    /// Produces the PAF NFC-e registers file through the injected remote service.
    /// </summary>
    public class RegistrosPafNfceService : IRegistrosPafNfceService
    {
        private readonly IWService _service;
        
        public RegistrosPafNfceService(IWService service) => _service = service;

        /// <summary>
        /// A null ids argument becomes an empty reference list. IsPafNfce is always set to true
        /// here. The file name embeds both dates in ddMMyyyy form.
        /// </summary>
        public void GerarArquivoRegistrosPafNfce(DateTime dataInicial, DateTime dataFinal, IEnumerable<string> ids = null, bool completo = false)
        {
            var parametros =
                new GeradorArquivoRegistrosPafEcfDto
                {
                    DataInicial = dataInicial,
                    DataFinal = dataFinal,
                    ProdutoServicoReferencias = ids.ToListEmptyWhenNull(),
                    Completo = completo,
                    IsPafNfce = true
                };

            var nome = $"RegistrosPAF_NFCe_{dataInicial:ddMMyyyy}_{dataFinal:ddMMyyyy}.txt";

            // Canal gives back a Task, and task.Result further down blocks until the lines arrive.
            // A failure in the remote call surfaces there wrapped in an AggregateException.
            var task = _service.Canal<IGeradorArquivoRegistrosPafEcfModuleService, Task<IEnumerable<string>>>(x => x.ObterLinhasParaGeracaoDoArquivoAsync(parametros));

            string diretorioArquivoBin = AppDomain.CurrentDomain.BaseDirectory;
            string diretorioFiscal = System.IO.Path.Combine(diretorioArquivoBin, "Fiscal");
            string caminho = 
                TxtFile
                .Criar()
                .ComConteudo(task.Result)
                .ComNomeArquivo(nome)
                .ComDiretorioArquivo(diretorioFiscal)
                .Build()
                .Gerar();

            // Path.Combine returns caminho unchanged if Gerar already produced a rooted path.
            // Otherwise the name is joined to the Fiscal folder.
            string caminhoCompleto = System.IO.Path.Combine(diretorioFiscal, caminho);
            // The signature is computed over the file as written. It is appended only after that,
            // so it covers the content without itself.
            string assinatura = CalcularAssinaturaPafecfArquivo(MelriRa.Infrastructure.Crosscutting.Criptografia.Hash.RetornarChavePrivadaInformacaoDecifrada(), caminhoCompleto);

            AdicionarAssinaturaPafEcfArquivo(assinatura, caminhoCompleto);

            MostrarDialogoConfirma($"Arquivo {caminhoCompleto} gerado com sucesso.", false, HorizontalAlignment.Center);
        }
    }
}
