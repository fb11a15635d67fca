/*
 * Models a 0020 record of the accounting file and renders it as one text line: a party's
 * registration, address, contact, account and tax data, plus a list of 0021 change records. An
 * instance starts empty from Criar. Each Com method writes its value into the object it is called
 * on and returns a fresh copy built from all current values, so Criar().ComInscricao(x).ComUF(y)
 * ends with an object holding both values. ObterLinha reads the properties in a fixed order
 * through the Formatos helpers and ends with the delimiter. The 0021 children are not part of that
 * line.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Types;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0020 : IRegistro
    {
        #region Fields
        /// <summary>
        /// Backing flag for Agropecuario. It is stored as a bool and exposed only as the text S or
        /// N, so it starts false and renders N when ComAgropecuario is never called.
        /// </summary>
        private bool _agropecuario;
        /// <summary>
        /// Backing flag for ContribuinteIcms, with the same S/N rule and false default as the flag
        /// above.
        /// </summary>
        private bool _contribuinteIcms;
        #endregion

        #region Properties
        /// <summary>
        /// Fixed record code written as the first field by ObterLinha. It has no setter, so Build
        /// has nothing to copy for it.
        /// </summary>
        public string Tipo
        {
            get { return "0020"; }
        }
        public string Inscricao { get; protected set; }
        public string RazaoSocial { get; protected set; }
        public string Apelido { get; protected set; }
        public string Endereco { get; protected set; }
        public string Numero { get; protected set; }
        public string Complemento { get; protected set; }
        public string Bairro { get; protected set; }
        public int CodigoMunicipio { get; protected set; }
        public string UF { get; protected set; }
        public int CodigoPais { get; protected set; }
        public string CEP { get; protected set; }
        public string InscricaoEstadual { get; protected set; }
        public string InscricaoMunicipal { get; protected set; }
        public string InscricaoSuframa { get; protected set; }
        public string DDD { get; protected set; }
        public string Telefone { get; protected set; }
        public string Fax { get; protected set; }
        /// <summary>
        /// Never null. If ComDataCadastro is not called it stays at default(DateTime), and that
        /// value is what ObterLinha formats.
        /// </summary>
        public System.DateTime DataCadastro { get; protected set; }
        public string ContaContabil { get; protected set; }
        public string ContaContabilFornecedor { get; protected set; }
        public string Agropecuario
        {
            get { return _agropecuario ? "S" : "N"; }
        }
        public string NaturezaJuridica { get; protected set; }
        public string RegimeApuracao { get; protected set; }
        public string ContribuinteIcms
        {
            get { return _contribuinteIcms ? "S" : "N"; }
        }
        /// <summary>
        /// Defaults to 0 when ComAliquotaIcms is never called. It is the only decimal field and
        /// goes to FormatarNumerico with 2 as its second argument.
        /// </summary>
        public decimal AliquotaIcms { get; protected set; }
        public string CategoriaEstabelecimento { get; protected set; }
        public string InscricaoEstadualST { get; protected set; }
        public string Email { get; protected set; }
        public string InterdependenciaComPessoa { get; protected set; }
        public string ContribuinteCPRB { get; protected set; }
        public string ProcessoAdministrativoJudicial { get; protected set; }
        /// <summary>
        /// Holds whatever sequence was given to ComRegistro0021, or null if none was. Build passes
        /// this same reference to each copy, so all copies share one sequence. ObterLinha does not
        /// output these child records.
        /// </summary>
        public IEnumerable<Registro0021> Registro0021 { get; protected set; }
        #endregion

        #region .ctors
        /// <summary>
        /// Used only by Criar. It leaves every string and the child sequence null, the numbers at
        /// zero and both flags false.
        /// </summary>
        private Registro0020() { }
        /// <summary>
        /// Takes every value by position, in the same order Build passes them. Many adjacent
        /// parameters are strings, so swapping two arguments still compiles. A new property must be
        /// added here and in Build at the same position.
        /// </summary>
        private Registro0020(string inscricao, string razaosocial, string apelido, string endereco, string numero, string complemento, string bairro, int codigomunicipio, string uf, int codigopais, string cep, string inscricaoestadual, string inscricaomunicipal, string inscricaosuframa, string ddd, string telefone, string fax, System.DateTime datacadastro, string contacontabil, string contacontabilfornecedor, bool agropecuario, string naturezajuridica, string regimeapuracao, bool contribuinteicms, decimal aliquotaicms, string categoriaestabelecimento, string inscricaoestadualst, string email, string interdependenciacompessoa, string contribuintecprb, string processoadministrativojudicial, IEnumerable<Registro0021> registro0021)
        {
            this.Inscricao = inscricao;
            this.RazaoSocial = razaosocial;
            this.Apelido = apelido;
            this.Endereco = endereco;
            this.Numero = numero;
            this.Complemento = complemento;
            this.Bairro = bairro;
            this.CodigoMunicipio = codigomunicipio;
            this.UF = uf;
            this.CodigoPais = codigopais;
            this.CEP = cep;
            this.InscricaoEstadual = inscricaoestadual;
            this.InscricaoMunicipal = inscricaomunicipal;
            this.InscricaoSuframa = inscricaosuframa;
            this.DDD = ddd;
            this.Telefone = telefone;
            this.Fax = fax;
            this.DataCadastro = datacadastro;
            this.ContaContabil = contacontabil;
            this.ContaContabilFornecedor = contacontabilfornecedor;
            // The flags are assigned to the private fields because the public Agropecuario and
            // ContribuinteIcms properties are read-only text views.
            this._agropecuario = agropecuario;
            this.NaturezaJuridica = naturezajuridica;
            this.RegimeApuracao = regimeapuracao;
            this._contribuinteIcms = contribuinteicms;
            this.AliquotaIcms = aliquotaicms;
            this.CategoriaEstabelecimento = categoriaestabelecimento;
            this.InscricaoEstadualST = inscricaoestadualst;
            this.Email = email;
            this.InterdependenciaComPessoa = interdependenciacompessoa;
            this.ContribuinteCPRB = contribuintecprb;
            this.ProcessoAdministrativoJudicial = processoadministrativojudicial;
            this.Registro0021 = registro0021;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The only way to get an instance from outside the class, because both constructors are
        /// private. The result has no values set.
        /// </summary>
        public static Registro0020 Criar()
        {
            return new Registro0020();
        }
        /// <summary>
        /// Returns a new object carrying all current values, including the two private flags. The
        /// object it was called on keeps those values as well.
        /// </summary>
        protected Registro0020 Build()
        {
            return new Registro0020(this.Inscricao, this.RazaoSocial, this.Apelido, this.Endereco, this.Numero, this.Complemento, this.Bairro, this.CodigoMunicipio, this.UF, this.CodigoPais, this.CEP, this.InscricaoEstadual, this.InscricaoMunicipal, this.InscricaoSuframa, this.DDD, this.Telefone, this.Fax, this.DataCadastro, this.ContaContabil, this.ContaContabilFornecedor, this._agropecuario, this.NaturezaJuridica, this.RegimeApuracao, this._contribuinteIcms, this.AliquotaIcms, this.CategoriaEstabelecimento, this.InscricaoEstadualST, this.Email, this.InterdependenciaComPessoa, this.ContribuinteCPRB, this.ProcessoAdministrativoJudicial, this.Registro0021);
        }
        /// <summary>
        /// Every Com method below follows this pattern: assign to this instance, then return
        /// Build(). No input is checked, so null, empty or out-of-range values are stored as given
        /// and reach ObterLinha unchanged. Example: after var a = Criar(); var b =
        /// a.ComInscricao("1"); both a.Inscricao and b.Inscricao are "1", but a later b.ComUF("SP")
        /// changes only b and the new copy it returns.
        /// </summary>
        public Registro0020 ComInscricao(string inscricao)
        {
            this.Inscricao = inscricao;
            return Build();
        }
        public Registro0020 ComRazaoSocial(string razaosocial)
        {
            this.RazaoSocial = razaosocial;
            return Build();
        }
        public Registro0020 ComApelido(string apelido)
        {
            this.Apelido = apelido;
            return Build();
        }
        public Registro0020 ComEndereco(string endereco)
        {
            this.Endereco = endereco;
            return Build();
        }
        public Registro0020 ComNumero(string numero)
        {
            this.Numero = numero;
            return Build();
        }
        public Registro0020 ComComplemento(string complemento)
        {
            this.Complemento = complemento;
            return Build();
        }
        public Registro0020 ComBairro(string bairro)
        {
            this.Bairro = bairro;
            return Build();
        }
        public Registro0020 ComCodigoMunicipio(int codigomunicipio)
        {
            this.CodigoMunicipio = codigomunicipio;
            return Build();
        }
        public Registro0020 ComUF(string uf)
        {
            this.UF = uf;
            return Build();
        }
        public Registro0020 ComCodigoPais(int codigopais)
        {
            this.CodigoPais = codigopais;
            return Build();
        }
        public Registro0020 ComCEP(string cep)
        {
            this.CEP = cep;
            return Build();
        }
        public Registro0020 ComInscricaoEstadual(string inscricaoestadual)
        {
            this.InscricaoEstadual = inscricaoestadual;
            return Build();
        }
        public Registro0020 ComInscricaoMunicipal(string inscricaomunicipal)
        {
            this.InscricaoMunicipal = inscricaomunicipal;
            return Build();
        }
        public Registro0020 ComInscricaoSuframa(string inscricaosuframa)
        {
            this.InscricaoSuframa = inscricaosuframa;
            return Build();
        }
        public Registro0020 ComDDD(string ddd)
        {
            this.DDD = ddd;
            return Build();
        }
        public Registro0020 ComTelefone(string telefone)
        {
            this.Telefone = telefone;
            return Build();
        }
        public Registro0020 ComFax(string fax)
        {
            this.Fax = fax;
            return Build();
        }
        public Registro0020 ComDataCadastro(System.DateTime datacadastro)
        {
            this.DataCadastro = datacadastro;
            return Build();
        }
        public Registro0020 ComContaContabil(string contacontabil)
        {
            this.ContaContabil = contacontabil;
            return Build();
        }
        public Registro0020 ComContaContabilFornecedor(string contacontabilfornecedor)
        {
            this.ContaContabilFornecedor = contacontabilfornecedor;
            return Build();
        }
        /// <summary>
        /// Takes a bool. ObterLinha writes it through Agropecuario as S for true and N for false.
        /// </summary>
        public Registro0020 ComAgropecuario(bool agropecuario)
        {
            this._agropecuario = agropecuario;
            return Build();
        }
        public Registro0020 ComNaturezaJuridica(string naturezajuridica)
        {
            this.NaturezaJuridica = naturezajuridica;
            return Build();
        }
        public Registro0020 ComRegimeApuracao(string regimeapuracao)
        {
            this.RegimeApuracao = regimeapuracao;
            return Build();
        }
        /// <summary>
        /// Same bool-to-S/N rule as ComAgropecuario, exposed through ContribuinteIcms.
        /// </summary>
        public Registro0020 ComContribuinteIcms(bool contribuinteicms)
        {
            this._contribuinteIcms = contribuinteicms;
            return Build();
        }
        public Registro0020 ComAliquotaIcms(decimal aliquotaicms)
        {
            this.AliquotaIcms = aliquotaicms;
            return Build();
        }
        public Registro0020 ComCategoriaEstabelecimento(string categoriaestabelecimento)
        {
            this.CategoriaEstabelecimento = categoriaestabelecimento;
            return Build();
        }
        public Registro0020 ComInscricaoEstadualST(string inscricaoestadualst)
        {
            this.InscricaoEstadualST = inscricaoestadualst;
            return Build();
        }
        public Registro0020 ComEmail(string email)
        {
            this.Email = email;
            return Build();
        }
        public Registro0020 ComInterdependenciaComPessoa(string interdependenciacompessoa)
        {
            this.InterdependenciaComPessoa = interdependenciacompessoa;
            return Build();
        }
        public Registro0020 ComContribuinteCPRB(string contribuintecprb)
        {
            this.ContribuinteCPRB = contribuintecprb;
            return Build();
        }
        public Registro0020 ComProcessoAdministrativoJudicial(string processoadministrativojudicial)
        {
            this.ProcessoAdministrativoJudicial = processoadministrativojudicial;
            return Build();
        }
        /// <summary>
        /// Stores the sequence reference without enumerating it. A lazy sequence passed here runs
        /// only when something iterates Registro0021.
        /// </summary>
        public Registro0020 ComRegistro0021(IEnumerable<Registro0021> registro0021)
        {
            this.Registro0021 = registro0021;
            return Build();
        }
        /// <summary>
        /// Produces the record as a single string. Callers that also need the 0021 children must
        /// call ObterLinha on each element of Registro0021 themselves.
        /// </summary>
        public string ObterLinha()
        {
            // The argument order fixes the field layout: Tipo first, then identification, address,
            // contact, registration date, accounts, the S/N and tax fields, and
            // Formatos.Delimitador last. Text goes through FormatarAlfanumerico, the two ints and
            // AliquotaIcms through FormatarNumerico, and DataCadastro through FormatarData with
            // the dd/MM/yyyy pattern. The second argument varies per field: 150 for RazaoSocial,
            // 40 for Apelido, 2 for UF and AliquotaIcms, 3 for CategoriaEstabelecimento, 21 for
            // ProcessoAdministrativoJudicial, 1 for several one-letter codes, and 0 for the rest.
            return string.Concat(
                Formatos.FormatarAlfanumerico(Tipo, 0),
                Formatos.FormatarAlfanumerico(Inscricao, 0),
                Formatos.FormatarAlfanumerico(RazaoSocial, 150),
                Formatos.FormatarAlfanumerico(Apelido, 40),
                Formatos.FormatarAlfanumerico(Endereco, 0),
                Formatos.FormatarAlfanumerico(Numero, 0),
                Formatos.FormatarAlfanumerico(Complemento, 0),
                Formatos.FormatarAlfanumerico(Bairro, 0),
                Formatos.FormatarNumerico(CodigoMunicipio, 0),
                Formatos.FormatarAlfanumerico(UF, 2),
                Formatos.FormatarNumerico(CodigoPais, 0),
                Formatos.FormatarAlfanumerico(CEP, 0),
                Formatos.FormatarAlfanumerico(InscricaoEstadual, 0),
                Formatos.FormatarAlfanumerico(InscricaoMunicipal, 0),
                Formatos.FormatarAlfanumerico(InscricaoSuframa, 0),
                Formatos.FormatarAlfanumerico(DDD, 0),
                Formatos.FormatarAlfanumerico(Telefone, 0),
                Formatos.FormatarAlfanumerico(Fax, 0),
                Formatos.FormatarData(DataCadastro, "dd/MM/yyyy"),
                Formatos.FormatarAlfanumerico(ContaContabil, 0),
                Formatos.FormatarAlfanumerico(ContaContabilFornecedor, 0),
                Formatos.FormatarAlfanumerico(Agropecuario, 0),
                Formatos.FormatarAlfanumerico(NaturezaJuridica, 1),
                Formatos.FormatarAlfanumerico(RegimeApuracao, 1),
                Formatos.FormatarAlfanumerico(ContribuinteIcms, 0),
                Formatos.FormatarNumerico(AliquotaIcms, 2),
                Formatos.FormatarAlfanumerico(CategoriaEstabelecimento, 3),
                Formatos.FormatarAlfanumerico(InscricaoEstadualST, 0),
                Formatos.FormatarAlfanumerico(Email, 0),
                Formatos.FormatarAlfanumerico(InterdependenciaComPessoa, 1),
                Formatos.FormatarAlfanumerico(ContribuinteCPRB, 1),
                Formatos.FormatarAlfanumerico(ProcessoAdministrativoJudicial, 21),
                Formatos.Delimitador
            );
        }
        #endregion
    }
}
