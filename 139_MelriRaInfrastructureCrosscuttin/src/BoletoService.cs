/*
 * Turns bank-slip requests (IBoletoProxy) into printable slips, remittance files and formatted
 * "nosso número" values. Every public method passes each proxy through Criar, which builds the
 * nested payer, bank, account, assignor and instruction facades and leaves a configured
 * BoletoFacadeFactory in the shared static field _boletoFacade. The caller then calls Criar() on
 * that factory right away to get the finished slip facade. Because each proxy overwrites the
 * field, the build-then-read pair must stay together for each proxy. PDFs come from HTML through
 * one of two HTML-to-PDF converters, while the mobile outputs come from a DevExpress report
 * exported to PDF or PNG.
 */
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Boleto.Boleto;
using MelriRa.Infrastructure.Crosscutting.Boleto.BoletoImpressao;
using MelriRa.Infrastructure.Crosscutting.Boleto.Facade;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Boleto;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using TuesPechkin;

namespace MelriRa.Infrastructure.Crosscutting.Boleto
{
    public static class BoletoService
    {
        #region Atributos
        /// <summary>
        /// Document title set on the PDFs made by both HTML converters.
        /// </summary>
        private const string TituloPdf = "Desenvolvido por ZenriZo Tecnologia - www.zenrizo.example";
        /// <summary>
        /// Holds the factory built by the latest Criar call. Readers must call Criar(proxy) and
        /// then _boletoFacade.Criar() for the same proxy, with nothing else in between.
        /// </summary>
        private static BoletoFacadeFactory _boletoFacade;
        #endregion

        #region Métodos
        /// <summary>
        /// Maps one proxy onto the fluent facade factories and stores the result in _boletoFacade
        /// without finishing it. Only the payer (sacado) and payer-address steps are wrapped. Any
        /// exception there, including a null Sacado or EnderecoBoleto, is replaced by a generic
        /// "incomplete registration" exception that does not keep the original. Failures in the
        /// later bank, account or assignor steps propagate unchanged.
        /// </summary>
        private static void Criar(IBoletoProxy boletoProxy)
        {
            SacadoFacade sacadoFacade;
            try
            {
                var enderecoFacade = FluentFactory<EnderecoFacadeFactory>.Init()
                        .SetarLogradouro(boletoProxy.Sacado.EnderecoBoleto.Logradouro)
                        .SetarBairro(boletoProxy.Sacado.EnderecoBoleto.Bairro)
                        .SetarCidade(boletoProxy.Sacado.EnderecoBoleto.Municipio)
                        .SetarCep(boletoProxy.Sacado.EnderecoBoleto.CEP)
                        .SetarComplemento(boletoProxy.Sacado.EnderecoBoleto.Complemento)
                        .SetarNumero(boletoProxy.Sacado.EnderecoBoleto.Numero)
                        .SetarUf(boletoProxy.Sacado.EnderecoBoleto.UF)
                        .SetarEmail(boletoProxy.Sacado.EnderecoBoleto.Email)
                        .Criar();

                sacadoFacade = FluentFactory<SacadoFacadeFactory>.Init()
                        .SetarCpfCnpj(boletoProxy.Sacado.Documento)
                        .SetarNome(boletoProxy.Sacado.Nome)
                        .SetarEnderecoFacade(enderecoFacade)
                        .SetarNaoProtestar(boletoProxy.Sacado.NaoProtestar)
                        .Criar();
            }
            catch (System.Exception)
            {
                throw new System.Exception("Erro ao validar boleto. Cadastro incompleto da pessoa!");
            }

            var bancoFacade = FluentFactory<BancoFacadeFactory>.Init()
                    .SetarCodigo(boletoProxy.ContaBoleto.CodigoBanco)
                    .SetarCodigoEspecieDocumento(boletoProxy.ContaBoleto.EspecieTitulo)
                    .SetarCodigoFormaCadastramento(boletoProxy.ContaBoleto.FormaCadastramento)
                    .SetarCodigoTipoCobranca(boletoProxy.ContaBoleto.TipoCobranca)
                    .SetarCodigoTipoDistribuicao(boletoProxy.ContaBoleto.TipoDistribuicao)
                    .SetarCodigoTipoEmissao(boletoProxy.ContaBoleto.TipoEmissao)
                    .SetarCodigoTipoTransmissao(boletoProxy.ContaBoleto.TipoTransmissao)
                    .SetarSolucao(boletoProxy.ContaBoleto.Solucao)
                    .Criar();

            var contaBancariaFacade = FluentFactory<ContaBancariaFacadeFactory>.Init()
                    .SetarAgencia(boletoProxy.ContaBoleto.NumeroAgencia)
                    .SetarDigitoAgencia(boletoProxy.ContaBoleto.DigitoAgencia)
                    .SetarConta(boletoProxy.ContaBoleto.NumeroConta)
                    .SetarDigitoConta(boletoProxy.ContaBoleto.DigitoConta)
                    .SetarOperacaoConta(boletoProxy.ContaBoleto.Operacao)
                    .Criar();

            var enderecoCedenteFacade = FluentFactory<EnderecoFacadeFactory>.Init()
                    .SetarLogradouro(boletoProxy.Cedente.EnderecoBoleto.Logradouro)
                    .SetarBairro(boletoProxy.Cedente.EnderecoBoleto.Bairro)
                    .SetarCidade(boletoProxy.Cedente.EnderecoBoleto.Municipio)
                    .SetarCep(boletoProxy.Cedente.EnderecoBoleto.CEP)
                    .SetarComplemento(boletoProxy.Cedente.EnderecoBoleto.Complemento)
                    .SetarNumero(boletoProxy.Cedente.EnderecoBoleto.Numero)
                    .SetarUf(boletoProxy.Cedente.EnderecoBoleto.UF)
                    .SetarEmail(boletoProxy.Cedente.EnderecoBoleto.Email)
                    .Criar();

            // A missing or non-numeric assignor check digit becomes 0. For example, "7" gives 7,
            // while "X" or null gives 0.
            var digitoCedente = int.TryParse(boletoProxy.ContaBoleto.DigitoCodigoCedente, out var digito) ? digito : 0;

            var cedenteFacade = FluentFactory<CedenteFacadeFactory>.Init()
                    .SetarNome(boletoProxy.Cedente.Nome)
                    .SetarCarteira(boletoProxy.ContaBoleto.Carteira.ToString())
                    .SetarCnpj(boletoProxy.Cedente.Documento)
                    .SetarCodigo(boletoProxy.ContaBoleto.CodigoCedente)
                    .SetarConvenio(boletoProxy.ContaBoleto.Convenio)
                    .SetarContrato(boletoProxy.ContaBoleto.Contrato)
                    .SetarDigito(digitoCedente)
                    .SetarFinalidadeArquivoRemessaRetorno(boletoProxy.ContaBoleto.FinalidadeArquivoRemessaRetorno)
                    .SetarTipoSolucao(boletoProxy.ContaBoleto.Solucao)
                    .SetarVariacaoCarteira(boletoProxy.ContaBoleto.VariacaoCarteira)
                    .SetarContaBancariaFacade(contaBancariaFacade)
                    .SetarEnderecoFacade(enderecoCedenteFacade)
                    .SetarBeneficiario(boletoProxy.ContaBoleto.Beneficiario)
                    .Criar();

            // The first and second instructions are built separately, each with its own code and
            // day count, and later attached as the first and second instruction facades.
            var instrucaoFacade =
                    FluentFactory<InstrucaoFacadeFactory>.Init()
                            .SetarCodigo(boletoProxy.ContaBoleto.PrimeiraInstrucao)
                            .SetarDias(boletoProxy.ContaBoleto.DiasPrimeiraInstrucao)
                            .Criar();

            var instrucaoFacade2 =
                    FluentFactory<InstrucaoFacadeFactory>.Init()
                            .SetarCodigo(boletoProxy.ContaBoleto.SegundaInstrucao)
                            .SetarDias(boletoProxy.ContaBoleto.DiasSegundaInstrucao)
                            .Criar();

            // This chain ends without Criar(), so the field keeps the configured factory and each
            // caller finishes it. OutrasInstrucoes goes in through AdicionarInstrucao, separately
            // from the two coded instructions.
            _boletoFacade = FluentFactory<BoletoFacadeFactory>.Init()
                    .SetarAceite(boletoProxy.ContaBoleto.Aceite)
                    .SetarBancoFacade(bancoFacade)
                    .SetarCarteira(boletoProxy.ContaBoleto.Carteira.ToString())
                    .SetarCedenteFacade(cedenteFacade)
                    .SetarLocalPagamento(boletoProxy.ContaBoleto.LocalPagamento)
                    .SetarPercentualJurosMora(boletoProxy.ContaBoleto.PercentualJuro)
                    .SetarPercentualMulta(boletoProxy.ContaBoleto.PercentualMulta)
                    .SetarSacadoFacade(sacadoFacade)
                    .SetarVariacao(boletoProxy.ContaBoleto.VariacaoCarteira)
                    .SetarPrimeiraInstrucaoFacade(instrucaoFacade)
                    .SetarSegundaInstrucaoFacade(instrucaoFacade2)
                    .SetarDataDocumento(boletoProxy.DataEfetivacao)
                    .SetarDataProcessamento(boletoProxy.DataEmissao)
                    .SetarDataVencimento(boletoProxy.DataVencimento)
                    .SetarIdentificacaoTituloEmpresa(boletoProxy.IdentificacaoTituloNaEmpresa)
                    .SetarValorBoleto(boletoProxy.Valor)
                    .SetarValorJurosMora(boletoProxy.ValorJurosMora)
                    .SetarValorMulta(boletoProxy.ValorMulta)
                    .SetarNossoNumero(boletoProxy.NossoNumero)
                    .SetarNumeroDocumento(boletoProxy.Documento)
                    .SetarNumeroParcela(boletoProxy.Ordem)
                    .SetarDiasIniciarCobrancaDeJuros(boletoProxy.ContaBoleto.DiasIniciarCobrancaDeJuros)
                    .SetarDiasIniciarCobrancaDeMulta(boletoProxy.ContaBoleto.DiasIniciarCobrancaDeMulta)
                    .SetarDiasAntesVencimentoParaAplicarDesconto(boletoProxy.ContaBoleto.DiasAntesVencimentoParaAplicarDesconto)
                    .SetarPercentualDesconto(boletoProxy.ContaBoleto.PercentualDesconto)
                    .SetarMostrarComprovanteEntrega(boletoProxy.ContaBoleto.MostrarComprovanteEntrega)
                    .SetarFormatoCarne(boletoProxy.ContaBoleto.FormatoCarne)
                    .SetarSolicitacaoDeBaixa(boletoProxy.SolicitacaoDeBaixa)
                    .SetarAlteracaoVencimento(boletoProxy.AlteracaoVencimento)
                    .SetarTipoArquivo(boletoProxy.ContaBoleto.TipoArquivo)
                    .AdicionarInstrucao(boletoProxy.ContaBoleto.OutrasInstrucoes)
                    .SetarCodigoExclusivoBanese(boletoProxy.ContaBoleto.CodigoExclusivoBanese);
        }

        /// <summary>
        /// Builds each proxy in turn and joins the HTML of every slip in input order into one
        /// document. An empty sequence yields an empty string.
        /// </summary>
        private static string GerarHtml(System.Collections.Generic.IEnumerable<IBoletoProxy> boletosProxy)
        {
            var html = new StringBuilder();

            foreach (var boletoProxy in boletosProxy)
            {
                Criar(boletoProxy);
                html.Append(_boletoFacade.Criar().GerarHtml());
            }

            return html.ToString();
        }

        /// <summary>
        /// Builds the slip only to read its formatted "nosso número". This also overwrites the
        /// shared factory.
        /// </summary>
        public static string ObterNossoNumeroFormatado(IBoletoProxy boletoProxy)
        {
            Criar(boletoProxy);
            return _boletoFacade.Criar().NossoNumeroFormatado;
        }

        /// <summary>
        /// Rejects the batch before building anything when a bank code is not generated here. Then
        /// it renders all slips as one HTML document, converts it to PDF and returns the path of a
        /// temp file that the caller owns.
        /// </summary>
        public static string ObterArquivoPdf(System.Collections.Generic.List<IBoletoProxy> boletosProxy)
        {
            if (boletosProxy.Any(x => x.ContaBoleto.CodigoBanco == 77))
                throw new System.Exception("Boletos do 'Banco Intermedium S.A.' devem ser gerados pelo portal do banco.");

            // The two Any checks are independent. The batch is rejected when any slip has bank
            // code 707 and any slip, not necessarily the same one, has TipoDistribuicao 1.
            if (boletosProxy.Any(x => x.ContaBoleto.CodigoBanco == 707))
                if (boletosProxy.Any(x => x.ContaBoleto.TipoDistribuicao.Equals(1)))
                    throw new System.Exception("Boletos do 'Daycoval' devem ser gerados pelo portal do banco.");

            var html = GerarHtml(boletosProxy);

            byte[] pdfBuf;
            // The converter depends on process bitness. A 64-bit process uses TuesPechkin, any
            // other uses Pechkin.
            if (System.Environment.Is64BitProcess)
                pdfBuf = ConverterComTuesPechkin(html);
            else
                pdfBuf = ConverterComPechkin(html);

            // GetTempFileName creates an empty, uniquely named .tmp file. The PDF is written to
            // that name with ".tmp" replaced by ".pdf", and WriteAllBytes overwrites any file
            // already there.
            var arquivo = Path.GetTempFileName().Replace(".tmp", ".pdf");
            System.IO.File.WriteAllBytes(arquivo, pdfBuf);
            return arquivo;
        }

        /// <summary>
        /// NoInlining keeps each converter's library types inside its own method. The runtime then
        /// has to resolve only the library for the branch that actually runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] ConverterComPechkin(string html)
        {
            // Page options for the Pechkin conversion: load images, zoom by 1.7, shrink content to
            // fit, print backgrounds, use screen media styles and keep links clickable.
            var config = new Pechkin.ObjectConfig()
                    .SetLoadImages(true)
                    .SetZoomFactor(1.7)
                    .SetIntelligentShrinking(true)
                    .SetPrintBackground(true)
                    .SetScreenMediaType(true)
                    .SetCreateExternalLinks(true);

            var globalConfig =
                new Pechkin.GlobalConfig().SetOutputFormat(Pechkin.GlobalConfig.OutputFormat.Pdf)
                        .SetDocumentTitle(TituloPdf);
            // Converts the HTML in one call and returns the PDF bytes directly, without touching
            // the file system.
            var pechkin = new Pechkin.SimplePechkin(globalConfig);

            return pechkin.Convert(config, html);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] ConverterComTuesPechkin(string html)
        {
            // Hands the whole conversion to ConversorHtmlPdfTuesPechkin, passing the same title as
            // the 32-bit path.
            return ConversorHtmlPdfTuesPechkin.Converter(html, TituloPdf);
        }

        /// <summary>
        /// Uses the same bank-code checks as ObterArquivoPdf. Instead of HTML, it collects the
        /// finished Boleto objects, lays them out with the Boleto79Mm80Mm report and exports a PDF.
        /// </summary>
        public static string ObterArquivoPdfMobile(System.Collections.Generic.List<IBoletoProxy> boletosProxy)
        {
            if (boletosProxy.Any(x => x.ContaBoleto.CodigoBanco == 77))
                throw new System.Exception("Boletos do 'Banco Intermedium S.A.' devem ser gerados pelo portal do banco.");

            if (boletosProxy.Any(x => x.ContaBoleto.CodigoBanco == 707))
                if (boletosProxy.Any(x => x.ContaBoleto.TipoDistribuicao.Equals(1)))
                    throw new System.Exception("Boletos do 'Daycoval' devem ser gerados pelo portal do banco.");

            var boletos = new System.Collections.Generic.List<Boleto.Boleto>();
            foreach (var boletoProxy in boletosProxy)
            {
                Criar(boletoProxy);
                var boleto = _boletoFacade.Criar().Boleto;
                // Formats each slip's "nosso número" for printing through its bank before the
                // report reads it. The PNG variant does not make this call.
                boleto.Banco.FormataNossoNumeroImpressao(boleto);
                boletos.Add(boleto);
            }

            var reportBoleto = new Boleto79Mm80Mm(boletos, 0, 0).Processar();

            // A GUID in the name makes each export a separate file in the temp folder, so repeated
            // calls do not overwrite each other.
            var nomeTempPdf = $"Boleto_{System.Guid.NewGuid()}.pdf";
            var retornoCaminhoPdf = Path.Combine(Path.GetTempPath(), nomeTempPdf);

            reportBoleto.ExportToPdf(retornoCaminhoPdf);

            return retornoCaminhoPdf;
        }

        /// <summary>
        /// Same checks and report as ObterArquivoPdfMobile, but exports the report as a PNG image
        /// and returns its temp path.
        /// </summary>
        public static string ObterArquivoPdfMobilePng(System.Collections.Generic.List<IBoletoProxy> boletosProxy)
        {
            if (boletosProxy.Any(x => x.ContaBoleto.CodigoBanco == 77))
                throw new System.Exception("Boletos do 'Banco Intermedium S.A.' devem ser gerados pelo portal do banco.");

            if (boletosProxy.Any(x => x.ContaBoleto.CodigoBanco == 707))
                if (boletosProxy.Any(x => x.ContaBoleto.TipoDistribuicao.Equals(1)))
                    throw new System.Exception("Boletos do 'Daycoval' devem ser gerados pelo portal do banco.");

            var boletos = new System.Collections.Generic.List<Boleto.Boleto>();
            foreach (var boletoProxy in boletosProxy)
            {
                Criar(boletoProxy);
                boletos.Add(_boletoFacade.Criar().Boleto);
            }

            var reportBoleto = new Boleto79Mm80Mm(boletos, 0, 0).Processar();
            var nomeTemImg = $"Boleto_{System.Guid.NewGuid()}.png";
            var retornoImg = Path.Combine(Path.GetTempPath(), nomeTemImg);

            // ExportToImage writes the report as a 600-dpi PNG.
            reportBoleto.ExportToImage(retornoImg, new ImageExportOptions()
            {
                Resolution = 600,
                Format = System.Drawing.Imaging.ImageFormat.Png
            });

            return retornoImg;
        }

        /// <summary>
        /// Builds every proxy, collects the finished facades in input order and passes them with
        /// the file type and sequence numbers to ArquivoRemessaFacade. That facade writes the
        /// remittance file under diretorioArquivo and returns its result string.
        /// </summary>
        public static string GerarArquivoRemessa(System.Collections.Generic.IEnumerable<IBoletoProxy> boletosProxy, string diretorioArquivo, TipoArquivo tipoArquivo, int sequenciaRemessaDiaria, int numeroArquivoRemessa)
        {
            var boletos = new System.Collections.Generic.List<IBoletoFacade>();
            foreach (var boletoProxy in boletosProxy)
            {
                Criar(boletoProxy);
                // Each facade is finished right after its own Criar call, so the list holds one
                // distinct slip per proxy, even though _boletoFacade is reused.
                boletos.Add(_boletoFacade.Criar());
            }

            var arquivoRemessaFacade = new ArquivoRemessaFacade();
            return arquivoRemessaFacade.GerarArquivoRemessa(boletos, diretorioArquivo, tipoArquivo, sequenciaRemessaDiaria, numeroArquivoRemessa);
        }

        /// <summary>
        /// Checks a proxy only by running the full build. It throws whatever Criar throws, returns
        /// nothing and leaves _boletoFacade set to this proxy's factory.
        /// </summary>
        public static void Validar(IBoletoProxy boletoProxy)
        {
            Criar(boletoProxy);
        }
        #endregion
    }
}
