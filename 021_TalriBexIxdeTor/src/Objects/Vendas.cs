/*
 * Holds one Vendas record as a plain mutable object. It has 58 public auto-properties, and its
 * single constructor fills them all at once: each parameter maps to one property, in declaration
 * order. Nothing here computes or checks a value, so totals, taxes and dates keep exactly what the
 * caller passes. IVendasService.ObterVendas yields an instance of this type asynchronously.
 */
using System;

namespace TalriBex.IxdeTor.Objects
{
    /// <summary>
    /// There is no parameterless constructor, so every creation site must supply all 58 arguments.
    /// Any property can still be changed afterwards through its setter.
    /// </summary>
    public class Vendas
    {
        #region Propriedades

        public string NumeroNF { get; set; }
        public string Modelo { get; set; }
        public string Vendedor { get; set; }
        public string Cliente { get; set; }
        public string Operacao { get; set; }
        public DateTime Emissao { get; set; }
        /// <summary>
        /// Frete, Seguro, Despesas, Desconto and Volumes are consecutive double parameters in the
        /// constructor. Swapping two of them at a call site still compiles and stores the values in
        /// the wrong properties.
        /// </summary>
        public double Frete { get; set; }
        public double Seguro { get; set; }
        public double Despesas { get; set; }
        public double Desconto { get; set; }
        public double Volumes { get; set; }
        public string Especie { get; set; }
        public string Marca { get; set; }
        public string Transporta { get; set; }
        public string Frete12 { get; set; }
        public string SaidaH { get; set; }
        /// <summary>
        /// SaidaD is a DateTime while SaidaH beside it is a string. The same split appears for NSUD
        /// and NSUH and for DataCancel and HoraCancel, so code that needs both parts of a pair must
        /// combine them itself.
        /// </summary>
        public DateTime SaidaD { get; set; }
        public double Duplicatas { get; set; }
        /// <summary>
        /// The double amounts from BaseICM through Mercadoria are stored as given. Nothing here
        /// checks that Total agrees with the other amounts, so any such rule must live in the code
        /// that builds the object.
        /// </summary>
        public double BaseICM { get; set; }
        public double BaseISS { get; set; }
        public double ICMS { get; set; }
        public double ICMSSUBSTI { get; set; }
        public double BASESUBSTI { get; set; }
        public double Aliquota { get; set; }
        public double ISS { get; set; }
        public double IPI { get; set; }
        public double Total { get; set; }
        public double Mercadoria { get; set; }
        public string Emitida { get; set; }
        public double Servicos { get; set; }
        public double PesoBruto { get; set; }
        public double PesoLiqui { get; set; }
        public string Registro { get; set; }
        public string NSUH { get; set; }
        public string NSU { get; set; }
        public DateTime NSUD { get; set; }
        public string Identificador1 { get; set; }
        public string Locked { get; set; }
        public string NFeProtocolo { get; set; }
        public string Status { get; set; }
        public string NFeID { get; set; }
        public string NFeRecibo { get; set; }
        public string NFeXml { get; set; }
        public string ReciboXml { get; set; }
        public string Complemento { get; set; }
        public string Placa { get; set; }
        /// <summary>
        /// Anvisa is the only int property; every other numeric property is a double.
        /// </summary>
        public int Anvisa { get; set; }
        public string NVol { get; set; }
        public string ICCE { get; set; }
        public string CCEXML { get; set; }
        /// <summary>
        /// DateTime is a value type, so DataCancel, Emissao, SaidaD and NSUD cannot be null. A
        /// record without such a date still needs some DateTime passed in.
        /// </summary>
        public DateTime DataCancel { get; set; }
        public string HoraCancel { get; set; }
        public string CodSit { get; set; }
        public string FinNFe { get; set; }
        public string IndFinal { get; set; }
        public string IndPres { get; set; }
        public string EncryptHash { get; set; }
        public string Marketplace { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Each parameter is copied straight to the property of the same name, with no null, range
        /// or format checks, so strings may be null and doubles negative. Adding a field means
        /// updating the property, the parameter list and the assignment together, keeping the same
        /// position.
        /// </summary>
        public Vendas(string numeroNF, string modelo, string vendedor, string cliente, string operacao, DateTime emissao,
                       double frete, double seguro, double despesas, double desconto, double volumes, string especie, 
                       string marca, string transporta, string frete12, string saidaH, DateTime saidaD, double duplicatas,
                       double baseICM, double baseISS, double iCMS, double iCMSSUBSTI, double bASESUBSTI,
                       double aliquota, double iSS, double iPI, double total, double mercadoria, string emitida,
                       double servicos, double pesoBruto, double pesoLiqui, string registro, string nSUH,
                       string nSU, DateTime nSUD, string identificador1, string locked, string nFeProtocolo,
                       string status, string nFeID, string nFeRecibo, string nFeXml, string reciboXml, string complemento,
                       string placa, int anvisa, string nVol, string iCCE, string cCEXML, DateTime dataCancel, string horaCancel,
                       string codSit, string finNFe, string indFinal,string indPres, string encryptHash, string marketplace)
        {
            NumeroNF = numeroNF;
            Modelo = modelo;
            Vendedor = vendedor;
            Cliente = cliente;
            Operacao = operacao;
            Emissao = emissao;
            Frete = frete;
            Seguro = seguro;
            Despesas = despesas;
            Desconto = desconto;
            Volumes = volumes;
            Especie = especie;
            Marca = marca;
            Transporta = transporta;
            Frete12 = frete12;
            SaidaH = saidaH;
            SaidaD = saidaD;
            Duplicatas = duplicatas;
            BaseICM = baseICM;
            BaseISS = baseISS;
            ICMS = iCMS;
            ICMSSUBSTI = iCMSSUBSTI;
            BASESUBSTI = bASESUBSTI;
            Aliquota = aliquota;
            ISS = iSS;
            IPI = iPI;
            Total = total;
            Mercadoria = mercadoria;
            Emitida = emitida;
            Servicos = servicos;
            PesoBruto = pesoBruto;
            PesoLiqui = pesoLiqui;
            Registro = registro;
            NSUH = nSUH;
            NSU = nSU;
            NSUD = nSUD;
            Identificador1 = identificador1;
            Locked = locked;
            NFeProtocolo = nFeProtocolo;
            Status = status;
            NFeID = nFeID;
            NFeRecibo = nFeRecibo;
            NFeXml = nFeXml;
            ReciboXml = reciboXml;
            Complemento = complemento;
            Placa = placa;
            Anvisa = anvisa;
            NVol = nVol;
            ICCE = iCCE;
            CCEXML = cCEXML;
            DataCancel = dataCancel;
            HoraCancel = horaCancel;
            CodSit = codSit;
            FinNFe = finNFe;
            IndFinal = indFinal;
            IndPres = indPres;
            EncryptHash = encryptHash;
            Marketplace = marketplace;
        }

        #endregion
    }
}
