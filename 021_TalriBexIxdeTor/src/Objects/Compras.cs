/*
 * Holds one record of the Compras shape as 44 public settable properties, filled through a single
 * constructor. ComprasService gets an instance from FirebirdContext.QueryAsync using the command
 * text of ComprasQuery. The class has no behaviour: no totals are computed and no value is
 * checked. Total, ICMS and the other amounts are exactly what the caller or the data source
 * supplies.
 */
using System;

namespace TalriBex.IxdeTor.Objects
{
    public class Compras
    {
        public string NumeroNF { get; set; }
        public string Modelo { get; set; }
        public string Vendedor { get; set; }
        public string Cliente { get; set; }
        public string Operacao { get; set; }
        /// <summary>
        /// Emissao and SaidaD are non-nullable DateTime, so a record cannot express a missing date.
        /// The time that goes with SaidaD is kept apart, as the string SaidaH.
        /// </summary>
        public DateTime Emissao { get; set; }
        /// <summary>
        /// The amounts from Frete onward are double, so sums of them follow binary floating-point
        /// rounding; for example 0.1 + 0.2 gives 0.30000000000000004, not 0.3.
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
        public DateTime SaidaD { get; set; }
        public double Duplicatas { get; set; }
        public double BaseICM { get; set; }
        public double ICMS { get; set; }
        public double ICMSSubsti { get; set; }
        public double BaseSubsti { get; set; }
        public double Aliquota { get; set; }
        public double ISS { get; set; }
        public double IPI { get; set; }
        public double Total { get; set; }
        public double Mercadoria { get; set; }
        public string Emitida { get; set; }
        public double Servicos { get; set; }
        public string Descricao1 { get; set; }
        public string Descricao2 { get; set; }
        public string Descricao3 { get; set; }
        public double PesoBruto { get; set; }
        public double PesoLiqui { get; set; }
        public string Registro { get; set; }
        public string NFeXml { get; set; }
        public string Complemento { get; set; }
        public string NFeID { get; set; }
        /// <summary>
        /// Anvisa is the only int property; the constructor stores it as given, with no range
        /// check.
        /// </summary>
        public int Anvisa { get; set; }
        public string NVol { get; set; }
        public string MdestinXML { get; set; }
        public string FinNfe { get; set; }
        public string IndFinal { get; set; }
        public string IndPres { get; set; }

        /// <summary>
        /// Declaring this constructor removes the implicit parameterless one, so every instance
        /// must supply all 44 arguments, including any instance built by a row mapper. Each
        /// parameter is copied unchanged to the property with the matching name. Many neighbouring
        /// parameters share a type, such as the run of doubles from frete to desconto. A caller
        /// passing them by position can swap two without a compile error, while named arguments
        /// make each pairing explicit.
        /// </summary>
        public Compras(string numeroNF, string modelo, string vendedor, string cliente, string operacao, DateTime emissao, double frete, double seguro, double despesas, double desconto, double volumes, string especie, string marca, string transporta, string frete12, string saidaH, DateTime saidaD, double duplicatas, double baseICM, double iCMS, double iCMSSubsti, double baseSubsti, double aliquota, double iSS, double iPI, double total, double mercadoria, string emitida, double servicos, string descricao1, string descricao2, string descricao3, double pesoBruto, double pesoLiqui, string registro, string nFeXml, string complemento, string nFeID, int anvisa, string nVol, string mdestinXML, string finNfe, string indFinal, string indPres)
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
            ICMS = iCMS;
            ICMSSubsti = iCMSSubsti;
            BaseSubsti = baseSubsti;
            Aliquota = aliquota;
            ISS = iSS;
            IPI = iPI;
            Total = total;
            Mercadoria = mercadoria;
            Emitida = emitida;
            Servicos = servicos;
            Descricao1 = descricao1;
            Descricao2 = descricao2;
            Descricao3 = descricao3;
            PesoBruto = pesoBruto;
            PesoLiqui = pesoLiqui;
            Registro = registro;
            NFeXml = nFeXml;
            Complemento = complemento;
            NFeID = nFeID;
            Anvisa = anvisa;
            NVol = nVol;
            MdestinXML = mdestinXML;
            FinNfe = finNfe;
            IndFinal = indFinal;
            IndPres = indPres;
        }
    }
}
