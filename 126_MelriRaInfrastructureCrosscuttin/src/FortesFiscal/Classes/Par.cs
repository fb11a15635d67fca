/*
 * Builds the PAR line: after the type code come an integer code, a name, the state, identification
 * numbers, a run of yes/no flags, an address, contact data, two account codes, the country, an
 * ICMS indicator, an e-mail and more flags. An object comes from Criar with every value at its
 * default. Each Com method writes one property on the current object and returns a fresh copy made
 * by Build. Some values are worked out on every read rather than stored: Uf is hidden unless Pais
 * is 1058, Exterior comes from Pais, and the two address type codes come from Logradouro and
 * Bairro through helper classes. ObterLinha reads all of them into one string.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes
{
    public class Par : IRegistro
    {
        private Par()
        {

        }

        /// <summary>
        /// Only Build calls this. Parameters are matched by position, and many neighbours share a
        /// type (runs of bools and strings), so a reordering here or in Build would compile and
        /// silently move values between fields. The state goes straight into _uf, bypassing the
        /// Pais check in the Uf getter.
        /// </summary>
        private Par(
            int codigo,
            string nome,
            string uf,
            string cnpjcpf,
            string inscricaoestadual,
            string inscricaomunicipal,
            bool informaissdigital,
            bool informadief,
            bool informadic,
            bool informademms,
            bool orgaopublico,
            bool informalivroeletronico,
            bool fornecedorprodutoprimario,
            bool sociedadesimples,
            string logradouro,
            int numero,
            string complemento,
            string bairro,
            int cep,
            string municipio,
            string ddd,
            string telefone,
            string suframa,
            bool substitutoiss,
            string contaremetenteprestador,
            string contadestinatariotomador,
            int pais,
            int indicadoricms,
            string email,
            bool hospitais,
            bool administradora,
            string cnae21,
            bool cprb)
        {
            Codigo = codigo;
            Nome = nome;
            _uf = uf;
            CnpjCpf = cnpjcpf;
            InscricaoEstadual = inscricaoestadual;
            InscricaoMunicipal = inscricaomunicipal;
            InformaIssDigital = informaissdigital;
            InformaDief = informadief;
            InformaDic = informadic;
            InformaDemms = informademms;
            OrgaoPublico = orgaopublico;
            InformaLivroEletronico = informalivroeletronico;
            FornecedorProdutoPrimario = fornecedorprodutoprimario;
            SociedadeSimples = sociedadesimples;
            Logradouro = logradouro;
            Numero = numero;
            Complemento = complemento;
            Bairro = bairro;
            Cep = cep;
            Municipio = municipio;
            DDD = ddd;
            Telefone = telefone;
            Suframa = suframa;
            SubstitutoIss = substitutoiss;
            ContaRemetentePrestador = contaremetenteprestador;
            ContaDestinatarioTomador = contadestinatariotomador;
            Pais = pais;
            IndicadorIcms = indicadoricms;
            Email = email;
            Hospitais = hospitais;
            Administradora = administradora;
            Cnae21 = cnae21;
            Cprb = cprb;
        }

        public string Tipo
        {
            get { return "PAR"; }
        }

        public int Codigo { get; protected set; }

        public string Nome { get; protected set; }

        /// <summary>
        /// Holds the state exactly as given to ComUf, whatever Pais is. Only the Uf getter hides
        /// it.
        /// </summary>
        string _uf;

        /// <summary>
        /// Returns an empty string unless Pais is 1058; otherwise it returns the stored _uf.
        /// Because this is worked out on each read, the order of ComUf and ComPais in a chain does
        /// not matter: ComUf("CE") then ComPais(1058), or the reverse, both read "CE". After Criar,
        /// Pais is 0, so Uf reads empty until ComPais(1058) is called.
        /// </summary>
        public string Uf
        {
            get
            {
                if (Pais != 1058)
                {
                    return "";
                }

                return _uf;
            }
            protected set
            {
                _uf = value;
            }
        }

        public string CnpjCpf { get; protected set; }

        public string InscricaoEstadual { get; protected set; }

        public string InscricaoMunicipal { get; protected set; }

        public bool InformaIssDigital { get; protected set; }

        public bool InformaDief { get; protected set; }

        public bool InformaDic { get; protected set; }

        public bool InformaDemms { get; protected set; }

        public bool OrgaoPublico { get; protected set; }

        public bool InformaLivroEletronico { get; protected set; }

        public bool FornecedorProdutoPrimario { get; protected set; }

        public bool SociedadeSimples { get; protected set; }

        /// <summary>
        /// Worked out on each read by passing Logradouro to
        /// HelperTiposLogradouro.ObterTipoLogradouro. There is no Com method for it, so it changes
        /// only through ComLogradouro.
        /// </summary>
        public int TipoLogradouro
        {
            get
            {
                return HelperTiposLogradouro.ObterTipoLogradouro(Logradouro);
            }
        }

        public string Logradouro { get; protected set; }

        public int Numero { get; protected set; }

        public string Complemento { get; protected set; }

        /// <summary>
        /// Worked out on each read from Bairro through HelperTiposBairro.ObterTipoBairro. It
        /// changes only through ComBairro.
        /// </summary>
        public int TipoBairro
        {
            get
            {
                return HelperTiposBairro.ObterTipoBairro(Bairro);
            }
        }

        public string Bairro { get; protected set; }

        /// <summary>
        /// Kept as an int, so any leading zero in the value given to ComCep is not kept.
        /// </summary>
        public int Cep { get; protected set; }

        public string Municipio { get; protected set; }

        public string DDD { get; protected set; }

        public string Telefone { get; protected set; }

        public string Suframa { get; protected set; }

        public bool SubstitutoIss { get; protected set; }

        public string ContaRemetentePrestador { get; protected set; }

        public string ContaDestinatarioTomador { get; protected set; }

        /// <summary>
        /// 0 after Criar. Its value drives both Uf and Exterior, so it must be set for any line
        /// where the state should appear.
        /// </summary>
        public int Pais { get; protected set; }

        /// <summary>
        /// True for any Pais other than 1058, including the default 0. An object never given
        /// ComPais therefore reports Exterior as true and Uf as empty.
        /// </summary>
        public bool Exterior
        {
            get
            {
                return Pais != 1058;
            }
        }

        /// <summary>
        /// Holds the int value of the IndicadorIcms enum passed to ComIndicadorIcms, so ObterLinha
        /// writes it with FormatarInteiro like the other codes.
        /// </summary>
        public int IndicadorIcms { get; protected set; }

        public string Email { get; protected set; }

        public bool Hospitais { get; protected set; }

        public bool Administradora { get; protected set; }

        public string Cnae21 { get; protected set; }

        public bool Cprb { get; protected set; }

       

        /// <summary>
        /// The concatenation order is the line layout: moving or removing a term shifts every later
        /// field. Uf, TipoLogradouro, TipoBairro and Exterior are read through their getters here,
        /// so they reflect Pais, Logradouro and Bairro at the moment of the call. Each
        /// FormatarAlfanumerico call carries its own number (100, 2, 14, 60 and so on).
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                +Formatos.FormatarInteiro(Codigo)
                +Formatos.FormatarAlfanumerico(Nome, 100)
                +Formatos.FormatarAlfanumerico(Uf, 2)
                +Formatos.FormatarAlfanumerico(CnpjCpf, 14)
                +Formatos.FormatarAlfanumerico(InscricaoEstadual, 14)
                +Formatos.FormatarAlfanumerico(InscricaoMunicipal,14)
                +Formatos.FormatarBoleano(InformaIssDigital)
                +Formatos.FormatarBoleano(InformaDief)
                +Formatos.FormatarBoleano(InformaDic)
                +Formatos.FormatarBoleano(InformaDemms)
                +Formatos.FormatarBoleano(OrgaoPublico)
                +Formatos.FormatarBoleano(InformaLivroEletronico)
                +Formatos.FormatarBoleano(FornecedorProdutoPrimario)
                +Formatos.FormatarBoleano(SociedadeSimples)
                +Formatos.FormatarInteiro(TipoLogradouro)
                +Formatos.FormatarAlfanumerico(Logradouro, 60)
                +Formatos.FormatarInteiro(Numero)
                +Formatos.FormatarAlfanumerico(Complemento,20)
                +Formatos.FormatarInteiro(TipoBairro)
                +Formatos.FormatarAlfanumerico(Bairro,50)
                +Formatos.FormatarInteiro(Cep)
                +Formatos.FormatarAlfanumerico(Municipio,5)
                +Formatos.FormatarAlfanumerico(DDD,3)
                +Formatos.FormatarAlfanumerico(Telefone,9)
                +Formatos.FormatarAlfanumerico(Suframa,14)
                +Formatos.FormatarBoleano(SubstitutoIss)
                +Formatos.FormatarAlfanumerico(ContaRemetentePrestador,15)
                +Formatos.FormatarAlfanumerico(ContaDestinatarioTomador,15)
                +Formatos.FormatarInteiro(Pais)
                +Formatos.FormatarBoleano(Exterior)
                +Formatos.FormatarInteiro(IndicadorIcms)
                +Formatos.FormatarAlfanumerico(Email,60)
                +Formatos.FormatarBoleano(Hospitais)
                +Formatos.FormatarBoleano(Administradora)
                +Formatos.FormatarAlfanumerico(Cnae21, 7)
                +Formatos.FormatarBoleano(Cprb);
        }

        /// <summary>
        /// Passes _uf rather than Uf, so the stored state survives the copy while Pais hides it.
        /// Passing Uf would turn a hidden state into an empty string in the copy, and a later
        /// ComPais(1058) would then show nothing. Derived values are not passed because the copy
        /// works them out again.
        /// </summary>
        protected Par Build()
        {
            return new Par(
                Codigo,
                Nome,
                _uf,
                CnpjCpf,
                InscricaoEstadual,
                InscricaoMunicipal,
                InformaIssDigital,
                InformaDief,
                InformaDic,
                InformaDemms,
                OrgaoPublico,
                InformaLivroEletronico,
                FornecedorProdutoPrimario,
                SociedadeSimples,
                Logradouro,
                Numero,
                Complemento,
                Bairro,
                Cep,
                Municipio,
                DDD,
                Telefone,
                Suframa,
                SubstitutoIss,
               ContaRemetentePrestador,
                ContaDestinatarioTomador,
                Pais,
                IndicadorIcms,
                Email,
                Hospitais,
                Administradora,
                Cnae21,
                Cprb);
        }

        /// <summary>
        /// Returns an object with every value at its default: null strings, zero numbers and false
        /// flags.
        /// </summary>
        public static Par Criar()
        {
            return new Par();
        }

        /// <summary>
        /// Like every Com method here, this writes the value onto this object before copying, so
        /// both the object called on and the one returned are changed.
        /// </summary>
        public Par ComCodigo(int codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Par ComNome(string nome)
        {
            Nome = nome;
            return Build();
        }

        /// <summary>
        /// Writes _uf directly. The value is kept whatever Pais is, and Uf decides on each read
        /// whether to show it.
        /// </summary>
        public Par ComUf(string uf)
        {
            _uf = uf;
            return Build();
        }

        public Par ComCnpjCpf(string cnpjcpf)
        {
            CnpjCpf = cnpjcpf;
            return Build();
        }

        public Par ComInscricaoEstadual(string inscricaoestadual)
        {
            InscricaoEstadual = inscricaoestadual;
            return Build();
        }

        public Par ComInscricaoMunicipal(string inscricaomunicipal)
        {
            InscricaoMunicipal = inscricaomunicipal;
            return Build();
        }

        public Par ComInformaIssDigital(bool informaissdigital)
        {
            InformaIssDigital = informaissdigital;
            return Build();
        }

        public Par ComInformaDief(bool informadief)
        {
            InformaDief = informadief;
            return Build();
        }

        public Par ComInformaDic(bool informadic)
        {
            InformaDic = informadic;
            return Build();
        }

        public Par ComInformaDemms(bool informademms)
        {
            InformaDemms = informademms;
            return Build();
        }

        public Par ComOrgaoPublico(bool orgaopublico)
        {
            OrgaoPublico = orgaopublico;
            return Build();
        }

        public Par ComInformaLivroEletronico(bool informalivroeletronico)
        {
            InformaLivroEletronico = informalivroeletronico;
            return Build();
        }

        public Par ComFornecedorProdutoPrimario(bool fornecedorprodutoprimario)
        {
            FornecedorProdutoPrimario = fornecedorprodutoprimario;
            return Build();
        }

        public Par ComSociedadeSimples(bool sociedadesimples)
        {
            SociedadeSimples = sociedadesimples;
            return Build();
        }

        /// <summary>
        /// Also changes TipoLogradouro, which is worked out from this text on each read.
        /// </summary>
        public Par ComLogradouro(string logradouro)
        {
            Logradouro = logradouro;
            return Build();
        }

        public Par ComNumero(int numero)
        {
            Numero = numero;
            return Build();
        }

        public Par ComComplemento(string complemento)
        {
            Complemento = complemento;
            return Build();
        }

        /// <summary>
        /// Also changes TipoBairro, which is worked out from this text on each read.
        /// </summary>
        public Par ComBairro(string bairro)
        {
            Bairro = bairro;
            return Build();
        }

        public Par ComCep(int cep)
        {
            Cep = cep;
            return Build();
        }

        /// <summary>
        /// Takes the code as an int and turns it into decimal text with ToString, which drops
        /// leading zeros. It then stores the result of HelperString.CopiarTexto called with 2, 5
        /// and true. ObterLinha later passes Municipio to FormatarAlfanumerico with 5.
        /// </summary>
        public Par ComMunicipio(int municipio)
        {
            var municipiosemestado = HelperString.CopiarTexto(municipio.ToString(), 2,5,true);
            Municipio = municipiosemestado;
            return Build();
        }

        public Par ComDDD(string ddd)
        {
            DDD = ddd;
            return Build();
        }

        public Par ComTelefone(string telefone)
        {
            Telefone = telefone;
            return Build();
        }

        public Par ComSuframa(string suframa)
        {
            Suframa = suframa;
            return Build();
        }

        public Par ComSubstitutoIss(bool substitutoiss)
        {
            SubstitutoIss = substitutoiss;
            return Build();
        }

        public Par ComContaRemetentePrestador(string contaremetenteprestador)
        {
            ContaRemetentePrestador = contaremetenteprestador;
            return Build();
        }

        public Par ComContaDestinatarioTomador(string contadestinatariotomador)
        {
            ContaDestinatarioTomador = contadestinatariotomador;
            return Build();
        }

        /// <summary>
        /// Changing Pais also changes what Uf and Exterior return on the next read, since both are
        /// worked out from it.
        /// </summary>
        public Par ComPais(int pais)
        {
            Pais = pais;
            return Build();
        }

        /// <summary>
        /// Takes the IndicadorIcms enum rather than an int and stores its cast integer value.
        /// </summary>
        public Par ComIndicadorIcms(IndicadorIcms indicadoricms)
        {
            IndicadorIcms = (int)indicadoricms;
            return Build();
        }

        public Par ComEmail(string email)
        {
            Email = email;
            return Build();
        }

        public Par ComHospitais(bool hospitais)
        {
            Hospitais = hospitais;
            return Build();
        }

        public Par ComAdministradora(bool administradora)
        {
            Administradora = administradora;
            return Build();
        }

        public Par ComCnae21(string cnae21)
        {
            Cnae21 = cnae21;
            return Build();
        }

        public Par ComCprb(bool cprb)
        {
            Cprb = cprb;
            return Build();
        }
    }
}
