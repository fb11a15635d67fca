/*
 * Tests for the CT-e model. A full document is built with the fluent builders, written to XML with
 * HelperXml and parsed back, and the test checks the access key, how the payer is written, and
 * that the key, payer and end municipality survive the round trip. Two smaller tests cover how
 * TomaFactory picks the payer type and how cargo quantities are summed by unit code.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Emitente;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Xunit;

namespace Suite.Tests.DFe
{
    public class ConhecimentoTransporteTests
    {
        [Fact]
        public void A_transport_document_is_written_with_its_key_and_payer_and_read_back()
        {
            // The municipality's UF code 35 becomes the first two digits of the access key.
            var saoPaulo = new Municipio(3550308, "Sao Paulo", new UF("SP", 35));
            var campinas = new Municipio(3509502, "Campinas", new UF("SP", 35));
            var cte = CTe.Criar().ComInfCte(InfCte.Criar()
                .ComIde(Ide.Criar()
                    .ComMunicipio(saoPaulo).ComCfop(5353).ComNaturezaOperacao("Prestacao de servico de transporte")
                    .ComModelo("57").ComSerie(1).ComNumeroCt(42).ComDataHoraEmissao(new DateTime(2024, 5, 2, 8, 0, 0))
                    .ComTipoImpressao(OrientacaoFolha.Retrato).ComTipoEmissao(1).ComTipoAmbiente(2).ComTipoCte(0)
                    .ComMunicipioEnvio(saoPaulo).ComTipoServico(TipoServicoCTe.Normal)
                    .ComMunicipioInicioPrestacao(saoPaulo).ComMunicipioFimPrestacao(campinas)
                    .ComIndicadorPapelTomador(1).ComIndicadorGlobalizado(TipoGlobalizado.Nenhum)
                    .ComTomador(new TomaFactory().SetarTipoTomador(TipoTomador.Destinatario).Criar()))
                .ComEmit(Emit.Criar().ComCnpj("12345678000195").ComNome("Transportadora de Teste")));

            // The document is written and then read back, so the asserts can compare the built
            // object with the parsed one.
            var xml = HelperXml.GerarArquivo(cte);
            var lido = xml.StringXmlToObject<CTe>();

            var chave = cte.InfCte.stringId;
            // The key is "CTe" followed by the UF 35, 2405 (year and month of issue), the CNPJ,
            // model 57, series 001, number 000000042 and emission type 1, then eight digits from
            // the code and a final check digit.
            Assert.Matches("^CTe35240512345678000195570010000000421\\d{8}\\d$", chave);
            // The check digit is computed over the 43 digits after the "CTe" prefix, and
            // Substring(46) is the single digit at the end.
            Assert.Equal(FormatoNumerico.FormatarNumericoDigitoVerificador(chave.Substring(3, 43)).ToString(), chave.Substring(46));
            // A Destinatario payer is written as toma3 holding only the code 3.
            Assert.Matches(@"<toma3>\s*<toma>3</toma>\s*</toma3>", xml);
            // With TipoGlobalizado.Nenhum the indGlobalizado element is left out of the XML
            // entirely.
            Assert.DoesNotContain("indGlobalizado", xml);
            Assert.Equal(chave, lido.InfCte.stringId);
            Assert.Equal(TipoTomador.Destinatario, lido.InfCte.Ide.Tomador.Tipo);
            // The end municipality's name is filled in from the Municipio object passed to
            // ComMunicipioFimPrestacao.
            Assert.Equal("Campinas", lido.InfCte.Ide.NomeMunicipioFimPrestacao);
        }

        [Fact]
        public void Another_payer_is_given_in_full_and_the_others_by_their_code()
        {
            // Outros builds a Toma4 that carries the payer's document, IE and name.
            var outro = new TomaFactory().SetarTipoTomador(TipoTomador.Outros).SetarCNPJ("98765432000198").SetarIE("123456789")
                .SetarNome("Pagador").Criar();
            // With a CPF instead of a CNPJ, the IE that was given is dropped and Ie comes back
            // null.
            var semCnpj = new TomaFactory().SetarTipoTomador(TipoTomador.Outros).SetarCPF("12345678909").SetarIE("123456789").Criar();
            // Remetente builds a Toma3 with code 0, and the CNPJ set on the factory does not
            // appear in it.
            var remetente = new TomaFactory().SetarTipoTomador(TipoTomador.Remetente).SetarCNPJ("98765432000198").Criar();

            Assert.Equal("98765432000198", Assert.IsType<Toma4>(outro).Cnpj);
            Assert.Equal("123456789", ((Toma4)outro).Ie);
            Assert.Null(Assert.IsType<Toma4>(semCnpj).Ie);
            Assert.Equal(0, Assert.IsType<Toma3>(remetente).Toma);
        }

        [Fact]
        public void Cargo_totals_sum_the_quantities_by_unit()
        {
            // The units are deliberately out of order, so the totals below depend on the unit
            // codes and not on the positions in the list.
            var carga = InfCarga.Criar().ComInformacaoQuantidade(new List<InfQ>
            {
                InfQ.Criar().ComCodigoUnidadeMedida("02").ComQuantidadeCarga(1.5m),
                InfQ.Criar().ComCodigoUnidadeMedida("01").ComQuantidadeCarga(250m),
                InfQ.Criar().ComCodigoUnidadeMedida("00").ComQuantidadeCarga(3m),
                InfQ.Criar().ComCodigoUnidadeMedida("04").ComQuantidadeCarga(20m),
                InfQ.Criar().ComCodigoUnidadeMedida("03").ComQuantidadeCarga(7m),
            });

            // PesoBruto is 250 for unit "01" plus 1.5 × 1000 for unit "02", which makes 1750.
            Assert.Equal(1750m, carga.PesoBruto);
            // Cubagem takes only unit "00", which is 3.
            Assert.Equal(3m, carga.Cubagem);
            // QuantidadeVolumes adds unit "04" and unit "03": 20 + 7 = 27.
            Assert.Equal(27m, carga.QuantidadeVolumes);
        }
    }
}
