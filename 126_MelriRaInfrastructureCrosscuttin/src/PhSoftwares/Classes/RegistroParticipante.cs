using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Atributos do Registro 13
    /// Tabela de Cadastro de Participante – Cliente/Fornecedor
    /// </summary>
    public abstract class RegistroParticipante<T> where T : RegistroParticipante<T>, new()
    {
        /// <summary>
        /// Atalho referente ao Registro
        /// </summary>
        public abstract string Tipo { get; }

        /// <summary>
        /// This is protected so that subclasses can satisfy the new() constraint used by Criar. The
        /// field constructor below is the one Build reaches through reflection.
        /// </summary>
        protected RegistroParticipante()
        {
        }

        /// <summary>
        /// Build finds this constructor by reflection with exactly these 14 arguments in this
        /// order. A subclass must expose a public constructor with the same signature, or Build
        /// fails at run time rather than at compile time.
        /// </summary>
        protected RegistroParticipante(string nome
            , string inscricao
            , string inscricaoestadual
            , string endereco
            , string bairro
            , string cep
            , string estado
            , string municipio
            , int codigocontabil
            , string ceinit
            , string inscricaomunicipal
            , string telefone
            , string nomefantasia
            , int codigopais
            )
        {
            this.Nome = nome;
            this.Inscricao = inscricao;
            this.InscricaoEstadual = inscricaoestadual;
            this.Endereco = endereco;
            this.Bairro = bairro;
            this.Cep = cep;
            this.Estado = estado;
            this.Municipio = municipio;
            this.CodigoContabil = codigocontabil;
            this.CeiNit = ceinit;
            this.InscricaoMunicipal = inscricaomunicipal;
            this.Telefone = telefone;
            this.NomeFantasia = nomefantasia;
            this.CodigoPais = codigopais;
        }
        /// <summary>
        /// Nome do Cliente ou Fornecedor
        /// </summary>
        public string Nome { get; protected set; }
        /// <summary>
        /// CNPJ, CPF, CEI, NIT
        /// </summary>
        public string Inscricao { get; protected set; }
        /// <summary>
        /// Tipo da Inscrição:
        /// 0 – Indefinido
        /// 1 – CNPJ
        /// 2 – CPF
        /// 3 – CEI-NIT
        /// </summary>
        public int TipoInscricao
        {
            // The checks run in a fixed order. An empty Inscricao gives 0 even when CeiNit is
            // filled. Otherwise any CeiNit value wins with 3, before the length test is reached.
            get
            {
                if (string.IsNullOrEmpty(Inscricao))
                    return 0;
                if (!string.IsNullOrEmpty(this.CeiNit))
                    return 3;
                // This uses only the length of the text. Eleven digits gives 2, but a masked
                // "123.456.789-01" is 14 characters long and gives 1.
                if (Inscricao.Length <= 11)
                    return 2;
                return 1;
            }
        }
        /// <summary>
        /// Inscrição Estadual
        /// </summary>
        public string InscricaoEstadual { get; protected set; }
        /// <summary>
        /// Endereço do cliente
        /// </summary>
        public string Endereco { get; protected set; }
        /// <summary>
        /// Bairro do cliente
        /// </summary>
        public string Bairro { get; protected set; }
        /// <summary>
        /// CEP do Cliente
        /// </summary>
        public string Cep { get; protected set; }
        /// <summary>
        /// Estado do Cliente
        /// </summary>
        public string Estado { get; protected set; }
        /// <summary>
        /// Município do Cliente
        /// </summary>
        public string Municipio { get; protected set; }
        /// <summary>
        /// Código Contábil do Cliente
        /// </summary>
        public int CodigoContabil { get; protected set; }
        /// <summary>
        /// Número do CEI, NIT, PIS, PASEP
        /// </summary>
        public string CeiNit { get; protected set; }
        /// <summary>
        /// Inscrição Municipal do Cliente / Fornecedor
        /// </summary>
        public string InscricaoMunicipal { get; protected set; }
        /// <summary>
        /// Campo referente ao Telefone
        /// </summary>
        public string Telefone { get; protected set; }
        /// <summary>
        /// Campo referente ao Nome Fantasia do Cliente / Fornecedor
        /// </summary>
        public string NomeFantasia { get; protected set; }
        /// <summary>
        /// Código do país do Fornecedor A tabela de código de cada país pode ser obtida no site:
        /// http://www.fortesinformatica.com.br/arquivosComuns/contabilidade/phsoftware/TABELADEPAISES.pdf?v=1
        /// </summary>
        public int CodigoPais { get; protected set; }
        /// <summary>
        /// Tipo da Entidade:
        /// 1 – Fornecedor
        /// 2 – Cliente
        /// 3 – Transportador
        /// 4 – Vendedor
        /// 5 – Representante
        /// 6 – Cliente/Fornecedor
        /// 7 – Cliente/Transportador
        /// 8 – Fornecedor/Transportador
        /// 9 – Vendedor/Transportador
        /// 10 – Representante/Transportador
        /// 11 – Cliente/Fornecedor/Transportador
        /// </summary>
        public int TipoEntidade => 6;
        /// <summary>
        /// Atacadista: 1 = Sim e 2 = Não
        /// </summary>
        public int Atacadista => 2;

        /// <summary>
        /// Cria uma nova instância de RegistroParticipante
        /// </summary>
        public static T Criar()
        {
            // This starts the chain with every field null or zero. TipoInscricao is therefore 0
            // until Inscricao is set.
            return new T();
        }

        protected T Build()
        {
            // Activator.CreateInstance only finds a public constructor whose parameters match
            // these boxed values in number, order and type. A change to the field list has to be
            // mirrored in every subclass constructor. TipoEntidade and Atacadista are not passed
            // because they are computed constants.
            return Activator.CreateInstance(typeof(T), new object[] {
                Nome,
                Inscricao,
                InscricaoEstadual,
                Endereco,
                Bairro,
                Cep,
                Estado,
                Municipio,
                CodigoContabil,
                CeiNit,
                InscricaoMunicipal,
                Telefone,
                NomeFantasia,
                CodigoPais,
            }) as T;
        }

        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Nome}
        /// </summary>
        public T ComNome(string nome)
        {
            this.Nome = nome;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Inscricao}
        /// </summary>
        public T ComInscricao(string inscricao)
        {
            this.Inscricao = inscricao;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {InscricaoEstadual}
        /// </summary>
        public T ComInscricaoEstadual(string inscricaoestadual)
        {
            this.InscricaoEstadual = inscricaoestadual;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Endereco}
        /// </summary>
        public T ComEndereco(string endereco)
        {
            this.Endereco = endereco;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Bairro}
        /// </summary>
        public T ComBairro(string bairro)
        {
            this.Bairro = bairro;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Cep}
        /// </summary>
        public T ComCep(string cep)
        {
            // The CEP is passed through ApenasNumeros before it is stored, so later copies and the
            // 9-position field always work on the normalized value.
            this.Cep = HelperString.ApenasNumeros(cep);
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Estado}
        /// </summary>
        public T ComEstado(string estado)
        {
            this.Estado = estado;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Municipio}
        /// </summary>
        public T ComMunicipio(string municipio)
        {
            this.Municipio = municipio;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {CodigoContabil}
        /// </summary>
        public T ComCodigoContabil(int codigocontabil)
        {
            this.CodigoContabil = codigocontabil;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {CeiNit}
        /// </summary>
        public T ComCeiNit(string ceinit)
        {
            this.CeiNit = ceinit;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {InscricaoMunicipal}
        /// </summary>
        public T ComInscricaoMunicipal(string inscricaomunicipal)
        {
            this.InscricaoMunicipal = inscricaomunicipal;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {Telefone}
        /// </summary>
        public T ComTelefone(string telefone)
        {
            this.Telefone = telefone;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {NomeFantasia}
        /// </summary>
        public T ComNomeFantasia(string nomefantasia)
        {
            this.NomeFantasia = nomefantasia;
            return this.Build();
        }
        /// <summary>
        /// Cria uma nova instância de RegistroParticipante já com o {CodigoPais}
        /// </summary>
        public T ComCodigoPais(int codigopais)
        {
            this.CodigoPais = codigopais;
            return this.Build();
        }

        /// <summary>
        /// Cria a linha baseada nos atributos
        /// </summary>
        public string ObterLinha()
        {
            // TipoInscricao is recomputed here from Inscricao and CeiNit, so its written value
            // depends on both being set before the line is built. Each line always ends with
            // entity type 6 and wholesaler 2, because both properties are constants.
            return string.Empty
                    + this.Tipo
                    + Formatos.FormatarAlfanumerico(this.Nome, 40)
                    + Formatos.FormatarAlfanumerico(this.Inscricao, 18)
                    + Formatos.FormatarNumerico(this.TipoInscricao, 1)
                    + Formatos.FormatarAlfanumerico(this.InscricaoEstadual, 14)
                    + Formatos.FormatarAlfanumerico(this.Endereco, 40)
                    + Formatos.FormatarAlfanumerico(this.Bairro, 14)
                    + Formatos.FormatarAlfanumerico(this.Cep, 9)
                    + Formatos.FormatarAlfanumerico(this.Estado, 2)
                    + Formatos.FormatarAlfanumerico(this.Municipio, 25)
                    + Formatos.FormatarNumerico(this.CodigoContabil, 8)
                    + Formatos.FormatarAlfanumerico(this.CeiNit, 12)
                    + Formatos.FormatarAlfanumerico(this.InscricaoMunicipal, 14)
                    + Formatos.FormatarAlfanumerico(this.Telefone, 11)
                    + Formatos.FormatarAlfanumerico(this.NomeFantasia, 40)
                    + Formatos.FormatarNumerico(this.CodigoPais, 4)
                    + Formatos.FormatarNumerico(this.TipoEntidade, 1)
                    + Formatos.FormatarNumerico(this.Atacadista, 1);
        }
    }
}
