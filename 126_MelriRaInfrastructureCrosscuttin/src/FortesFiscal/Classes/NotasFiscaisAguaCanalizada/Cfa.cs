/*
 * Models a CFA record and builds its line. The record has fixed codes (Operacao "E", Especie
 * "NFFA" and an always-empty Classe), identification fields, dates, consumption and value figures,
 * CFOP, ICMS amounts, tax classification codes and CodigoContabil. One Ffa and a Pfa collection
 * are attached to it, but ObterLinha does not write them. Several inputs live in private fields
 * and are exposed as strings computed when read, so their output depends on other state.
 * _simplesNacional decides whether Cstb or Csosn carries a value, and values of zero or below
 * blank CodigoInformacaoComplementar and CreditoCofinsPis. Outras is derived rather than set.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisAguaCanalizada
{
    public class Cfa: IRegistro
    {
        #region Variáveis

        /// <summary>
        /// Raw inputs whose text form is computed by the properties below. They have no public
        /// setter, so only the ComX methods change them, and Build must pass them on explicitly.
        /// </summary>
        private long _numero;
        private bool _simplesNacional;
        private int _cstb;
        private int _csosn;
        private decimal _creditoCofinsPis;
        private int _codigoInformacaoComplementar;

        #endregion

        #region Construtores  

        private Cfa()
        { }

        /// <summary>
        /// Receives raw values, not the computed strings, so nothing is re-derived here. Many
        /// adjacent parameters share a type, so the argument order in Build must match this list
        /// exactly.
        /// </summary>
        private Cfa(long numero, bool simplesNacional, int cstb, int csosn, decimal creditoCofinsPis, string estabelecimento, string serie, string subserie,
            DateTime dataEmissao, DateTime dataEntrada, int remetente, DateTime dataVencimento, decimal consumo, decimal valorConsumo, decimal valorTotal,
            int cfop, decimal baseCalculoIcms, decimal aliquotaIcms, decimal icms, decimal isentas, string observacao, string ufColeta, string municipioColeta,
            int codigoInformacaoComplementar, string cstCofinsPis, string fatura, 
           string codigoContabil, Ffa ffa, IEnumerable<Pfa>pfa)
        {
            _numero = numero;
            _simplesNacional = simplesNacional;
            _cstb = cstb;
            _csosn = csosn;
            _creditoCofinsPis = creditoCofinsPis;
            Estabelecimento = estabelecimento;
            Serie = serie;
            Subserie = subserie;
            DataEmissao = dataEmissao;
            DataEntrada = dataEntrada;
            Remetente = remetente;
            DataVencimento = dataVencimento;
            Consumo = consumo;
            ValorConsumo = valorConsumo;
            ValorTotal = valorTotal;
            Cfop = cfop;
            BaseCalculoIcms = baseCalculoIcms;
            AliquotaIcms = aliquotaIcms;
            Icms = icms;
            Isentas = isentas;
            Observacao = observacao;
            UfColeta = ufColeta;
            MunicipioColeta = municipioColeta;
            _codigoInformacaoComplementar = codigoInformacaoComplementar;
            CstCofinsPis = cstCofinsPis;            
            Fatura = fatura;            
            CodigoContabil = codigoContabil;
            Ffa = ffa;
            Pfa = pfa;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "CFA"; } }
        public string Estabelecimento { get; protected set; }
        public string Operacao { get { return "E"; } }
        public string Serie { get; protected set; }
        public string Subserie { get; protected set; }
        /// <summary>
        /// Converted from the stored long on each read, as plain decimal text with no padding of
        /// its own; ObterLinha passes it with width 9.
        /// </summary>
        public string Numero { get { return  _numero.ToString(); } }
        public DateTime DataEmissao { get; protected set; }
        public DateTime DataEntrada { get; protected set; }
        public int Remetente { get; protected set; } 
        /// <summary>
        /// Recomputed on every read from DataEmissao, as a two-digit month followed by a four-digit
        /// year. Changing DataEmissao therefore changes MesAno too, while DataEntrada and
        /// DataVencimento have no effect on it.
        /// </summary>
        public string MesAno { get { return DataEmissao.ToString("MMyyyy"); } }
        public DateTime DataVencimento { get; protected set; }
        /// <summary>
        /// Always empty and never assigned, so no builder method affects it.
        /// </summary>
        public string Classe {  get { return string.Empty; } }
        public decimal Consumo { get; protected set; }
        public decimal ValorConsumo { get; protected set; }
        public decimal ValorTotal { get; protected set; }
        public int Cfop { get; protected set; }
        public decimal BaseCalculoIcms { get; protected set; }
        public decimal AliquotaIcms { get; protected set; }
        public decimal Icms { get; protected set; }
        public decimal Isentas {  get; protected set; }
        /// <summary>
        /// Not stored: it is ValorTotal minus BaseCalculoIcms minus Isentas, evaluated at read
        /// time. For example, a total of 150 with base 100 and isentas 20 gives 30. There is no
        /// clamping, so base 120 and isentas 40 against a total of 150 give -10.
        /// </summary>
        public decimal Outras { get { return ValorTotal - BaseCalculoIcms - Isentas; } }
        public string Observacao { get; protected set; }
        /// <summary>
        /// Cstb and Csosn exclude each other on output. When _simplesNacional is true, Cstb is
        /// empty and Csosn carries _csosn through ToStringLeftZero(3). Otherwise Cstb carries _cstb
        /// through ToStringLeftZero(2) and Csosn is empty.
        /// </summary>
        public string Cstb { get { return _simplesNacional ? string.Empty : _cstb.ToStringLeftZero(2); } }
        public string UfColeta { get; protected set; }
        public string MunicipioColeta { get; protected set; }
        /// <summary>
        /// Zero or any negative code means "none" and yields an empty string; a positive code
        /// yields its plain decimal text.
        /// </summary>
        public string CodigoInformacaoComplementar { get { return _codigoInformacaoComplementar <= 0 ? string.Empty : _codigoInformacaoComplementar.ToString(); } }
        public string CstCofinsPis { get; protected set; }
        /// <summary>
        /// Printed only when strictly positive, via Formatos.DecimalToString with 2; zero or a
        /// negative amount gives an empty string. Because the property is a string, ObterLinha
        /// passes it to FormatarAlfanumerico with width 15.
        /// </summary>
        public string CreditoCofinsPis { get { return _creditoCofinsPis > 0 ? Formatos.DecimalToString(_creditoCofinsPis, 2) : string.Empty; } }
        public string Csosn { get { return _simplesNacional ? _csosn.ToStringLeftZero(3) : string.Empty; } }
        public string Especie { get { return "NFFA"; } } 
        public string Fatura { get; protected set; }         
        public string CodigoContabil { get; protected set; }
        public Ffa Ffa {  get; protected set; }
        public IEnumerable<Pfa>Pfa { get; protected set; }
                
        #endregion

        #region Métodos

        /// <summary>
        /// Writes the CFA code, then every field in a fixed column order. The computed properties
        /// are evaluated here, so the line reflects the state at the moment of the call. Ffa and
        /// Pfa are not written.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarAlfanumerico(Estabelecimento, 4) +
                Formatos.FormatarAlfanumerico(Operacao, 1) +
                Formatos.FormatarAlfanumerico(Serie, 3) +
                Formatos.FormatarAlfanumerico(Subserie, 3) +
                Formatos.FormatarAlfanumerico(Numero, 9) +
                Formatos.FormatarData(DataEmissao) +
                Formatos.FormatarData(DataEntrada) +
                Formatos.FormatarInteiro(Remetente) +
                Formatos.FormatarAlfanumerico(MesAno, 6) +
                Formatos.FormatarData(DataVencimento) +
                Formatos.FormatarAlfanumerico(Classe, 2) +
                Formatos.FormatarNumerico(Consumo, 2) +
                Formatos.FormatarNumerico(ValorConsumo, 2) +
                Formatos.FormatarNumerico(ValorTotal, 2) +
                Formatos.FormatarInteiro(Cfop) +
                Formatos.FormatarNumerico(BaseCalculoIcms, 2) +
                Formatos.FormatarNumerico(AliquotaIcms, 2) +
                Formatos.FormatarNumerico(Icms, 2) +
                Formatos.FormatarNumerico(Isentas, 2) +
                Formatos.FormatarNumerico(Outras, 2) +
                Formatos.FormatarAlfanumerico(Observacao, 0) +
                Formatos.FormatarAlfanumerico(Cstb, 2) +
                Formatos.FormatarAlfanumerico(UfColeta, 2) +
                Formatos.FormatarAlfanumerico(MunicipioColeta, 5) +
                Formatos.FormatarAlfanumerico(CodigoInformacaoComplementar, 6) +
                Formatos.FormatarAlfanumerico(CstCofinsPis, 2) +
                Formatos.FormatarAlfanumerico(CreditoCofinsPis, 15) +
                Formatos.FormatarAlfanumerico(Csosn, 3) +
                Formatos.FormatarAlfanumerico(Especie, 5) +
                Formatos.FormatarAlfanumerico(Fatura, 1) +                
                Formatos.FormatarAlfanumerico(CodigoContabil, 15);
        }                

        #endregion

        #region Implementação de Builder

        public static Cfa Criar()
        {
            return new Cfa();
        }

        /// <summary>
        /// Private, unlike Build in the other records. It passes the raw backing fields rather than
        /// the computed strings, so every ComX call copies the full state into a new instance.
        /// </summary>
        private Cfa Build()
        {
            return new Cfa(_numero, _simplesNacional, _cstb, _csosn, _creditoCofinsPis, Estabelecimento, Serie, 
                Subserie, DataEmissao, DataEntrada, Remetente, DataVencimento, Consumo, ValorConsumo, ValorTotal, Cfop, 
                BaseCalculoIcms, AliquotaIcms, Icms, Isentas, Observacao, UfColeta, 
                MunicipioColeta, _codigoInformacaoComplementar, CstCofinsPis,
                Fatura,  CodigoContabil, Ffa, Pfa);
        }

        /// <summary>
        /// Like every ComX method here, this assigns on the current object and then returns a copy
        /// from Build, so the receiver keeps the change too.
        /// </summary>
        public Cfa ComEstabelecimento(string estabelecimento)
        {
            Estabelecimento = estabelecimento;

            return Build();
        }

        public Cfa ComSerie(string serie)
        {
            Serie = serie;

            return Build();
        }

        public Cfa ComSubserie(string subserie)
        {
            Subserie = subserie;

            return Build();
        }

        /// <summary>
        /// Stores the raw long; Numero turns it into text only when read.
        /// </summary>
        public Cfa ComNumero(long numero)
        {
            _numero = numero;

            return Build();
        }

        public Cfa ComDataEmissao(DateTime dataemissao)
        {
            DataEmissao = dataemissao;

            return Build();
        }

        public Cfa ComDataEntrada(DateTime dataentrada)
        {
            DataEntrada = dataentrada;

            return Build();
        }

        public Cfa ComRemetente(int remetente)
        {
            Remetente = remetente;

            return Build();
        }

        public Cfa ComDataVencimento(DateTime datavencimento)
        {
            DataVencimento = datavencimento;

            return Build();
        }

        public Cfa ComConsumo(decimal consumo)
        {
            Consumo = consumo;

            return Build();
        }

        public Cfa ComValorConsumo(decimal valorconsumo)
        {
            ValorConsumo = valorconsumo;

            return Build();
        }

        public Cfa ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;

            return Build();
        }

        public Cfa ComCfop(int cfop)
        {
            Cfop = cfop;

            return Build();
        }

        public Cfa ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;

            return Build();
        }

        public Cfa ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;

            return Build();
        }

        public Cfa ComIcms(decimal icms)
        {
            Icms = icms;

            return Build();
        }

        public Cfa ComIsentas(decimal isentas)
        {
            Isentas = isentas;

            return Build();
        }

        public Cfa ComObservacao(string observacao)
        {
            Observacao = observacao;

            return Build();
        }

        public Cfa ComUfColeta(string ufcoleta)
        {
            UfColeta = ufcoleta;

            return Build();
        }

        /// <summary>
        /// The int code is converted to text and passed to HelperString.CopiarTexto with 2, 5 and
        /// true. The result is stored unchanged and later written with width 5.
        /// </summary>
        public Cfa ComMunicipioColeta(int municipio)
        {
            var municipioColeta = HelperString.CopiarTexto(municipio.ToString(), 2, 5, true);

            MunicipioColeta = municipioColeta;

            return Build();
        }

        public Cfa ComCodigoInformacaoComplementar(int codigoinformacaocomplementar)
        {
            _codigoInformacaoComplementar = codigoinformacaocomplementar;

            return Build();
        }

        /// <summary>
        /// Unlike Cstb, this code is converted to text when it is set, via ToStringLeftZero(2).
        /// CstCofinsPis therefore already holds the string that ObterLinha writes.
        /// </summary>
        public Cfa ComCstCofinsPis(int cstcofinspis)
        {
            CstCofinsPis = cstcofinspis.ToStringLeftZero(2);

            return Build();
        }

        /// <summary>
        /// Takes an int that is widened into the decimal field, so only whole amounts can be set
        /// through this method. CreditoCofinsPis then prints the amount only if it is above zero.
        /// </summary>
        public Cfa ComCreditoCofinsPis(int creditocofinspis)
        {
            _creditoCofinsPis = creditocofinspis;

            return Build();
        }

        /// <summary>
        /// Has an effect on the line only when _simplesNacional is true; otherwise Csosn returns an
        /// empty string no matter what is stored.
        /// </summary>
        public Cfa ComCsosn(int csosn)
        {
            _csosn = csosn;

            return Build();
        }

        /// <summary>
        /// Has an effect on the line only when _simplesNacional is false; otherwise Cstb returns an
        /// empty string.
        /// </summary>
        public Cfa ComCstb(int cstb)
        {
            _cstb = cstb;

            return Build();
        }

        /// <summary>
        /// Stores the text returned by RetornarDescricao for the enum value, not the enum itself;
        /// ObterLinha passes it with width 1.
        /// </summary>
        public Cfa ComFatura(TipoFatura fatura)
        {
            Fatura = fatura.RetornarDescricao();

            return Build();
        }        

        public Cfa ComCodigoContabil(string codigocontabil)
        {
            CodigoContabil = codigocontabil;

            return Build();
        }

        /// <summary>
        /// Stored by reference, so the Ffa passed here is shared by every copy Build makes from now
        /// on. The same holds for the Pfa sequence below.
        /// </summary>
        public Cfa ComFfa(Ffa ffa)
        {
            Ffa = ffa;

            return Build();
        }

        public Cfa ComPfa(IEnumerable<Pfa> pfa)
        {
            Pfa = pfa;

            return Build();
        }

        /// <summary>
        /// Selects which of Cstb and Csosn is printed. Both are computed when read, so it does not
        /// matter whether this call comes before or after ComCstb or ComCsosn.
        /// </summary>
        public Cfa ComSimplesNacional(bool simplesNacional)
        {
            _simplesNacional = simplesNacional;

            return Build();
        }

        #endregion
    }
    

}
