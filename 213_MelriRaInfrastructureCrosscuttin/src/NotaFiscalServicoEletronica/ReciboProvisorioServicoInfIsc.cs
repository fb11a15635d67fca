/*
 * Builds one service receipt record through chained "Com" setters, then turns it into a list of
 * text lines: "INCLUIRRPS", one "Name=value" line per non-empty public property, and "SALVARRPS".
 * Callers get an instance only from Criar and then call any mix of setters, each of which stores
 * its argument and returns the same instance. Several setters strip special characters or pass
 * text through HelperString.CopiarTexto with a fixed length. Money is kept as decimals in private
 * fields and shown as two-decimal invariant strings, and the emission time is split into date and
 * time strings. Obter reads every public property by reflection, so ComLote must run before Obter,
 * because the CNPJ getter reads from the lot.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{


    /// <summary>
    /// Fluent builder: each setter returns this, and the public properties serve as the output
    /// model. Any public property added here becomes an output line in Obter without further code,
    /// and its name becomes the key.
    /// </summary>
    public class ReciboProvisorioServicoInfIsc
    {
        /// <summary>
        /// Only the CNPJ getter reads this. Until ComLote sets it, reading CNPJ dereferences null,
        /// which makes Obter fail as well.
        /// </summary>
        private LoteInfIsc _lote;

        /// <summary>
        /// Read only by dEmi and hEmi. If ComDataEmissao is never called, the default DateTime is
        /// still formatted and emitted, because the resulting strings are never empty.
        /// </summary>
        private DateTime _dataEmissao;

        /// <summary>
        /// The monetary fields default to zero, and zero formats as "0.00". For that reason every
        /// money property appears in Obter's output even when its setter was never called.
        /// </summary>
        private decimal _valorServicos;
        private decimal _valorDesconto;

        private decimal _valorPis;
        private decimal _valorCofins;
        private decimal _valorInss;
        private decimal _valorCsll;
        private decimal _valorIss;
        private decimal _valorRetencaoIr;

        /// <summary>
        /// Feeds both vtLiq and vtLiqFaturas, so those two lines always carry the same amount.
        /// </summary>
        private decimal _valorLiquidoNfse;
        private decimal _valorTotal;
        private decimal _valorBaseCalculoIss;
        private decimal _valorBaseCalculoIssSt;
        private decimal _valorIssSt;

        /// <summary>
        /// Private, so Criar is the only way to get an instance from outside the class.
        /// </summary>
        private ReciboProvisorioServicoInfIsc()
        { }

        /// <summary>
        /// Stores the reference as given. Only CNPJ reads from it, and only when that property is
        /// read, so later changes to the lot's CNPJ show up in the output.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComLote(LoteInfIsc lote)
        {
            _lote = lote;

            return this;
        }

        /// <summary>
        /// Serie, number, model and the other plain string setters store the argument unchanged. If
        /// left unset or set to an empty string, their property is skipped by Obter.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComSerie(string serieNota)
        {
            serie = serieNota;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComNumero(string numero)
        {
            nNFS_e = numero;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComDataEmissao(DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComModelo(string modelo)
        {
            mod = modelo;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComNumeroAleatorio(string numeroAleatorio)
        {
            cNFS_e = numeroAleatorio;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComChaveAcesso(string chaveAcesso)
        {
            refNF = chaveAcesso;

            return this;
        }

        /// <summary>
        /// Maps the flag to a code: true gives "2" and false gives "1". If the method is never
        /// called, ambienteEmi stays null and no line is emitted for it.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComAmbienteEmissao(bool homologacao)
        {
            ambienteEmi = homologacao ? "2" : "1";

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComFormaEmissao(string formaEmissao)
        {
            formaEmi = formaEmissao;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComEmpreitadaGlobal(string empreitada)
        {
            empreitadaGlobal = empreitada;

            return this;
        }

        /// <summary>
        /// The name first goes through the NFS-e special-character removal and then through
        /// CopiarTexto with length 150. Trade name and taker name use the same two steps with 60
        /// and 100.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComRazaoSocialRemetente(string razaoSocial)
        {
            xNome = HelperString.CopiarTexto(HelperString.RemoverCaracteresEspeciaisParaNFSe(razaoSocial), 150);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComFantasiaRemetente(string fantasia)
        {
            xFant = HelperString.CopiarTexto(HelperString.RemoverCaracteresEspeciaisParaNFSe(fantasia), 60);

            return this;
        }

        /// <summary>
        /// Unlike the name setters, this one only passes the value through CopiarTexto with length
        /// 15 and does no character removal. The email, site and address setters work the same way
        /// with their own lengths.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComInscricaoMunicipalRemetente(string inscricaoMunicipal)
        {
            IM = HelperString.CopiarTexto(inscricaoMunicipal, 15);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComEmailRemetente(string emailRemetente)
        {
            xEmail = HelperString.CopiarTexto(emailRemetente, 120);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComSiteRemetente(string siteRemetente)
        {
            xSite = HelperString.CopiarTexto(siteRemetente, 80);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComLogradouroEnderecoRemetente(string logradouro)
        {
            xLgr = HelperString.CopiarTexto(logradouro, 100);

            return this;
        }

        /// <summary>
        /// The street number is limited to length 6 through CopiarTexto. This setter and nroTomador
        /// are the shortest text limits in the class.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComNumeroEnderecoRemetente(string numero)
        {
            nro = HelperString.CopiarTexto(numero, 6);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComComplementoEnderecoRemetente(string complemento)
        {
            xCpl = HelperString.CopiarTexto(complemento, 100);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComBairroEnderecoRemetente(string bairro)
        {
            xBairro = HelperString.CopiarTexto(bairro, 100);

            return this;
        }

        /// <summary>
        /// The municipality code, CEP and phone are stored exactly as passed, with no trimming or
        /// character removal.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComCodigoMunicipioEnderecoRemetente(string codigoMunicipio)
        {
            cMun = codigoMunicipio;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComNomeMunicipioEnderecoRemetente(string nomeMunicipioEnderecoRemetente)
        {
            xMun = HelperString.CopiarTexto(nomeMunicipioEnderecoRemetente, 60);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComCepEnderecoRemetente(string cep)
        {
            CEP = cep;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComFoneRemetente(string telefone)
        {
            fone = telefone;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComInscricaoEstadualRemetente(string inscricaoEstadual)
        {
            IE = HelperString.CopiarTexto(inscricaoEstadual, 15);

            return this;
        }

        /// <summary>
        /// Stored as an int, so its default of 0 still prints as "0". Because of that, Obter always
        /// emits a regimeTrib line.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComRegimeTributario(int regimeTributario)
        {
            regimeTrib = regimeTributario;

            return this;
        }

        /// <summary>
        /// The CNPJ and CPF of the taker are stored independently. Setting both emits both lines,
        /// and each one appears only if it is non-empty.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComCnpjTomador(string cnpjTomador)
        {
            CNPJTomador = cnpjTomador;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComCpfTomador(string cpfTomador)
        {
            CPFTomador = cpfTomador;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComNomeTomador(string nomeTomador)
        {
            xNomeTomador = HelperString.CopiarTexto(HelperString.RemoverCaracteresEspeciaisParaNFSe(nomeTomador), 100);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComLogradouroEnderecoTomador(string logradouroEnderecoTomador)
        {
            xLgrTomador = HelperString.CopiarTexto(logradouroEnderecoTomador, 100);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComNumeroEnderecoTomador(string numeroEnderecoTomador)
        {
            nroTomador = HelperString.CopiarTexto(numeroEnderecoTomador, 6);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComComplementoEnderecoTomador(string complementoEnderecoTomador)
        {
            xCplTomador = HelperString.CopiarTexto(complementoEnderecoTomador, 100);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComBairroEnderecoTomador(string bairroEnderecoTomador)
        {
            xBairroTomador = HelperString.CopiarTexto(bairroEnderecoTomador, 100);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComCodigoMunicipioEnderecoTomador(string codigoMunicipioEnderecoTomador)
        {
            cMunTomador = codigoMunicipioEnderecoTomador;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComNomeMunicipioEnderecoTomador(string nomeMunicipioEnderecoTomador)
        {
            xMunTomador = HelperString.CopiarTexto(nomeMunicipioEnderecoTomador, 60);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComUfEnderecoTomador(string ufEnderecoTomador)
        {
            UFTomador = ufEnderecoTomador;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComCepEnderecoTomador(string cepEnderecoTomador)
        {
            CEPTomador = cepEnderecoTomador;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComCodigoPaisEnderecoTomador(string codigoPaisEnderecoTomador)
        {
            cPaisTomador = codigoPaisEnderecoTomador;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComNomePaisEnderecoTomador(string nomePaisEnderecoTomador)
        {
            xPaisTomador = HelperString.CopiarTexto(nomePaisEnderecoTomador, 100);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComEmailTomador(string emailTomador)
        {
            xEmailTomador = HelperString.CopiarTexto(emailTomador, 120);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComInscricaoEstadualTomador(string inscricaoEstadualTomador)
        {
            IETomador = HelperString.CopiarTexto(inscricaoEstadualTomador, 15);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComInscricaoMunicipalTomador(string inscricaoMunicipalTomador)
        {
            IMTomador = HelperString.CopiarTexto(inscricaoMunicipalTomador, 15);

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComTelefoneTomador(string telefoneTomador)
        {
            foneTomador = telefoneTomador;

            return this;
        }

        /// <summary>
        /// The municipality of the service is stored in infAdicLT, and that property name is the
        /// key Obter writes for it.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComCodigoMunicipioPrestacao(string codigoMunicipioPrestacao)
        {
            infAdicLT = codigoMunicipioPrestacao;

            return this;
        }

        /// <summary>
        /// Amounts are stored as given, with no rounding or sign check. Rounding to two places
        /// happens only when the matching property formats the value.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComValorServicos(decimal valorservicos)
        {
            _valorServicos = valorservicos;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorDesconto(decimal valorDesconto)
        {
            _valorDesconto = valorDesconto;

            return this;
        }

        /// <summary>
        /// Nothing in this class derives the total from vServ and vDesc or the net value from the
        /// withholdings. Whatever the caller passes is emitted as given. For example, passing 100
        /// services, 10 discount and 95 total emits exactly those three figures.
        /// </summary>
        public ReciboProvisorioServicoInfIsc ComValorTotal(decimal valorTotal)
        {
            _valorTotal = valorTotal;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorLiquidoNfse(decimal valorLiquidoNfse)
        {
            _valorLiquidoNfse = valorLiquidoNfse;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorRetencaoIr(decimal valorRetencaoIr)
        {
            _valorRetencaoIr = valorRetencaoIr;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorPis(decimal valorPis)
        {
            _valorPis = valorPis;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorCofins(decimal valorcofins)
        {
            _valorCofins = valorcofins;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorCsll(decimal valorcsll)
        {
            _valorCsll = valorcsll;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorInss(decimal valorinss)
        {
            _valorInss = valorinss;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorBaseCalculoIss(decimal valorBaseCalculoIss)
        {
            _valorBaseCalculoIss = valorBaseCalculoIss;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorIss(decimal valoriss)
        {
            _valorIss = valoriss;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorBaseCalculoIssSt(decimal valorBaseCalculoIssSt)
        {
            _valorBaseCalculoIssSt = valorBaseCalculoIssSt;

            return this;
        }

        public ReciboProvisorioServicoInfIsc ComValorIssSt(decimal valorIssSt)
        {
            _valorIssSt = valorIssSt;

            return this;
        }

        /// <summary>
        /// Constant, so every call to Obter emits "versao=1.1".
        /// </summary>
        public string versao
        {
            get { return "1.1"; }
        }

        public string cNFS_e
        {
            get;
            protected set;
        }

        public string mod
        {
            get;
            protected set;
        }

        public string serie
        {
            get;
            protected set;
        }

        public string nNFS_e
        {
            get;
            protected set;
        }

        /// <summary>
        /// Emits the date as year-month-day with zero-padded fields, taken from _dataEmissao.
        /// </summary>
        public string dEmi
        {
            get { return _dataEmissao.ToString("yyyy-MM-dd"); }
        }

        /// <summary>
        /// Uses a 24-hour clock and drops seconds. For example, a time of 14:05:37 gives "14:05".
        /// </summary>
        public string hEmi
        {
            get { return _dataEmissao.ToString("HH:mm"); }
        }

        /// <summary>
        /// This value and the other fixed strings (tpImp, tpEmis, cancelada, canhoto, UF, cPais,
        /// xPais) have no setter and are never empty, so Obter always writes them.
        /// </summary>
        public string tpNF
        {
            get { return "1"; }
        }

        public string refNF
        {
            get;
            protected set;
        }

        public string ambienteEmi
        {
            get;
            protected set;
        }

        public string formaEmi
        {
            get;
            protected set;
        }

        public string empreitadaGlobal
        {
            get;
            protected set;
        }

        public string tpImp
        {
            get { return "1"; }
        }

        public string tpEmis
        {
            get { return "N"; }
        }

        public string cancelada
        {
            get { return "N"; }
        }

        public string canhoto
        {
            get { return "1"; }
        }

        /// <summary>
        /// Dados do Remetente
        /// </summary>
        public string CNPJ
        {
            // Read through the lot each time instead of being copied in ComLote. Obter reaches
            // this getter by reflection, so a missing lot surfaces as an exception from that
            // reflective read.
            get { return _lote.CNPJ; }
        }

        public string xNome
        {
            get;
            protected set;
        }

        public string xFant
        {
            get;
            protected set;
        }

        public string IM
        {
            get;
            protected set;
        }

        public string xEmail
        {
            get;
            protected set;
        }

        public string xSite
        {
            get;
            protected set;
        }

        public string xLgr
        {
            get;
            protected set;
        }

        public string nro
        {
            get;
            protected set;
        }

        public string xCpl
        {
            get;
            protected set;
        }

        public string xBairro
        {
            get;
            protected set;
        }

        public string cMun
        {
            get;
            protected set;
        }

        public string xMun
        {
            get;
            protected set;
        }

        /// <summary>
        /// Fixed value with no setter. The issuer's state in the output cannot be changed through
        /// this builder.
        /// </summary>
        public string UF
        {
            get { return "RS"; }
        }

        public string CEP
        {
            get;
            protected set;
        }

        public string cPais
        {
            get { return "01058"; }
        }

        public string xPais
        {
            get { return "Brasil"; }
        }

        public string fone
        {
            get;
            protected set;
        }

        public string IE
        {
            get;
            protected set;
        }

        public int regimeTrib
        {
            get;
            protected set;
        }

        public string CNPJTomador
        {
            get;
            protected set;
        }

        public string CPFTomador
        {
            get;
            protected set;
        }

        public string xNomeTomador
        {
            get;
            protected set;
        }

        public string xLgrTomador
        {
            get;
            protected set;
        }

        public string nroTomador
        {
            get;
            protected set;
        }

        public string xCplTomador
        {
            get;
            protected set;
        }

        public string xBairroTomador
        {
            get;
            protected set;
        }

        public string cMunTomador
        {
            get;
            protected set;
        }

        public string xMunTomador
        {
            get;
            protected set;
        }

        public string UFTomador
        {
            get;
            protected set;
        }

        public string CEPTomador
        {
            get;
            protected set;
        }

        public string cPaisTomador
        {
            get;
            protected set;
        }

        public string xPaisTomador
        {
            get;
            protected set;
        }

        public string xEmailTomador
        {
            get;
            protected set;
        }

        public string IETomador
        {
            get;
            protected set;
        }

        public string IMTomador
        {
            get;
            protected set;
        }

        public string foneTomador
        {
            get;
            protected set;
        }

        /// <summary>
        /// Valor dos serviços prestados sem descontos
        /// </summary>
        public string vServ
        {
            // The "0.00" format with the invariant culture always uses a dot as the decimal
            // separator, adds no thousands separator and rounds to two places. For example, 1234.5
            // becomes "1234.50" whatever the thread culture is.
            get { return _valorServicos.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Desconto de acordo com o valor repassado pelo cliente
        /// </summary>
        public string vDesc
        {
            get { return _valorDesconto.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor total dos serviços prestados ja retirando os descontos se existir
        /// </summary>
        public string vtNF
        {
            get { return _valorTotal.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor da NFSe alem de calcular todos os retidos
        /// </summary>
        public string vtLiq
        {
            get { return _valorLiquidoNfse.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor líquido das faturas
        /// </summary>
        public string vtLiqFaturas
        {
            // Reads the same field as vtLiq, because ComValorLiquidoNfse is the only setter that
            // feeds either property.
            get { return _valorLiquidoNfse.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor da retenção no caso de haver retenção de IR
        /// </summary>
        public string vRetIR
        {
            get { return _valorRetencaoIr.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor da retenção no caso de haver Pis
        /// </summary>
        public string vRetPISPASEP
        {
            // The PIS, COFINS, CSLL and INSS properties each format their own field. A withholding
            // that was never set still appears as "0.00" instead of being left out.
            get { return _valorPis.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor da retenção no caso de haver Cofins
        /// </summary>
        public string vRetCOFINS
        {
            get { return _valorCofins.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor da retenção no caso de haver Csll
        /// </summary>
        public string vRetCSLL
        {
            get { return _valorCsll.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor da retenção no caso de haver Inss
        /// </summary>
        public string vRetINSS
        {
            get { return _valorInss.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor Base de calculo do ISS
        /// </summary>
        public string vBCISS
        {
            get { return _valorBaseCalculoIss.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do ISS
        /// </summary>
        public string vISS
        {
            get { return _valorIss.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor Base de calculo do ISS ST
        /// </summary>
        public string vBCSTISS
        {
            // The ISS ST base and value come from separate setters. Neither is checked against
            // vBCISS or vISS.
            get { return _valorBaseCalculoIssSt.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do ISS ST
        /// </summary>
        public string vSTISS
        {
            get { return _valorIssSt.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Codigo do Municipio prestação dos serviços
        /// </summary>
        public string infAdicLT
        {
            // The getter is public, so Obter finds this property by reflection like the others.
            // The setter is protected, so only ComCodigoMunicipioPrestacao or a derived class can
            // change it.
            get;
            protected set;
        }

        /// <summary>
        /// The single entry point for building a receipt. Every chain starts here and ends with
        /// Obter.
        /// </summary>
        public static ReciboProvisorioServicoInfIsc Criar()
        {
            return new ReciboProvisorioServicoInfIsc();
        }

        /// <summary>
        /// Can be called more than once. It reads current state without changing it, so each call
        /// builds a new list.
        /// </summary>
        public IEnumerable<string> Obter()
        {
            // The list always starts with the opening marker and ends with the closing one. An
            // instance with no setters called still yields both markers plus the constant, numeric
            // and date lines.
            List<string> lista = new List<string> { "INCLUIRRPS" };
            // Reads every public property of the runtime type, including properties a derived
            // class adds. The line order follows what reflection returns rather than any order set
            // in this method.
            var properties = this.GetType().GetProperties().ToList();

            foreach (var propriedade in properties)
            {
                // A null value becomes an empty string. Int and decimal values go through their
                // own ToString, and the money properties are already strings.
                string valor = (propriedade.GetValue(this) ?? "").ToString();

                // Only empty strings are skipped here. That covers unset strings and setters given
                // an empty value, while zero amounts ("0.00") and regimeTrib "0" still pass.
                if (!string.IsNullOrEmpty(valor))
                {
                    // Writes the property name exactly as declared, followed by its value. For
                    // example, vServ holding 100 gives "vServ=100.00", so renaming a property
                    // changes the key the receiver sees.
                    lista.Add(string.Format("{0}={1}", propriedade.Name, valor));
                }
            }

            // Appended after the loop, so it is always the final line no matter how many
            // properties were emitted.
            lista.Add("SALVARRPS");
            return lista;
        }
    }
}
