/*
 * Models the identification block of an electronic cargo manifest for XML serialization, mapping
 * each property to a short element name such as cUF or nMDF. Values are set through a fluent chain
 * that starts with Criar and continues with Com methods. Each Com method writes its value onto the
 * current instance and then returns a fresh copy made by Build through the private constructor.
 * Integer and date values that need special output go through string shadow properties, while the
 * typed properties are XmlIgnore'd. The shadows return null for 0 or DateTime.MinValue, and
 * XmlSerializer then leaves the element out.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Identificacao
{
    public class Ide
    {
        /// <summary>
        /// Defaults every instance gets, including the copies Build makes through this(): procEmi
        /// 0, modal 1, and verProc read again from InformacoesSistema.ObterReleaseSistema on each
        /// construction.
        /// </summary>
        public Ide()
        {
            this.procEmi = 0;
            this.VersaoProcessoEmissao = InformacoesSistema.ObterReleaseSistema();
            this.modal = 1;
        }
        /// <summary>
        /// Copy constructor used only by Build. It runs the defaults first, and cMDF and cDV are
        /// not passed in, so on the copy they are null and 0. Lists are passed by reference, so
        /// source and copy share the same list objects.
        /// </summary>
        private Ide(int codigouf, int tipoambiente, int tipoemitente, int tipotransportador, string modelo, int serie, long numeromdf, DateTime datahoraemissao, DateTime dataHoraInicioViagem, int tipoemissao, string ufinicio, string uffim, List<InfMunCarrega> municipioscarregamento, List<InfPercurso> percursos, bool naoDeveGerarTipoTransportador) : this()
        {
            CodigoUf = codigouf;
            TipoAmbiente = tipoambiente;
            TipoEmitente = tipoemitente;
            TipoTransportador = tipotransportador;
            Modelo = modelo;
            Serie = serie;
            NumeroMDF = numeromdf;
            DataHoraEmissao = datahoraemissao;
            DataHoraInicioViagem = dataHoraInicioViagem;
            TipoEmissao = tipoemissao;
            UfInicio = ufinicio;
            UfFim = uffim;
            MunicipiosCarregamento = municipioscarregamento;
            Percursos = percursos;
            NaoDeveGerarTipoTransportador = naoDeveGerarTipoTransportador;
        }

        /// <summary>
        /// cMDF, cDV, procEmi and modal are not carried over here, so values assigned to them
        /// before a Com call are missing on the returned object; assign them on the final instance
        /// of the chain.
        /// </summary>
        protected Ide Build()
            => new Ide(CodigoUf, TipoAmbiente, TipoEmitente, TipoTransportador, Modelo, Serie, NumeroMDF, DataHoraEmissao, DataHoraInicioViagem, TipoEmissao, UfInicio, UfFim, MunicipiosCarregamento, Percursos, NaoDeveGerarTipoTransportador);

        [XmlElement(ElementName = "cUF")] public int CodigoUf { get; set; }

        [XmlElement(ElementName = "tpAmb")] public int TipoAmbiente { get; set; }

        [XmlElement(ElementName = "tpEmit")] public int TipoEmitente { get; set; }

        [XmlIgnore] public int TipoTransportador { get; set; }

        /// <summary>
        /// When true, tpTransp is left out of the XML even if TipoTransportador holds a value.
        /// </summary>
        [XmlIgnore] public bool NaoDeveGerarTipoTransportador { get; set; }

        [XmlElement(ElementName = "tpTransp")]
        public string stringTipoTransportador
        {
            // Returns null, which omits the element, when the type is 0 or suppression is on; a
            // type of 2 with the flag false writes the text 2.
            get => TipoTransportador == 0 || NaoDeveGerarTipoTransportador ? default : TipoTransportador.ToString();
            // Convert.ToInt32 turns a null element value into 0 and throws FormatException on
            // non-numeric text.
            set => TipoTransportador = Convert.ToInt32(value);
        }

        [XmlElement(ElementName = "mod")] public string Modelo { get; set; }

        [XmlElement(ElementName = "serie")] public int Serie { get; set; }

        [XmlElement(ElementName = "nMDF")] public long NumeroMDF { get; set; }

        [XmlElement(ElementName = "cMDF")] public string cMDF { get; set; }

        [XmlElement(ElementName = "cDV")] public int cDV { get; set; }

        [XmlElement(ElementName = "modal")] public int modal { get; set; }

        [XmlIgnore]
        public DateTime DataHoraEmissao { get; set; }

        [XmlElement("dhEmi")]
        public string stringDhEmi
        {
            // Writes the date, a literal T, the time to the second and the signed zzz offset in
            // hours and minutes; the unset DateTime.MinValue yields null, so dhEmi is omitted.
            get => DataHoraEmissao == DateTime.MinValue ? default : string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", DataHoraEmissao, DataHoraEmissao, DataHoraEmissao);
            set
            {
                // Parsing on deserialization is delegated to FormatoDataHora.FormatarDataHora with
                // the same separators the getter writes.
                DataHoraEmissao = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
            }
        }

        [XmlElement(ElementName = "tpEmis")] public int TipoEmissao { get; set; }

        [XmlElement(ElementName = "procEmi")] public int procEmi { get; set; }

        [XmlElement(ElementName = "verProc")] public string VersaoProcessoEmissao { get; set; }

        [XmlElement(ElementName = "UFIni")] public string UfInicio { get; set; }

        [XmlElement(ElementName = "UFFim")] public string UfFim { get; set; }

        [XmlElement(ElementName = "infMunCarrega")] public List<InfMunCarrega> MunicipiosCarregamento { get; set; }

        [XmlElement(ElementName = "infPercurso")] public List<InfPercurso> Percursos { get; set; }

        [XmlIgnore]

        public DateTime DataHoraInicioViagem { get; set; }

        [XmlElement("dhIniViagem")]
        public string stringDhIniViagem
        {
            // Same format and MinValue rule as dhEmi.
            get => DataHoraInicioViagem == DateTime.MinValue ? default : string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", DataHoraInicioViagem, DataHoraInicioViagem, DataHoraInicioViagem);
            set
            {
                DataHoraInicioViagem = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':');
            }
        }

        /// <summary>
        /// Starts the fluent chain; the returned instance carries only the constructor defaults.
        /// </summary>
        public static Ide Criar()
            => new Ide();

        /// <summary>
        /// Continue the chain on the returned copy; the receiver is changed as well, so both
        /// objects hold the new value.
        /// </summary>
        public Ide ComCodigoUf(int codigouf)
        {
            CodigoUf = codigouf;
            return Build();
        }

        public Ide ComTipoAmbiente(int tipoambiente)
        {
            TipoAmbiente = tipoambiente;
            return Build();
        }

        public Ide ComTipoEmitente(int tipoemitente)
        {
            TipoEmitente = tipoemitente;
            return Build();
        }

        public Ide ComTipoTransportador(int tipotransportador)
        {
            TipoTransportador = tipotransportador;
            return Build();
        }

        public Ide ComNaoDeveGerarTipoTransportador(bool naoDeveGerarTipoTransportador)
        {
            NaoDeveGerarTipoTransportador = naoDeveGerarTipoTransportador;
            return Build();
        }

        public Ide ComModelo(string modelo)
        {
            // Only ComModelo here runs LimparEspacos; ComUfInicio and ComUfFim store their input
            // as given.
            this.Modelo = modelo.LimparEspacos();
            return Build();
        }

        public Ide ComSerie(int serie)
        {
            Serie = serie;
            return Build();
        }

        public Ide ComNumeroMDF(long numeromdf)
        {
            NumeroMDF = numeromdf;
            return Build();
        }

        public Ide ComDataHoraEmissao(DateTime datahoraemissao)
        {
            DataHoraEmissao = datahoraemissao;
            return Build();
        }

        public Ide ComDataHoraInicioViagem(DateTime dataHoraInicioViagem)
        {
            DataHoraInicioViagem = dataHoraInicioViagem;
            return Build();
        }
        public Ide ComTipoEmissao(int tipoemissao)
        {
            TipoEmissao = tipoemissao;
            return Build();
        }

        public Ide ComUfInicio(string ufinicio)
        {
            UfInicio = ufinicio;
            return Build();
        }

        public Ide ComUfFim(string uffim)
        {
            UfFim = uffim;
            return Build();
        }

        public Ide ComMunicipiosCarregamento(List<InfMunCarrega> municipioscarregamento)
        {
            // Stored by reference, so later changes the caller makes to the list show up in every
            // copy built from it.
            MunicipiosCarregamento = municipioscarregamento;
            return Build();
        }

        public Ide ComPercursos(List<InfPercurso> percursos)
        {
            Percursos = percursos;
            return Build();
        }
    }
}
