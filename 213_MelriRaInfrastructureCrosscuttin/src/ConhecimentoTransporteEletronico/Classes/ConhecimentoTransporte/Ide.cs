/*
 * Holds the ide group of a CT-e, filled through chained Com methods that each set fields on the
 * same instance and return it. Several builders copy code, name and state together from one
 * Municipio, so the three elements of a place stay consistent. Some values are linked:
 * ComDetalheRetirada also sets retira, and ComIndicadorGlobalizado writes 1 or nothing. InfCte
 * reads CodigoUf, DataHoraEmissao, Modelo, Serie, NumeroCt and TipoEmissao to build the access
 * key, and writes cCT and cDV back here. The payer element takes the name toma3 or toma4 from the
 * runtime type of Tomador.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Tomador;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte
{
    /// <summary>
    /// Identification of a CT-e. Besides what the CT-e OS identification holds, it says whether the
    /// receiver picks the load up, whether the CT-e is grouped, and who pays (toma3 or toma4).
    /// </summary>
    public class Ide
    {
        /// <summary>
        /// Defaults are procEmi 0, verProc 3.10, modal 01 and retira 1, so retira means no pick-up
        /// until ComDetalheRetirada says otherwise.
        /// </summary>
        public Ide()
        {
            procEmi = 0;
            VersaoProcessoEmissao = "3.10";
            modal = "01";
            Retira = 1;
        }

        [XmlElement(ElementName = "cUF")]
        public int CodigoUf { get; set; }
        /// <summary>
        /// The builders never set it; InfCte fills it from NumeroCt when it computes the access key
        /// without a given Id.
        /// </summary>
        [XmlElement(ElementName = "cCT")]
        public string cCT { get; set; }
        [XmlElement(ElementName = "CFOP")]
        public int Cfop { get; set; }
        [XmlElement(ElementName = "natOp")]
        public string NaturezaOperacao { get; set; }
        [XmlElement(ElementName = "mod")]
        public string Modelo { get; set; }
        [XmlElement(ElementName = "serie")]
        public int Serie { get; set; }
        /// <summary>
        /// Also part of the access key, where InfCte pads it to nine digits.
        /// </summary>
        [XmlElement(ElementName = "nCT")]
        public long NumeroCt { get; set; }
        /// <summary>
        /// Not serialized itself; the XML carries it through stringDhEmi, and InfCte takes its yyMM
        /// into the access key.
        /// </summary>
        [XmlIgnore] public DateTime DataHoraEmissao { get; set; }

        [XmlElement(ElementName = "dhEmi")]
        public string stringDhEmi
        {
            get
            {
                // DateTime.MinValue stands for unset and gives null, so dhEmi is left out.
                // Otherwise the date and time to the second are joined by T, and zzz adds the
                // offset of the machine's time zone, such as -03:00.
                if (DataHoraEmissao != DateTime.MinValue)
                    return String.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", DataHoraEmissao, DataHoraEmissao, DataHoraEmissao);
                return null;
            }
            // Reading XML back goes through FormatoDataHora.FormatarDataHora, given the '-', 'T'
            // and ':' that the getter writes between the parts.
            set { DataHoraEmissao = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "tpImp")]
        public int TipoImpressao { get; set; }
        [XmlElement(ElementName = "tpEmis")]
        public int TipoEmissao { get; set; }
        /// <summary>
        /// Filled by InfCte with the check digit of the key it computes, so the ide element shows
        /// the same digit the key ends with.
        /// </summary>
        [XmlElement(ElementName = "cDV")]
        public int cDV { get; set; }
        [XmlElement(ElementName = "tpAmb")]
        public int TipoAmbiente { get; set; }
        [XmlElement(ElementName = "tpCTe")]
        public int TipoCte { get; set; }
        [XmlElement(ElementName = "procEmi")]
        public int procEmi { get; set; }
        [XmlElement(ElementName = "verProc")]
        public string VersaoProcessoEmissao { get; set; }

        /// <summary>
        /// Written only for a grouped CT-e, as 1; otherwise the tag is left out.
        /// </summary>
        [XmlElement(ElementName = "indGlobalizado")]
        public string IndicadorGlobalizado { get; set; }

        [XmlElement(ElementName = "cMunEnv")]
        public long CodigoMunicipioEnvio { get; set; }
        [XmlElement(ElementName = "xMunEnv")]
        public string NomeMunicipioEnvio { get; set; }
        [XmlElement(ElementName = "UFEnv")]
        public string UfEnvio { get; set; }
        /// <summary>
        /// Kept as text so the leading zero of 01 is written.
        /// </summary>
        [XmlElement(ElementName = "modal")]
        public string modal { get; set; }
        [XmlElement(ElementName = "tpServ")]
        public int TipoServico { get; set; }
        [XmlElement(ElementName = "cMunIni")]
        public long CodigoMunicipioInicioPrestacao { get; set; }
        [XmlElement(ElementName = "xMunIni")]
        public string NomeMunicipioInicioPrestacao { get; set; }
        [XmlElement(ElementName = "UFIni")]
        public string UfInicioPrestacao { get; set; }
        [XmlElement(ElementName = "cMunFim")]
        public long CodigoMunicipioFimPrestacao { get; set; }
        [XmlElement(ElementName = "xMunFim")]
        public string NomeMunicipioFimPrestacao { get; set; }
        [XmlElement(ElementName = "UFFim")]
        public string UfFimPrestacao { get; set; }

        /// <summary>
        /// 0 when the receiver picks the load up at the destination, 1 when not.
        /// </summary>
        [XmlElement(ElementName = "retira")]
        public int Retira { get; set; }
        [XmlElement(ElementName = "xDetRetira")]
        public string DetalheRetirada { get; set; }
        [XmlElement(ElementName = "indIEToma")]
        public int IndicadorPapelTomador { get; set; }

        /// <summary>
        /// toma3 names one of the parties of the CT-e; toma4 gives another payer in full.
        /// </summary>
        [XmlElement(ElementName = "toma3", Type = typeof(Toma3))]
        [XmlElement(ElementName = "toma4", Type = typeof(Toma4))]
        public TomaBase Tomador { get; set; }

        public static Ide Criar()
        {
            return new Ide();
        }

        public Ide ComMunicipio(Municipio municipio)
        {
            // Only the state's IBGE code is taken from the municipality; a null municipality or Uf
            // throws here.
            CodigoUf = municipio.Uf.CodigoIbge;
            return this;
        }

        public Ide ComCfop(int cfop)
        {
            Cfop = cfop;
            return this;
        }

        public Ide ComNaturezaOperacao(string naturezaOperacao)
        {
            // Spaces are cleaned before CopiarTexto is applied with 60, so it works on the cleaned
            // text.
            NaturezaOperacao = HelperString.CopiarTexto(HelperString.LimparEspacos(naturezaOperacao), 60);
            return this;
        }

        public Ide ComModelo(string modelo)
        {
            Modelo = HelperString.LimparEspacos(modelo);
            return this;
        }

        public Ide ComSerie(int serie)
        {
            Serie = serie;
            return this;
        }

        public Ide ComNumeroCt(long numeroCt)
        {
            NumeroCt = numeroCt;
            return this;
        }

        public Ide ComDataHoraEmissao(DateTime dataHoraEmissao)
        {
            DataHoraEmissao = dataHoraEmissao;
            return this;
        }

        public Ide ComTipoImpressao(OrientacaoFolha tipoImpressao)
        {
            // The OrientacaoFolha value is written as its underlying number.
            TipoImpressao = (int)tipoImpressao;
            return this;
        }

        public Ide ComTipoEmissao(int tipoEmissao)
        {
            TipoEmissao = tipoEmissao;
            return this;
        }

        public Ide ComTipoAmbiente(int tipoAmbiente)
        {
            TipoAmbiente = tipoAmbiente;
            return this;
        }

        public Ide ComTipoCte(int tipoCte)
        {
            TipoCte = tipoCte;
            return this;
        }

        public Ide ComMunicipioEnvio(Municipio municipioEnvio)
        {
            // Code, name and state abbreviation come from one Municipio, so the three envio
            // elements agree.
            CodigoMunicipioEnvio = municipioEnvio.CodigoIbge;
            NomeMunicipioEnvio = municipioEnvio.Nome;
            UfEnvio = municipioEnvio.Uf.Sigla;
            return this;
        }

        public Ide ComTipoServico(TipoServicoCTe tipoServico)
        {
            TipoServico = (int)tipoServico;
            return this;
        }

        public Ide ComMunicipioInicioPrestacao(Municipio municipioInicioPrestacao)
        {
            // Same pattern as ComMunicipioEnvio, for the place where the service starts.
            CodigoMunicipioInicioPrestacao = municipioInicioPrestacao.CodigoIbge;
            NomeMunicipioInicioPrestacao = municipioInicioPrestacao.Nome;
            UfInicioPrestacao = municipioInicioPrestacao.Uf.Sigla;
            return this;
        }

        public Ide ComMunicipioFimPrestacao(Municipio municipioFimPrestacao)
        {
            // Same pattern again, for the place where the service ends.
            CodigoMunicipioFimPrestacao = municipioFimPrestacao.CodigoIbge;
            NomeMunicipioFimPrestacao = municipioFimPrestacao.Nome;
            UfFimPrestacao = municipioFimPrestacao.Uf.Sigla;
            return this;
        }

        /// <summary>
        /// A pick-up detail means the receiver picks the load up (retira 0); none leaves retira 1.
        /// </summary>
        public Ide ComDetalheRetirada(string detalheRetirada)
        {
            DetalheRetirada = HelperString.LimparEspacos(detalheRetirada);
            // The cleaned text decides: text that is still non-empty sets 0, while null or text
            // that LimparEspacos reduces to empty sets 1. Calling again replaces both fields, so
            // the last call wins.
            Retira = string.IsNullOrEmpty(DetalheRetirada) ? 1 : 0;
            return this;
        }

        public Ide ComIndicadorPapelTomador(int indicadorPapelTomador)
        {
            IndicadorPapelTomador = indicadorPapelTomador;
            return this;
        }

        public Ide ComIndicadorGlobalizado(TipoGlobalizado tipoGlobalizado)
        {
            // Calling again with another value clears an earlier 1, because null drops the
            // element.
            IndicadorGlobalizado = tipoGlobalizado == TipoGlobalizado.Globalizado ? "1" : null;
            return this;
        }

        public Ide ComTomador(TomaBase tomador)
        {
            // XML serialization picks toma3 or toma4 by the runtime type of the object given, not
            // by any field of it.
            Tomador = tomador;
            return this;
        }
    }
}
