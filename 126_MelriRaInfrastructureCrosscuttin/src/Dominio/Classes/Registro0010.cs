/*
 * Holds the fields of one 0010 record: identity, address, contact, tax and accounting data, plus a
 * sequence of 0011 records. It is built fluently: Criar gives an empty instance, and each Com
 * method writes one value and returns a fresh copy made by Build from all current values.
 * ObterLinha concatenates the formatted fields in a fixed order ending with Formatos.Delimitador.
 * ArquivoDominioSistemas stores these records, looks them up by Inscricao and, in Salvar, writes
 * this line followed by the lines of the Registro0011 items it reaches by reflection.
 */
#region

using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro0010 : IRegistro
    {
        #region Propriedades

        /// <summary>
        /// Constant type code, written first in the line.
        /// </summary>
        public string Tipo => "0010";

        /// <summary>
        /// Lookup key for ObterRegistro0010, compared with string Equals, so case and spacing must
        /// match exactly.
        /// </summary>
        public string Inscricao { get; protected set; }
        public string RazaoSocial { get; protected set; }
        public string Apelido { get; protected set; }
        public string Endereco { get; protected set; }
        public string Numero { get; protected set; }
        public string Complemento { get; protected set; }
        public string Bairro { get; protected set; }
        /// <summary>
        /// Kept as int and written through FormatarNumerico rather than the text formatter.
        /// </summary>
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
        /// Stays DateTime.MinValue when ComDataCadastro is never called.
        /// </summary>
        public DateTime DataCadastro { get; protected set; }
        public string ContaContabil { get; protected set; }
        public string ContaContabilFornecedor { get; protected set; }

        /// <summary>
        /// Stored as bool and exposed through Agropecuario as one letter: true gives S and false
        /// gives N, so the default writes N.
        /// </summary>
        private bool _agropecuario;
        public string Agropecuario => !_agropecuario ? "N" : "S";

        public string NaturezaJuridica { get; protected set; }
        public string RegimeApuracao { get; protected set; }

        /// <summary>
        /// Same bool-to-S/N scheme as _agropecuario, read through ContribuinteIcms.
        /// </summary>
        private bool _contribuinteIcms;
        public string ContribuinteIcms => !_contribuinteIcms ? "N" : "S";

        /// <summary>
        /// Decimal values like this one and PercentualCargaMedia go through FormatarNumerico with 2
        /// as the second argument.
        /// </summary>
        public decimal AliquotaIcms { get; protected set; }
        public string CategoriaEstabelecimento { get; protected set; }
        public string InterdependenciaComPessoa { get; protected set; }
        public decimal PercentualCargaMedia { get; protected set; }
        public string InscritoProgramaAquisicaoAlimentos { get; protected set; }
        /// <summary>
        /// Child 0011 records. ObterLinha does not write them; the reflection walk does, after this
        /// record's own line, and it skips a null value.
        /// </summary>
        public IEnumerable<Registro0011> Registro0011 { get; protected set; }

        #endregion

        #region Construtor

        /// <summary>
        /// The only constructor reachable from outside, through Criar; strings start null, numbers
        /// at zero and both flags false.
        /// </summary>
        private Registro0010()
        {
        }

        /// <summary>
        /// Used only by Build. The argument order must match the Build call exactly, since many
        /// neighbouring parameters share a type and a swap would still compile.
        /// </summary>
        private Registro0010(string inscricao, string razaosocial, string apelido, string endereco, string numero, string complemento, string bairro,
        int codigomunicipio, string uf, int codigopais, string cep, string inscricaoestadual, string inscricaomunicipal, string inscricaosuframa, 
        string ddd, string telefone, string fax, DateTime datacadastro, string contacontabil, string contacontabilfornecedor, bool agropecuario,
        string naturezajuridica, string regimeapuracao, bool contribuinteicms, decimal aliquotaicms, string categoriaestabelecimento, string interdependenciacompessoa,
        decimal percentualcargamedia, string inscritoprogramaaquisicaoalimentos, IEnumerable<Registro0011> registro0011)
        {
            Inscricao = inscricao;
            RazaoSocial = razaosocial;
            Apelido = apelido;
            Endereco = endereco;
            Numero = numero;
            Complemento = complemento;
            Bairro = bairro;
            CodigoMunicipio = codigomunicipio;
            UF = uf;
            CodigoPais = codigopais;
            CEP = cep;
            InscricaoEstadual = inscricaoestadual;
            InscricaoMunicipal = inscricaomunicipal;
            InscricaoSuframa = inscricaosuframa;
            DDD = ddd;
            Telefone = telefone;
            Fax = fax;
            DataCadastro = datacadastro;
            ContaContabil = contacontabil;
            ContaContabilFornecedor = contacontabilfornecedor;
            _agropecuario = agropecuario;
            NaturezaJuridica = naturezajuridica;
            RegimeApuracao = regimeapuracao;
            _contribuinteIcms = contribuinteicms;
            AliquotaIcms = aliquotaicms;
            CategoriaEstabelecimento = categoriaestabelecimento;
            InterdependenciaComPessoa = interdependenciacompessoa;
            PercentualCargaMedia = percentualcargamedia;
            InscritoProgramaAquisicaoAlimentos = inscritoprogramaaquisicaoalimentos;
            Registro0011 = registro0011;
        }

        /// <summary>
        /// Passes every current value into a new instance, including both private flags and the
        /// same Registro0011 sequence reference.
        /// </summary>
        protected Registro0010 Build() => new(Inscricao, RazaoSocial, Apelido, Endereco, Numero, Complemento, Bairro, CodigoMunicipio, UF, CodigoPais, CEP, InscricaoEstadual,
        InscricaoMunicipal, InscricaoSuframa, DDD, Telefone, Fax, DataCadastro, ContaContabil, ContaContabilFornecedor, _agropecuario, NaturezaJuridica, RegimeApuracao,
        _contribuinteIcms, AliquotaIcms, CategoriaEstabelecimento, InterdependenciaComPessoa, PercentualCargaMedia, InscritoProgramaAquisicaoAlimentos, Registro0011);

        #endregion

        #region Metodos Estaticos

        public static Registro0010 Criar() => new();

        #endregion

        #region Metodos

        /// <summary>
        /// Each Com method has this shape: assign on the current instance, then return Build's
        /// copy. Both the receiver and the returned object hold the new value, and the last object
        /// of a chain holds all of them.
        /// </summary>
        public Registro0010 ComInscricao(string inscricao)
        {
            Inscricao = inscricao;
            return Build();
        }

        public Registro0010 ComRazaoSocial(string razaosocial)
        {
            RazaoSocial = razaosocial;
            return Build();
        }

        public Registro0010 ComApelido(string apelido)
        {
            Apelido = apelido;
            return Build();
        }

        public Registro0010 ComEndereco(string endereco)
        {
            Endereco = endereco;
            return Build();
        }

        public Registro0010 ComNumero(string numero)
        {
            Numero = numero;
            return Build();
        }

        public Registro0010 ComComplemento(string complemento)
        {
            Complemento = complemento;
            return Build();
        }
        
        public Registro0010 ComBairro(string bairro)
        {
            Bairro = bairro;
            return Build();
        }

        /// <summary>
        /// Kept as an int, so leading zeros in a code are not kept; any padding is left to
        /// FormatarNumerico.
        /// </summary>
        public Registro0010 ComCodigoMunicipio(int codigomunicipio)
        {
            CodigoMunicipio = codigomunicipio;
            return Build();
        }

        public Registro0010 ComUF(string uf)
        {
            UF = uf;
            return Build();
        }

        public Registro0010 ComCodigoPais(int codigopais)
        {
            CodigoPais = codigopais;
            return Build();
        }

        public Registro0010 ComCEP(string cep)
        {
            CEP = cep;
            return Build();
        }

        public Registro0010 ComInscricaoEstadual(string inscricaoestadual)
        {
            InscricaoEstadual = inscricaoestadual;
            return Build();
        }

        public Registro0010 ComInscricaoMunicipal(string inscricaomunicipal)
        {
            InscricaoMunicipal = inscricaomunicipal;
            return Build();
        }

        public Registro0010 ComInscricaoSuframa(string inscricaosuframa)
        {
            InscricaoSuframa = inscricaosuframa;
            return Build();
        }

        public Registro0010 ComDDD(string ddd)
        {
            DDD = ddd;
            return Build();
        }

        public Registro0010 ComTelefone(string telefone)
        {
            Telefone = telefone;
            return Build();
        }

        public Registro0010 ComFax(string fax)
        {
            Fax = fax;
            return Build();
        }

        /// <summary>
        /// ObterLinha passes only a day/month/year pattern for this value.
        /// </summary>
        public Registro0010 ComDataCadastro(DateTime datacadastro)
        {
            DataCadastro = datacadastro;
            return Build();
        }

        public Registro0010 ComContaContabil(string contacontabil)
        {
            ContaContabil = contacontabil;
            return Build();
        }

        public Registro0010 ComContaContabilFornecedor(string contacontabilfornecedor)
        {
            ContaContabilFornecedor = contacontabilfornecedor;
            return Build();
        }

        /// <summary>
        /// Takes a bool; true puts S in the Agropecuario position of the line.
        /// </summary>
        public Registro0010 ComAgropecuario(bool agropecuario)
        {
            _agropecuario = agropecuario;
            return Build();
        }

        public Registro0010 ComNaturezaJuridica(string naturezajuridica)
        {
            NaturezaJuridica = naturezajuridica;
            return Build();
        }

        public Registro0010 ComRegimeApuracao(string regimeapuracao)
        {
            RegimeApuracao = regimeapuracao;
            return Build();
        }

        public Registro0010 ComContribuinteIcms(bool contribuinteicms)
        {
            _contribuinteIcms = contribuinteicms;
            return Build();
        }

        public Registro0010 ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }

        public Registro0010 ComCategoriaEstabelecimento(string categoriaestabelecimento)
        {
            CategoriaEstabelecimento = categoriaestabelecimento;
            return Build();
        }
        
        public Registro0010 ComInterdependenciaComPessoa(string interdependenciacompessoa)
        {
            InterdependenciaComPessoa = interdependenciacompessoa;
            return Build();
        }

        public Registro0010 ComPercentualCargaMedia(decimal percentualcargamedia)
        {
            PercentualCargaMedia = percentualcargamedia;
            return Build();
        }

        /// <summary>
        /// Stored as given text. Unlike the two flags, it is not turned into S/N, so the caller
        /// supplies the exact letter.
        /// </summary>
        public Registro0010 ComInscritoProgramaAquisicaoAlimentos(string inscritoprogramaaquisicaoalimentos)
        {
            InscritoProgramaAquisicaoAlimentos = inscritoprogramaaquisicaoalimentos;
            return Build();
        }

        /// <summary>
        /// Stores the passed sequence itself; its items reach the file only through
        /// ArquivoDominioSistemas.VarrerObjeto, which finds this property by reflection.
        /// </summary>
        public Registro0010 ComRegistro0011(IEnumerable<Registro0011> registro0011)
        {
            Registro0011 = registro0011;
            return Build();
        }

        /// <summary>
        /// Concatenates the fields in field order, so moving a term moves that field in the output.
        /// Strings go through FormatarAlfanumerico, numbers through FormatarNumerico and
        /// DataCadastro through FormatarData, each with the second argument shown; the two flags
        /// add their S/N text.
        /// </summary>
        public string ObterLinha()
            => Formatos.FormatarAlfanumerico(Tipo, 0) +
                Formatos.FormatarAlfanumerico(Inscricao, 0) +
                Formatos.FormatarAlfanumerico(RazaoSocial, 150) +
                Formatos.FormatarAlfanumerico(Apelido, 40) +
                Formatos.FormatarAlfanumerico(Endereco, 0) +
                Formatos.FormatarAlfanumerico(Numero, 0) +
                Formatos.FormatarAlfanumerico(Complemento, 0) +
                Formatos.FormatarAlfanumerico(Bairro, 0) +
                Formatos.FormatarNumerico(CodigoMunicipio, 0) +
                Formatos.FormatarAlfanumerico(UF, 2) +
                Formatos.FormatarNumerico(CodigoPais, 0) +
                Formatos.FormatarAlfanumerico(CEP, 0) +
                Formatos.FormatarAlfanumerico(InscricaoEstadual, 0) +
                Formatos.FormatarAlfanumerico(InscricaoMunicipal, 0) +
                Formatos.FormatarAlfanumerico(InscricaoSuframa, 0) +
                Formatos.FormatarAlfanumerico(DDD, 0) +
                Formatos.FormatarAlfanumerico(Telefone, 0) +
                Formatos.FormatarAlfanumerico(Fax, 0) +
                Formatos.FormatarData(DataCadastro, "dd/MM/yyyy") +
                Formatos.FormatarAlfanumerico(ContaContabil, 0) +
                Formatos.FormatarAlfanumerico(ContaContabilFornecedor, 0) +
                Formatos.FormatarAlfanumerico(Agropecuario, 0) +
                Formatos.FormatarAlfanumerico(NaturezaJuridica, 1) +
                Formatos.FormatarAlfanumerico(RegimeApuracao, 1) +
                Formatos.FormatarAlfanumerico(ContribuinteIcms, 0) +
                Formatos.FormatarNumerico(AliquotaIcms, 2) +
                Formatos.FormatarAlfanumerico(CategoriaEstabelecimento, 3) +
                Formatos.FormatarAlfanumerico(InterdependenciaComPessoa, 1) +
                Formatos.FormatarNumerico(PercentualCargaMedia, 2) +
                Formatos.FormatarNumerico(PercentualCargaMedia, 2) +
                Formatos.FormatarAlfanumerico(InscritoProgramaAquisicaoAlimentos, 1) +
                Formatos.Delimitador;

        #endregion
    }
}
