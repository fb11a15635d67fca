/*
 * Tests for NF-e issuance. A complete invoice is built through the facade factories, signed with a
 * self-signed certificate generated for the run, written to XML and parsed back. The signature is
 * then checked independently with the standard SignedXml class. A separate test pins the modulo-11
 * check digit of the access key on known inputs and its -1 result for malformed ones.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Suite.Tests.DFe
{
    public class NotaFiscalEletronicaTests
    {
        private static readonly DateTime Emissao = new DateTime(2024, 3, 5, 10, 30, 0);

        /// <summary>
        /// A null chaveAcesso makes the factories produce a key of their own; a non-null value is
        /// used as the invoice's key.
        /// </summary>
        private static IDocumentoFiscalBaseFacade CriarNotaFiscal(string chaveAcesso)
        {
            var emitente = new EmitFacadeFactory()
                .SetarTipoNfe(true)
                .SetarCnpj("12345678000195")
                .SetarNome("Empresa de Teste Ltda")
                .SetarIe("111111111111")
                .SetarCrt(3)
                .SetarEnderEmit(new EnderEmitFacadeFactory()
                    .SetarLogradouro("Rua das Flores").SetarNumero("100").SetarBairro("Centro")
                    .SetarCodigoIbgeMunicipio(3550308).SetarMunicipio("Sao Paulo").SetarUf("SP")
                    .SetarCep("01001000").SetarCodigoBacen(1058).SetarPais("Brasil").Criar())
                .Criar();

            var destinatario = new DestFacadeFactory()
                .SetarCnpj("98765432000198")
                .SetarNome("Cliente de Teste")
                .SetarIndicadorIeDestinatario(9)
                .SetarEnderDestBaseFacade(new EnderDestFacadeFactory()
                    .SetarLogradouro("Avenida Central").SetarNumero("2").SetarBairro("Jardim")
                    .SetarCodigoIbgeMunicipio(3304557).SetarMunicipio("Rio de Janeiro").SetarUf("RJ")
                    .SetarCep("20010000").SetarCodigoBacen(1058).SetarPais("Brasil").Criar())
                .Criar();

            var identificacao = new IdeFacadeFactory()
                .SetarTipoNfe(true)
                .SetarCodigoUF(35).SetarNaturezaOperacao("Venda de mercadoria").SetarModelo("55")
                .SetarSerie(1).SetarNumero(123).SetarDataHoraEmissao(Emissao).SetarTipoNotaFiscal(1)
                .SetarIndicadorDestino(2).SetarCodigoMunicipio(3550308).SetarTipoImpresso(1).SetarTipoEmissao(1)
                .SetarTipoAmbiente(2).SetarFinalidadeNfe(1).SetarIndicadorOperacaoConsumidor(0)
                .SetarIndicadorPresencaComprador(1).SetarProcessoEmissaoNfe(0)
                .SetarIndicadorIntermediador(IndicadorIntermediador.OperacaoSemIntermediador)
                .Criar();

            // The description has a double space, and the read-back at the xProd assert expects a
            // single one, so the spaces are collapsed on the way to the XML.
            var produto = new ProdFacadeFactory()
                .SetarCodigo("P-1").SetarCodigoBarra("SEM GTIN").SetarDescricao("Parafuso  sextavado")
                .SetarNcm("73181500").SetarCfop(6102).SetarUnidadeMedida("UN").SetarQuantidade(4)
                .SetarPreco(2.5m).SetarTotal(10m).SetarCodigoBarraDaUnidadeTributavel("SEM GTIN")
                .SetarUnidadeMedidaDaUnidadeTributavel("UN").SetarQuantidadeDaUnidadeTributavel(4)
                .SetarPrecoDaUnidadeTributavel(2.5m).SetarCompoeTotalDaNota(1)
                .Criar();

            // A base of 10 at 12% gives the ICMS value of 1.2, and the tax and totals below use
            // the same figures.
            var icms = new ICMSFacadeFactory()
                .SetarIcms00(new ICMS00FacadeFactory().SetarOrigem(0).SetarModalidadeBaseCalculo(3)
                    .SetarValorBaseCalculo(10m).SetarPercentual(12m).SetarValor(1.2m).Criar())
                .Criar();

            var item = new DetItemFacadeFactory()
                .SetarItem(1)
                .SetarProd(produto)
                .SetarImposto(new ImpostoFacadeFactory().SetarValor(1.2m).SetarICMS(icms).Criar())
                .Criar();

            // The product total of 10 equals 4 × 2.5, and the note total equals the products
            // because no other charges are set.
            var total = new TotalFacadeFactory()
                .SetarTotalIcms(new TotalIcmsFacadeFactory().SetarValorBaseCalculo(10m).SetarValorIcms(1.2m)
                    .SetarValorProdutos(10m).SetarValorNotaFiscal(10m).Criar())
                .Criar();

            return new DocumentoFiscalFacadeFactory()
                .SetarTipoNfe(true)
                .SetarIdeFacade(identificacao)
                .SetarEmitFacade(emitente)
                .SetarDestFacade(destinatario)
                .SetarDetFacade(new DetFacadeFactory().SetarItens(new[] { item }).Criar())
                .SetarTotalFacade(total)
                .SetarTranspFacade(new TranspFacadeFactory().SetarModalidadeFrete(9).Criar())
                .SetarInfAdicFacade(new InfAdicFacadeFactory().SetarInformacoesComplementares("Pedido 77").Criar())
                .SetarInfRespTecFacade(new InfRespTecFacadeFactory().SetarCNPJ("12345678000195").SetarContato("Suporte")
                    .SetarEmail("suporte@exemplo.com.br").SetarTelefone("1133334444").Criar())
                .SetarChaveAcesso(chaveAcesso)
                .Criar();
        }

        /// <summary>
        /// A self-signed A1 certificate, as a PFX with its private key, made for the test.
        /// </summary>
        private static X509Certificate2 CriarCertificado()
        {
            // The RSA key is 2048 bits.
            var geradorChaves = new RsaKeyPairGenerator();
            geradorChaves.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            var chaves = geradorChaves.GenerateKeyPair();

            // The subject name holds the company name and the CNPJ after a colon, and the issuer
            // is the same name, which makes the certificate self-signed.
            var nome = new X509Name("CN=Empresa de Teste Ltda:12345678000195");
            var gerador = new X509V3CertificateGenerator();
            gerador.SetSerialNumber(BigInteger.One);
            gerador.SetIssuerDN(nome);
            gerador.SetSubjectDN(nome);
            // The validity runs from a day ago to a year ahead, so the certificate is current
            // however the clocks differ slightly.
            gerador.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            gerador.SetNotAfter(DateTime.UtcNow.AddYears(1));
            gerador.SetPublicKey(chaves.Public);
            var certificado = gerador.Generate(new Asn1SignatureFactory("SHA256WITHRSA", chaves.Private));

            // The key and certificate are packed into a PKCS#12 store and loaded from those bytes,
            // so the X509Certificate2 carries its private key for signing.
            var pfx = new Pkcs12StoreBuilder().Build();
            pfx.SetKeyEntry("teste", new AsymmetricKeyEntry(chaves.Private), new[] { new X509CertificateEntry(certificado) });
            using (var arquivo = new MemoryStream())
            {
                pfx.Save(arquivo, "teste".ToCharArray(), new SecureRandom());
                // The password passed here must match the one used in Save two lines up.
                return new X509Certificate2(arquivo.ToArray(), "teste", X509KeyStorageFlags.Exportable);
            }
        }

        [Fact]
        public void An_invoice_built_through_the_facades_is_signed_written_and_read_back()
        {
            // The first build only produces the key. The second build is given that key, and the
            // asserts below check that the written document carries exactly that key.
            var chave = CriarNotaFiscal(null).Obter<NFe>().InfNFe.stringId;
            var nfe = CriarNotaFiscal(chave).Obter<NFe>();

            // The signature references the Id of infNFe, and it is attached before serialization
            // so that it is written into the XML.
            nfe.Signature = AssinaturaDigital.Assinar(nfe, nfe.InfNFe.stringId, new CertificadoDigital(CriarCertificado()));
            var xml = HelperXml.GerarArquivo(nfe);
            var lida = xml.StringXmlToObject<NFe>();

            // cUF, yyMM, CNPJ, model, series, number and emission type, then the random code and
            // the check digit over the first 43 digits.
            Assert.Matches("^NFe35240312345678000195550010000001231\\d{9}$", chave);
            // The last digit must equal the check digit computed over the 43 digits after the
            // "NFe" prefix.
            Assert.Equal(FormatoNumerico.FormatarNumericoDigitoVerificador(chave.Substring(3, 43)).ToString(), chave.Substring(46));
            Assert.Equal(chave, lida.InfNFe.stringId);
            Assert.Equal("Empresa de Teste Ltda", lida.InfNFe.Emit.xNome);
            // The Signature element carries the certificate, so CheckSignature() without arguments
            // verifies with the key found there.
            Assert.Equal("Parafuso sextavado", lida.InfNFe.Det.Single().Prod.xProd);
            Assert.Equal(10m, lida.InfNFe.Total.ICMSTot.vNF);

            var documento = new XmlDocument();
            documento.LoadXml(xml);
            var assinatura = new SignedXml(documento);
            assinatura.LoadXml((XmlElement)documento.GetElementsByTagName("Signature", "http://www.w3.org/2000/09/xmldsig#")[0]);
            Assert.True(assinatura.CheckSignature());
        }
    
        [Fact]
        public void The_access_key_check_digit_is_modulo_11_over_the_43_digits()
        {
            // The example key of the invoice manual: 3508 0599 9990 9091 0270 5500 1000 0000 0151 8005 127-3.
            Assert.Equal(3, FormatoNumerico.FormatarNumericoDigitoVerificador("3508059999909091027055001000000001518005127"));
            // A remainder of 0 or 1 gives the digit 0.
            Assert.Equal(0, FormatoNumerico.FormatarNumericoDigitoVerificador("3524031234567800019555001000000124100000013"));
            // A string shorter than 43 digits gives -1 instead of a digit.
            Assert.Equal(-1, FormatoNumerico.FormatarNumericoDigitoVerificador("350805"));
            // A non-digit character anywhere in the 43 positions also gives -1.
            Assert.Equal(-1, FormatoNumerico.FormatarNumericoDigitoVerificador("35080599999090910270550010000000015180051X7"));
        }
    }
}
