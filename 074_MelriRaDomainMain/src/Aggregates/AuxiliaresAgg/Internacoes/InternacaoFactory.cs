using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Boxes;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    /// <summary>
    /// Factory de criação da Entidade Internacao.
    /// </summary>
    public class InternacaoFactory : FactoryEntityBase<InternacaoFactory>
    {
        /// <summary>
        /// Every field keeps its type default until its setter is called, so Criar passes
        /// ObjectId.Empty, null, zero, DateTime.MinValue or false for anything never set.
        /// </summary>
        private ObjectId _empresaReferencia;
        private string _nomeAnimal;
        private ObjectId _animalReferencia;
        private Pessoa _pessoa;
        private SituacaoInternacao _situacaoInternacao;
        private RiscoInternacao _riscoInternacao;
        private ObjectId _veterinarioReferencia;
        private Box _box;
        private long _davOsGerado;
        private DateTime _previsaoAlta;
        private string _queixa;
        private string _diagnostico;
        private string _prognostico;
        private string _alergiasMarcacoes;
        /// <summary>
        /// The four collections are stored as given, not copied or merged, so calling an Adicionar
        /// method twice keeps only the last sequence.
        /// </summary>
        private IEnumerable<Pesagem> _pesagens;
        private IEnumerable<Ocorrencia> _ocorrencias;
        private IEnumerable<RelatoMedico> _relatosMedicos;
        private IEnumerable<PrescricaoMedica> _prescricaoMedicas;
        private Alta _alta;
        private Obito _obito;
        private string _usuario;
        private bool _edicao;

        /// <summary>
        ///  Construtor.
        /// </summary>
        public InternacaoFactory()
        {
            // Defino a versão da entidade criada pela Factory.
            Versao = 1;
            // Defino que a entidade criada pela Factory será ativada por padrão.            
            Ativo = true;
        }

        /// <summary>
        /// Define o valor da propriedade EmpresaReferencia da Entidade.
        /// </summary>
        /// <param name="empresaReferencia">Informe o Identificador da Empresa, para filtrar os dados por Empresa. </param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            _empresaReferencia = empresaReferencia;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade NomeAnimal da Entidade.
        /// </summary>
        /// <param name="nomeAnimal">Informe o Nome do Animal.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarNomeAnimal(string nomeAnimal)
        {
            _nomeAnimal = nomeAnimal;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade AnimalReferencia da Entidade.
        /// </summary>
        /// <param name="animalReferencia">Informe o Identificador único da Entidade Animal.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarAnimalReferencia(string animalReferencia)
        {
            // TryParse ignores its result here; a null or malformed string leaves
            // _animalReferencia as ObjectId.Empty instead of throwing, and a later call with a bad
            // string also overwrites an earlier valid id with Empty.
            ObjectId.TryParse(animalReferencia, out _animalReferencia);

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Pessoa da Entidade.
        /// </summary>
        /// <param name="pessoa">Informe o Identificador único da Entidade Pessoa.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarPessoa(Pessoa pessoa)
        {
            _pessoa = pessoa;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade SituacaoInternacao da Entidade.
        /// </summary>
        /// <param name="situacaoInternacao">Informe o Identificador único da Entidade SituacaoInternacao.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarSituacaoInternacao(SituacaoInternacao situacaoInternacao)
        {
            _situacaoInternacao = situacaoInternacao;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade RiscoInternacao da Entidade.
        /// </summary>
        /// <param name="riscoInternacao">Informe o Identificador único da Entidade RiscoInternacao.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarRiscoInternacao(RiscoInternacao riscoInternacao)
        {
            _riscoInternacao = riscoInternacao;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade VeterinarioReferencia da Entidade.
        /// </summary>
        /// <param name="veterinarioReferencia">Informe o Identificador único da Entidade VeterinarioReferencia.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarVeterinarioReferencia(string veterinarioReferencia)
        {
            // Same rule as the animal reference: a string that is not a valid ObjectId yields
            // ObjectId.Empty silently.
            ObjectId.TryParse(veterinarioReferencia, out _veterinarioReferencia);

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Box da Entidade.
        /// </summary>
        /// <param name="box">Informe o Identificador único da Entidade Box.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarBox(Box box)
        {
            _box = box;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade DavOsGerado da Entidade.
        /// </summary>
        /// <param name="davOsGerado">Informe o Identificador único da Entidade DavOsGerado.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarDavOsGerado(long davOsGerado)
        {
            _davOsGerado = davOsGerado;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade PrevisaoAlta da Entidade.
        /// </summary>
        /// <param name="previsaoAlta">Informe o Identificador único da Entidade PrevisaoAlta.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarPrevisaoAlta(DateTime previsaoAlta)
        {
            _previsaoAlta = previsaoAlta;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Queixa da Entidade.
        /// </summary>
        /// <param name="queixa">Informe o Identificador único da Entidade Queixa.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarQueixa(string queixa)
        {
            _queixa = queixa;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Diagnostico da Entidade.
        /// </summary>
        /// <param name="diagnostico">Informe o Identificador único da Entidade Diagnostico.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarDiagnostico(string diagnostico)
        {
            _diagnostico = diagnostico;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Prognostico da Entidade.
        /// </summary>
        /// <param name="prognostico">Informe o Identificador único da Entidade Prognostico.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarPrognostico(string prognostico)
        {
            _prognostico = prognostico;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade AlergiasMarcacoes da Entidade.
        /// </summary>
        /// <param name="alergiasMarcacoes">Informe o Identificador único da Entidade AlergiasMarcacoes.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarAlergiasMarcacoes(string alergiasMarcacoes)
        {
            _alergiasMarcacoes = alergiasMarcacoes;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Pesagens da Entidade.
        /// </summary>
        /// <param name="pesagens">Informe o Identificador único da Entidade Pesagens.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory AdicionarPesagens(IEnumerable<Pesagem> pesagens)
        {
            // The sequence is kept by reference and not enumerated here, so a lazy query runs only
            // when Internacao reads it, and later changes to a source list stay visible.
            _pesagens = pesagens;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Ocorrencias da Entidade.
        /// </summary>
        /// <param name="ocorrencias">Informe o Identificador único da Entidade Ocorrencias.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory AdicionarOcorrencias(IEnumerable<Ocorrencia> ocorrencias)
        {
            _ocorrencias = ocorrencias;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade RelatosMedicos da Entidade.
        /// </summary>
        /// <param name="relatosMedicos">Informe o Identificador único da Entidade RelatosMedicos.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory AdicionarRelatosMedicos(IEnumerable<RelatoMedico> relatosMedicos)
        {
            _relatosMedicos = relatosMedicos;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade PrescricaoMedicas da Entidade.
        /// </summary>
        /// <param name="prescricaoMedicas">Informe o Identificador único da Entidade PrescricaoMedicas.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory AdicionarPrescricaoMedicas(IEnumerable<PrescricaoMedica> prescricaoMedicas)
        {
            _prescricaoMedicas = prescricaoMedicas;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Alta da Entidade.
        /// </summary>
        /// <param name="alta">Informe o Identificador único da Entidade Alta.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarAlta(Alta alta)
        {
            _alta = alta;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Obito da Entidade.
        /// </summary>
        /// <param name="obito">Informe o Identificador único da Entidade Obito.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarObito(Obito obito)
        {
            _obito = obito;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Usuario da Entidade.
        /// </summary>
        /// <param name="usuario">Informe o nome do Usuário responsável pela inserção/modificação dos dados.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;

            return this;
        }

        /// <summary>
        /// Define o valor da propriedade Edicao da Entidade.
        /// </summary>
        /// <param name="edicao">Informe true ou false caso esteja em modo de edição ou não.</param>
        /// <returns>Objeto criado pela Factory.</returns>
        public virtual InternacaoFactory SetarEdicao(bool edicao)
        {
            _edicao = edicao;

            return this;
        }

        /// <summary>
        /// Método para criar a entidade Internacao
        /// </summary>
        /// <returns>Objeto do tipo Internacao.</returns>
        public virtual Internacao Criar()
        {
            // Arguments are positional and their order differs from the setter order: _davOsGerado
            // goes after _obito, not after _box; keep this list aligned with the Internacao
            // constructor when adding or moving parameters.
            return new Internacao(_empresaReferencia,
                                        _nomeAnimal,
                                        _animalReferencia,
                                        _pessoa,
                                        _situacaoInternacao,
                                        _riscoInternacao,
                                        _veterinarioReferencia,
                                        _box,
                                        _previsaoAlta,
                                        _queixa,
                                        _diagnostico,
                                        _prognostico,
                                        _alergiasMarcacoes,
                                        _pesagens,
                                        _ocorrencias,
                                        _relatosMedicos,
                                        _prescricaoMedicas,
                                        _alta,
                                        _obito,
                                        _davOsGerado,
                                        _usuario,
                                        _edicao,
                                        Ativo,
                                        Versao,
                                        Id);
        }
    }
}
