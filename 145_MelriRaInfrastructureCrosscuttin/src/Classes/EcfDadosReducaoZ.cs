/*
 * Holds the counters, totals and device identification of a fiscal printer's Z reduction. It
 * copies four interface-typed lists to concrete lists for XML serialization and back. Callers fill
 * the interface lists and call ProcessarPropriedadesParaXml before serializing. After
 * deserializing they call ProcessarXmlParaPropriedades, since only the Xml* lists are written or
 * read. ObterEnvioPafEcfReducaoZ builds the submission model from the same state through a fluent
 * builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfDadosReducaoZ : IEcfDadosReducaoZ
    {
        public DateTime DataHora { get; set; }
        public int Coo { get; set; }
        public DateTime DataMovimento { get; set; }
        public int Gnf { get; set; }
        public int Cro { get; set; }
        public int Crz { get; set; }
        public int Ccf { get; set; }
        public int Ccd { get; set; }
        public int Grg { get; set; }

        public decimal GrandeTotal { get; set; }
        public decimal VendaBruta { get; set; }
        public decimal CancelamentoIcms { get; set; }
        public decimal DescontoIcms { get; set; }
        public decimal AcrescimoIcms { get; set; }
        public decimal CancelamentoIss { get; set; }
        public decimal DescontoIss { get; set; }
        public decimal AcrescimoIss { get; set; }
        public decimal CancelamentoNf { get; set; }
        public decimal DescontoNf { get; set; }
        public decimal AcrescimoNf { get; set; }

        public string NumeroFabricacao { get; set; }
        public string Marca { get; set; }
        public int NumeroUsuario { get; set; }
        public int NumeroEcf { get; set; }
        public string VersaoSB { get; set; }
        public string Modelo { get; set; }

        public bool PermiteDescontoIss { get; set; }

        public string MfAdicional { get; set; }

        public int PrimeiroCoo { get; set; }

        /// <summary>
        /// The XmlSerializer skips these interface lists; their data travels through the concrete
        /// Xml* lists below instead.
        /// </summary>
        [XmlIgnore]
        public IList<IEcfAliquota> Totalizadores { get; set; }

        [XmlIgnore]
        public IList<IEcfComprovanteNaoFiscal> TotalizadoresNaoFiscais { get; set; }

        [XmlIgnore]
        public IList<IEcfRelatorioGerencial> RelatoriosGerenciais { get; set; }

        [XmlIgnore]
        public IList<IEcfEspeciePagamento> EspeciesPagamento { get; set; }
        /// <summary>
        /// Serialized under the element name "Totalizadores", the same name as the ignored
        /// interface property, so the XML reads as if that list were written directly.
        /// </summary>
        [XmlElement("Totalizadores")]
        public List<EcfAliquota> XmlTotalizadores { get; set; }
        [XmlElement("TotalizadoresNaoFiscais")]
        public List<EcfComprovanteNaoFiscal> XmlTotalizadoresNaoFiscais { get; set; }
        [XmlElement("RelatoriosGerenciais")]
        public List<EcfRelatorioGerencial> XmlRelatoriosGerenciais { get; set; }
        [XmlElement("EspeciesPagamento")]
        public List<EcfEspeciePagamento> XmlEspeciesPagamento { get; set; }

        /// <summary>
        /// Sets the three counters to 1 instead of the default 0; the other counters stay at 0.
        /// </summary>
        public EcfDadosReducaoZ()
        {
            Coo = 1;
            Cro = 1;
            Crz = 1;
        }

        public void ProcessarPropriedadesParaXml()
        {
            // A null source list gives null, not an empty list. Any element that is not the
            // concrete type makes Cast throw when ToList enumerates it.
            XmlTotalizadores = Totalizadores?.Cast<EcfAliquota>().ToList();

            XmlTotalizadoresNaoFiscais = TotalizadoresNaoFiscais?.Cast<EcfComprovanteNaoFiscal>().ToList();
            XmlRelatoriosGerenciais = RelatoriosGerenciais?.Cast<EcfRelatorioGerencial>().ToList();
            XmlEspeciesPagamento = EspeciesPagamento?.Cast<EcfEspeciePagamento>().ToList();
        }

        public void ProcessarXmlParaPropriedades()
        {
            // Builds new lists, so later edits to the interface lists do not reach the Xml* lists
            // until the other method runs again.
            Totalizadores = XmlTotalizadores?.Cast<IEcfAliquota>().ToList();

            TotalizadoresNaoFiscais = XmlTotalizadoresNaoFiscais?.Cast<IEcfComprovanteNaoFiscal>().ToList();
            RelatoriosGerenciais = XmlRelatoriosGerenciais?.Cast<IEcfRelatorioGerencial>().ToList();
            EspeciesPagamento = XmlEspeciesPagamento?.Cast<IEcfEspeciePagamento>().ToList();
        }

        public EnvioPafEcfReducaoZ ObterEnvioPafEcfReducaoZ()
        {
            // The manufacturing number sent is NumeroFabricacao followed by the result of
            // LimparEspacos on MfAdicional.
            return EnvioPafEcfReducaoZ.Criar()
                .ComNumeroFabricacao(NumeroFabricacao + MfAdicional.LimparEspacos())
                .ComCoo(Coo)
                .ComCro(Cro)
                .ComCrz(Crz)
                .ComDataMovimento(DataMovimento)
                .ComDataHora(DataHora)
                .ComGrandeTotal(GrandeTotal)
                .ComVendaBruta(VendaBruta)
                .ComTotalizadores((Totalizadores ?? Enumerable.Empty<IEcfAliquota>()).Select(x =>
                {
                    // Each rate becomes one totalizer carrying its value, percentage and type,
                    // with Indice converted through ToInt. A null Totalizadores list gives an
                    // empty sequence here instead.
                    return EnvioPafEcfTotalizador.Criar().ComValor(x.Valor).ComIndice(x.Indice.ToInt()).ComPercentual(x.Percentual).ComTipo(x.Tipo);
                }).ToListEmptyWhenNull());
        }
    }
}
