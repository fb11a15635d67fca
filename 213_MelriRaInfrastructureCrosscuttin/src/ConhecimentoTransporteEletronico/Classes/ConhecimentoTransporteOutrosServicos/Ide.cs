/*
 * Holds the identification block of a transport document and maps it to XML through XmlSerializer
 * attributes, with element names such as cUF, nCT and dhEmi. Callers start from Criar and chain
 * the Com methods, each of which sets one or more properties and returns the same instance. Dates
 * are kept as DateTime in ignored properties and reach the serializer through string wrappers that
 * format on write and parse on read. InfCte reads NumeroCt, Serie, Modelo, CodigoUf, TipoEmissao
 * and DataHoraEmissao when it builds its Id, and writes cCT and cDV back here, so those two are
 * filled during that step rather than by a Com method.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos
{
    public class Ide
    {
        /// <summary>
        /// Presets procEmi, verProc and modal so a new instance serializes those three elements
        /// even if no Com method touches them; the other int and long properties start at zero and,
        /// being value types, are still written as 0.
        /// </summary>
        public Ide()
        {
            procEmi = 0;
            VersaoProcessoEmissao = "3.10";
            modal = "01";
        }

        [XmlElement(ElementName = "cUF")]
        public int CodigoUf { get; set; }
        /// <summary>
        /// No Com method sets this; InfCte.stringId fills it from NumeroCt when it computes the
        /// key.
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
        [XmlElement(ElementName = "nCT")]
        public long NumeroCt { get; set; }
        /// <summary>
        /// Kept out of the XML directly; stringDhEmi below is what the serializer reads and writes.
        /// </summary>
        [XmlIgnore] public DateTime DataHoraEmissao { get; set; }

        [XmlElement(ElementName = "dhEmi")]
        public string stringDhEmi
        {
            // Writes the date, a literal T, the time, then the offset from the zzz specifier, such
            // as -03:00. DateTime.MinValue, the default when nothing was set, gives null, and
            // XmlSerializer then leaves dhEmi out entirely.
            get
            {
                if (DataHoraEmissao != DateTime.MinValue)
                    return String.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", DataHoraEmissao, DataHoraEmissao, DataHoraEmissao);
                return null;
            }
            // When reading XML the text goes to FormatoDataHora.FormatarDataHora with the
            // separators '-', 'T' and ':' to get the DateTime back.
            set { DataHoraEmissao = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "tpImp")]
        public int TipoImpressao { get; set; }
        [XmlElement(ElementName = "tpEmis")]
        public int TipoEmissao { get; set; }
        /// <summary>
        /// InfCte.stringId stores the computed check digit here whenever it builds the key from a
        /// blank Id, replacing any value set by hand.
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
        [XmlElement(ElementName = "cMunEnv")]
        public long CodigoMunicipioEnvio { get; set; }
        [XmlElement(ElementName = "xMunEnv")]
        public string NomeMunicipioEnvio { get; set; }
        [XmlElement(ElementName = "UFEnv")]
        public string UfEnvio { get; set; }
        [XmlElement(ElementName = "modal")]
        public string modal { get; set; }
        [XmlElement(ElementName = "tpServ")]
        public int TipoServico { get; set; }
        [XmlElement(ElementName = "indIEToma")]
        public int IndicadorPapelTomador { get; set; }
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
        /// Each list item becomes its own infPercurso element at this level with no wrapping
        /// element; a null list writes none.
        /// </summary>
        [XmlElement(ElementName = "infPercurso")]
        public List<InfPercurso> infPercurso { get; set; }
        [XmlIgnore] public DateTime DataHoraContingencia { get; set; }

        [XmlElement(ElementName = "dhCont")]
        public string stringDhCont
        {
            get
            {
                // Same rule as dhEmi: an unset contingency time leaves dhCont out of the XML.
                if (DataHoraContingencia != DateTime.MinValue)
                    return String.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", DataHoraContingencia, DataHoraContingencia, DataHoraContingencia);
                return null;
            }
            set { DataHoraContingencia = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
        }

        [XmlElement(ElementName = "xJust")]
        public string JustificativaContingencia { get; set; }

        public static Ide Criar()
        {
            return new Ide();
        }

        /// <summary>
        /// Only the state's IBGE code is taken from the municipality; its own code and name are not
        /// used here. A null municipio or Uf throws NullReferenceException.
        /// </summary>
        public Ide ComMunicipio(Municipio municipio)
        {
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
            // The text passes through LimparEspacos and then through CopiarTexto with a limit
            // argument of 60.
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

        /// <summary>
        /// Stores the enum's underlying numeric value, which is what tpImp carries.
        /// </summary>
        public Ide ComTipoImpressao(OrientacaoFolha tipoImpressao)
        {
            TipoImpressao = (int) tipoImpressao;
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
        /// <summary>
        /// Fills code, name and state abbreviation of the sending municipality in one call, so the
        /// three elements come from the same Municipio.
        /// </summary>
        public Ide ComMunicipioEnvio(Municipio municipioEnvio)
        {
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
            CodigoMunicipioInicioPrestacao = municipioInicioPrestacao.CodigoIbge;
            NomeMunicipioInicioPrestacao = municipioInicioPrestacao.Nome;
            UfInicioPrestacao = municipioInicioPrestacao.Uf.Sigla;
            return this;
        }

        public Ide ComMunicipioFimPrestacao(Municipio municipioFimPrestacao)
        {
            CodigoMunicipioFimPrestacao = municipioFimPrestacao.CodigoIbge;
            NomeMunicipioFimPrestacao = municipioFimPrestacao.Nome;
            UfFimPrestacao = municipioFimPrestacao.Uf.Sigla;
            return this;
        }

        public Ide ComIndicadorPapelTomador(int indicadorPapelTomador)
        {
            IndicadorPapelTomador = indicadorPapelTomador;
            return this;
        }

        /// <summary>
        /// Keeps the caller's list reference rather than a copy, so items added to it later still
        /// appear when serialized.
        /// </summary>
        public Ide ComPercurso(List<InfPercurso> infPercurso)
        {
            this.infPercurso = infPercurso;
            return this;
        }

        public Ide ComDataHoraContingencia(DateTime dataHoraContingencia)
        {
            DataHoraContingencia = dataHoraContingencia;
            return this;
        }

        public Ide ComJustificativaContingencia(string justificativaContingencia)
        {
            // Unlike ComNaturezaOperacao, no length limit is applied here.
            JustificativaContingencia = HelperString.LimparEspacos(justificativaContingencia);
            return this;
        }
    }
}
