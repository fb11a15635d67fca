/*
 * Builds a Pessoa from values gathered through chained setters, then picks one concrete type when
 * Criar runs. Each Setar or Adicionar method stores its argument in a private field and returns
 * the same factory, so calls can be chained in any order before Criar. Only SetarImagem, SetarCPF,
 * SetarCNPJ and SetarClassificacao do more than store the argument. Criar checks the fields in a
 * fixed order: the consumer flag, then whether a RamoAtividade was set (Matriz or Filial), then
 * whether a CNPJ is present (Juridica), then a foreign id (Estrangeiro), with Fisica as the
 * fallback. Fields that are never set keep their defaults (null, 0, false, DateTime.MinValue) and
 * are passed that way to the chosen constructor.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Deficiencias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Generos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.OpcoesDeficiencias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Racas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Profissoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    /// <summary>
    /// Holds every possible Pessoa attribute as mutable state on one factory instance, so a reused
    /// instance keeps values from earlier calls unless they are overwritten. Ativo, Versao and Id
    /// are not declared here; they are inherited from FactoryEntityBase and passed last to every
    /// constructor except the consumer builder.
    /// </summary>
    public class PessoaFactory : FactoryEntityBase<PessoaFactory>
    {
        /// <summary>
        /// The name is the only value that reaches every kind of Pessoa, including the consumer
        /// built through Consumidor.Criar.
        /// </summary>
        private string _nome;
        public virtual PessoaFactory SetarNome(string nome)
        {
            this._nome = nome;
            return this;
        }
        private byte[] _imagem;
        public virtual PessoaFactory SetarImagem(byte[] imagem, bool gravarImagem = false)
        {
            // The image is kept only when gravarImagem is true; with the default false the
            // argument is thrown away and an empty array is stored. For example,
            // SetarImagem(bytes) stores a zero-length array, while SetarImagem(bytes, true) stores
            // bytes. Every branch of Criar except the consumer one receives this field.
            _imagem = gravarImagem ? imagem : new byte[0];
            return this;
        }
        /// <summary>
        /// Only the Matriz and Filial constructors read this image, the watermark image and the
        /// watermark transparency. Setting them for any other kind of Pessoa has no effect on the
        /// result.
        /// </summary>
        private byte[] _imagemNfse;
        public virtual PessoaFactory SetarImagemNfse(byte[] imagemNfse)
        {
            this._imagemNfse = imagemNfse;
            return this;
        }
        private byte[] _imagemMarcaAgua;
        public virtual PessoaFactory SetarImagemMarcaAgua(byte[] imagemMarcaAgua)
        {
            _imagemMarcaAgua = imagemMarcaAgua;
            return this;
        }
        private int _transparenciaMarcaAgua;
        public virtual PessoaFactory SetarTransparenciaMarcaAgua(int transparenciaMarcaAgua)
        {
            this._transparenciaMarcaAgua = transparenciaMarcaAgua;
            return this;
        }
        /// <summary>
        /// The settlement day, the general image and the observation go to every non-consumer
        /// branch unchanged. No range check is made here, so a value such as 0 or 40 reaches the
        /// constructor as given.
        /// </summary>
        private int _diaAcerto;
        public virtual PessoaFactory SetarDiaAcerto(int diaAcerto)
        {
            this._diaAcerto = diaAcerto;
            return this;
        }
        /// <summary>
        /// The Funrural percentage is passed to all five non-consumer constructors. It is stored
        /// without any bounds check.
        /// </summary>
        private decimal _percentualFunrural;
        public virtual PessoaFactory SetarPercentualFunrural(decimal percentualFunrural)
        {
            _percentualFunrural = percentualFunrural;
            return this;
        }
        private string _observacao;
        public virtual PessoaFactory SetarObservacao(string observacao)
        {
            this._observacao = observacao;
            return this;
        }
        /// <summary>
        /// Only the Fisica branch reads the authorised-person list. The enumerable is stored as
        /// given, so a lazily evaluated sequence is enumerated only when the constructor or later
        /// code reads it.
        /// </summary>
        private IEnumerable<string> _pessoasAutorizadas;
        public virtual PessoaFactory SetarPessoasAutorizadas(IEnumerable<string> pessoasAutorizadas)
        {
            this._pessoasAutorizadas = pessoasAutorizadas;
            return this;
        }
        /// <summary>
        /// This field and the personal fields that follow it (parents, gender, race, disability,
        /// nickname, spouse, birth date, profession, birthplace, nationality and the role objects)
        /// are read only by the Fisica constructor. They are silently dropped if Criar resolves to
        /// another type.
        /// </summary>
        private string _nomePai;
        public virtual PessoaFactory SetarNomePai(string nomePai)
        {
            this._nomePai = nomePai;
            return this;
        }
        private string _nomeMae;
        public virtual PessoaFactory SetarNomeMae(string nomeMae)
        {
            this._nomeMae = nomeMae;
            return this;
        }
        private Genero _genero;
        public virtual PessoaFactory SetarGenero(Genero genero)
        {
            this._genero = genero;
            return this;
        }
        private Raca _raca;
        public virtual PessoaFactory SetarRaca(Raca raca)
        {
            this._raca = raca;
            return this;
        }
        private Deficiencia _deficiencia;
        public virtual PessoaFactory SetarDeficiencia(Deficiencia deficiencia)
        {
            this._deficiencia = deficiencia;
            return this;
        }
        private OpcoesDeficiencia _opcaoDeficiencia;
        public virtual PessoaFactory SetarOpcaoDeficiencia(OpcoesDeficiencia opcaoDeficiencia)
        {
            this._opcaoDeficiencia = opcaoDeficiencia;
            return this;
        }

        /// <summary>
        /// When this setter is never called, the birth date stays at DateTime.MinValue rather than
        /// null, because DateTime is a value type.
        /// </summary>
        private DateTime _dataNascimento;
        public virtual PessoaFactory SetarDataNascimento(DateTime dataNascimento)
        {
            this._dataNascimento = dataNascimento;
            return this;
        }
        private string _apelido;
        public virtual PessoaFactory SetarApelido(string apelido)
        {
            this._apelido = apelido;
            return this;
        }
        private string _conjuge;
        public virtual PessoaFactory SetarConjuge(string conjuge)
        {
            this._conjuge = conjuge;
            return this;
        }
        private Profissao _profissao;
        public virtual PessoaFactory SetarProfissao(Profissao profissao)
        {
            this._profissao = profissao;
            return this;
        }
        private Municipio _naturalidade;
        public virtual PessoaFactory SetarNaturalidade(Municipio municipio)
        {
            this._naturalidade = municipio;
            return this;
        }
        private Pais _nacionalidade;
        public virtual PessoaFactory SetarNacionalidade(Pais nacionalidade)
        {
            this._nacionalidade = nacionalidade;
            return this;
        }
        /// <summary>
        /// The CPF is also passed to the Matriz, Filial, Juridica and Estrangeiro constructors, not
        /// only to Fisica.
        /// </summary>
        private string _cpf;
        public virtual PessoaFactory SetarCPF(string cpf)
        {
            // The raw string, not the cleaned one, is stored, and only when the helper's result is
            // exactly 11 characters long. Any other length leaves whatever CPF was stored before,
            // or null, with no error or signal to the caller.
            if (cpf.RemoveCaracteresAlfanumerico().Length == 11)
            {
                this._cpf = cpf;
            }
            return this;
        }
        private Vendedor _vendedor;
        public virtual PessoaFactory SetarVendedor(Vendedor vendedor)
        {
            this._vendedor = vendedor;
            return this;
        }
        private ColaboradorIndustria _colaboradorIndustria;
        public virtual PessoaFactory SetarColaboradorIndustria(ColaboradorIndustria colaboradorIndustria)
        {
            this._colaboradorIndustria = colaboradorIndustria;
            return this;
        }
        private Tecnico _tecnico;
        public virtual PessoaFactory SetarTecnico(Tecnico tecnico)
        {
            _tecnico = tecnico;
            return this;
        }
        private Contabilista _contabilista;
        public virtual PessoaFactory SetarContabilista(Contabilista contabilista)
        {
            _contabilista = contabilista;
            return this;
        }
        private Entregador _entregador;
        public virtual PessoaFactory SetarEntregador(Entregador entregador)
        {
            _entregador = entregador;
            return this;
        }
        private Farmaceutico _farmaceutico;
        public virtual PessoaFactory SetarFarmaceutico(Farmaceutico farmaceutico)
        {
            this._farmaceutico = farmaceutico;
            return this;
        }
        private Prescritor _prescritor;
        public virtual PessoaFactory SetarPrescritor(Prescritor prescritor)
        {
            this._prescritor = prescritor;
            return this;
        }
        private CNH _cnh;
        public virtual PessoaFactory SetarCNH(CNH cnh)
        {
            _cnh = cnh;
            return this;
        }
        private string _numeroInscricaoTrabalhador;
        public virtual PessoaFactory SetarNumeroInscricaoTrabalhador(string numeroInscricaoTrabalhador)
        {
            _numeroInscricaoTrabalhador = numeroInscricaoTrabalhador;
            return this;
        }
        private string _carteiraTrabalhoPrevidenciaSocial;
        public virtual PessoaFactory SetarCarteiraTrabalhoPrevidenciaSocial(string carteiraTrabalhoPrevidenciaSocial)
        {
            _carteiraTrabalhoPrevidenciaSocial = carteiraTrabalhoPrevidenciaSocial;
            return this;
        }
        private string _cartaoNacionalSaude;
        public virtual PessoaFactory SetarCartaoNacionalSaude(string cartaoNacionalSaude)
        {
            _cartaoNacionalSaude = cartaoNacionalSaude;
            return this;
        }
        /// <summary>
        /// The RG, CNH, worker registration, work card and health card values all go only to the
        /// Fisica constructor.
        /// </summary>
        private RG _rg;
        public virtual PessoaFactory SetarRG(RG rg)
        {
            _rg = rg;
            return this;
        }
        /// <summary>
        /// The wallet is the one object, besides the name, that also reaches the consumer builder.
        /// Client, supplier and carrier roles reach every non-consumer branch.
        /// </summary>
        private Carteira _carteira;
        public virtual PessoaFactory SetarCarteira(Carteira carteira)
        {
            _carteira = carteira;
            return this;
        }
        private Cliente _cliente;
        public virtual PessoaFactory SetarCliente(Cliente cliente)
        {
            _cliente = cliente;
            return this;
        }
        private Fornecedor _fornecedor;
        public virtual PessoaFactory SetarFornecedor(Fornecedor fornecedor)
        {
            _fornecedor = fornecedor;
            return this;
        }
        private Transportadora _transportadora;
        public virtual PessoaFactory SetarTransportadora(Transportadora transportadora)
        {
            _transportadora = transportadora;
            return this;
        }
        /// <summary>
        /// Convênio, card administrator, trade name, responsible person and SUFRAMA are read by the
        /// Matriz, Filial and Juridica constructors. The Estrangeiro and Fisica branches ignore
        /// them.
        /// </summary>
        private Convenio _convenio;
        public virtual PessoaFactory SetarConvenio(Convenio convenio)
        {
            this._convenio = convenio;
            return this;
        }
        private Seguradora _seguradora;
        public virtual PessoaFactory SetarSeguradora(Seguradora seguradora)
        {
            _seguradora = seguradora;
            return this;
        }
        private string _nomeFantasia;
        public virtual PessoaFactory SetarNomeFantasia(string nomeFantasia)
        {
            this._nomeFantasia = nomeFantasia;
            return this;
        }
        private string _nomeResponsavel;
        public virtual PessoaFactory SetarNomeResponsavel(string nomeResponsavel)
        {
            this._nomeResponsavel = nomeResponsavel;
            return this;
        }
        private Classificacao _classificacao;
        public virtual PessoaFactory SetarClassificacao(int codigoClassificacao)
        {
            // The code is resolved into a Classificacao right away through
            // Classificacoes.ObterClassificacaoPorCodigo. What an unknown code yields depends on
            // that lookup. The resolved object, not the code, is what every non-consumer
            // constructor receives.
            this._classificacao = Classificacoes.ObterClassificacaoPorCodigo(codigoClassificacao);
            return this;
        }
        private string _suframa;
        public virtual PessoaFactory SetarSuframa(string suframa)
        {
            this._suframa = suframa;
            return this;
        }
        private AdministradoraCartao _administradoraCartao;
        public virtual PessoaFactory SetarAdministradoraCartao(AdministradoraCartao administradoraCartao)
        {
            _administradoraCartao = administradoraCartao;
            return this;
        }
        /// <summary>
        /// The foreign id only matters when no consumer flag, no RamoAtividade and no CNPJ are set.
        /// In that case a non-blank value selects Estrangeiro instead of Fisica.
        /// </summary>
        private string _idEstrangeiro;
        public virtual PessoaFactory SetarIdEstrangeiro(string idEstrangeiro)
        {
            _idEstrangeiro = idEstrangeiro;
            return this;
        }
        private string _cnpj;
        public virtual PessoaFactory SetarCNPJ(string cnpj)
        {
            // The CNPJ follows the same rule as the CPF, but requires 14 characters after the
            // helper runs. A rejected CNPJ leaves the field empty. Criar then falls through to
            // Estrangeiro or Fisica instead of Juridica, unless a RamoAtividade was set.
            if (cnpj.RemoveCaracteresAlfanumerico().Length == 14)
            {
                _cnpj = cnpj;
            }
            return this;
        }
        private Frentista _frentista;
        public virtual PessoaFactory SetarFrentista(Frentista frentista)
        {
            _frentista = frentista;
            return this;
        }
        private IEnumerable<Autorizacao> _autorizacoes;
        /// <summary>
        /// Despite the Adicionar name, this replaces any sequence stored by an earlier call instead
        /// of appending to it. The same holds for the custom fields and the service credits.
        /// </summary>
        public virtual PessoaFactory AdicionarAutorizacoes(IEnumerable<Autorizacao> autorizacoes)
        {
            this._autorizacoes = autorizacoes;
            return this;
        }
        private IEnumerable<ICampoPersonalizado> _camposPersonalizado;
        public virtual PessoaFactory AdicionarCamposPersonalizado(IEnumerable<ICampoPersonalizado> camposPersonalizado)
        {
            this._camposPersonalizado = camposPersonalizado;
            return this;
        }
        private Paciente _paciente;
        public virtual PessoaFactory SetarPaciente(Paciente paciente)
        {
            this._paciente = paciente;
            return this;
        }
        /// <summary>
        /// This municipal registration goes to the Matriz, Filial and Juridica constructors. Fisica
        /// reads the separate registroMunicipalFisica field instead.
        /// </summary>
        private string _registroMunicipal;
        public virtual PessoaFactory SetarRegistroMunicipal(string registroMunicipal)
        {
            this._registroMunicipal = registroMunicipal;
            return this;
        }
        private string _registroMunicipalFisica;
        public virtual PessoaFactory SetarRegistroMunicipalFisica(string registroMunicipalFisica)
        {
            this._registroMunicipalFisica = registroMunicipalFisica;
            return this;
        }
        private RamoAtividade _ramoAtividade;
        /// <summary>
        /// The activity branch, tax regime and CNAE are declared together, but the branch is set
        /// through SetarRamoDeAtividade further down. A non-null RamoAtividade is what sends Criar
        /// into the Matriz and Filial path. Its Tipo also feeds the Sistema built there.
        /// </summary>
        private RegimeTributario _regimeTributario;
        private string _cnae;
        public virtual PessoaFactory SetarRegimeTributario(RegimeTributario regimeTributario)
        {
            this._regimeTributario = regimeTributario;
            return this;
        }
        public virtual PessoaFactory SetarCNAE(string cnae)
        {
            this._cnae = cnae;
            return this;
        }
        /// <summary>
        /// The matriz flag is consulted only when a RamoAtividade is set. There, true builds Matriz
        /// and the default false builds Filial.
        /// </summary>
        private bool _matriz;
        public virtual PessoaFactory SetarMatriz(bool matriz)
        {
            this._matriz = matriz;
            return this;
        }
        private PontoDeVenda _pontoDeVenda;
        public virtual PessoaFactory SetarPontoDeVenda(PontoDeVenda pontoDeVenda)
        {
            this._pontoDeVenda = pontoDeVenda;
            return this;
        }
        /// <summary>
        /// Setting any non-null RamoAtividade overrides the CNPJ, foreign-id and Fisica checks,
        /// because Criar tests it before them. It does not override the consumer flag.
        /// </summary>
        public virtual PessoaFactory SetarRamoDeAtividade(RamoAtividade ramoAtividade)
        {
            this._ramoAtividade = ramoAtividade;
            return this;
        }
        /// <summary>
        /// The backing field _isEcommerce is declared further down in the class. Both it and the
        /// non-presential flag are read only by the Matriz and Filial constructors.
        /// </summary>
        public virtual PessoaFactory SetarIsEcommerce(bool isEcommerce)
        {
            this._isEcommerce = isEcommerce;
            return this;
        }
        private bool _naoPresencialOutros;
        public virtual PessoaFactory SetarNaoPresencialOutros(bool naoPresencialOutros)
        {
            this._naoPresencialOutros = naoPresencialOutros;
            return this;
        }
        private bool _consumidor;
        /// <summary>
        /// When this flag is true, Criar builds a consumer from only the name, wallet and document.
        /// Every other stored value is ignored.
        /// </summary>
        public virtual PessoaFactory SetarConsumidor(bool pessoaDtoConsumidorReservadoSistema)
        {
            this._consumidor = pessoaDtoConsumidorReservadoSistema;
            return this;
        }

        /// <summary>
        /// The free-form document is used only by the consumer builder. The CPF and CNPJ setters
        /// feed the other branches.
        /// </summary>
        private string _documento;
        public virtual PessoaFactory SetarDocumento(string documento)
        {
            this._documento = documento;
            return this;
        }

        /// <summary>
        /// The system code is never passed to a Pessoa constructor directly. It only seeds the
        /// Sistema object built inside the Matriz and Filial path.
        /// </summary>
        private int _sistema;
        public virtual PessoaFactory SetarSistema(int sistema)
        {
            this._sistema = sistema;
            return this;
        }

        private Farmacia _farmacia;
        public virtual PessoaFactory SetarFarmacia(Farmacia farmacia)
        {
            this._farmacia = farmacia;
            return this;
        }

        /// <summary>
        /// This value, along with pharmacy, cultural incentive, the special and apuração tax
        /// regimes, MEI, special authorisation, locality and point of sale, is read only by the
        /// Matriz and Filial constructors.
        /// </summary>
        private IMendes _iMendes;
        public virtual PessoaFactory SetarIMendes(IMendes iMendes)
        {
            this._iMendes = iMendes;
            return this;
        }

        private bool _incentivadorCultural;
        public virtual PessoaFactory SetarIncentivadorCultural(bool incentivadorCultural)
        {
            this._incentivadorCultural = incentivadorCultural;
            return this;
        }

        private RegimeEspecialTributacao _regimeEspecialTributacao;
        public virtual PessoaFactory SetarRegimeEspecialtributacao(RegimeEspecialTributacao regimeEspecialTributacao)
        {
            this._regimeEspecialTributacao = regimeEspecialTributacao;
            return this;
        }

        private int _regimeApuracaoTributacao;
        public virtual PessoaFactory SetarRegimeApuracaoTributacao(int regimeApuracaoTributacao)
        {
            this._regimeApuracaoTributacao = regimeApuracaoTributacao;
            return this;
        }

        /// <summary>
        /// The additional modules are used twice in the Matriz and Filial path: once to build the
        /// Sistema and once as a direct constructor argument.
        /// </summary>
        private IEnumerable<int> _modulosAdicionais;
        public virtual PessoaFactory SetarModulosAdicionais(IEnumerable<int> modulosAdicionais)
        {
            this._modulosAdicionais = modulosAdicionais;
            return this;
        }

        private bool _habilitadoMei;
        public virtual PessoaFactory SetarHabilitadoMei(bool habilitadoMei)
        {
            _habilitadoMei = habilitadoMei;
            return this;
        }

        private string _autorizacaoEspecialSimplificada;
        public virtual PessoaFactory SetarAutorizacaoEspecialSimplificada(string AutorizacaoEspecialSimplificada)
        {
            _autorizacaoEspecialSimplificada = AutorizacaoEspecialSimplificada;
            return this;
        }

        private LocalidadeDistrito _localidadeDistrito;
        public virtual PessoaFactory SetarLocalidadeDistrito(LocalidadeDistrito localidadeDistrito)
        {
            _localidadeDistrito = localidadeDistrito;
            return this;
        }

        private Segmentacao _segmentacao;
        public virtual PessoaFactory SetarSegmentacao(Segmentacao segmentacao)
        {
            this._segmentacao = segmentacao;
            return this;
        }

        private IEnumerable<CreditoServico> _creditosServicos;
        public virtual PessoaFactory AdicionarCreditosServicos(IEnumerable<CreditoServico> creditosServicos)
        {
            _creditosServicos = creditosServicos;
            return this;
        }

        /// <summary>
        /// The rural-producer flag, entity id and goal are also exclusive to the Matriz and Filial
        /// constructors. The entity id defaults to 0 when not set.
        /// </summary>
        private bool _isProdutorRural;
        public virtual PessoaFactory SetarIsProdutorRural(bool isProdutorRural)
        {
            this._isProdutorRural = isProdutorRural;
            return this;
        }

        private int _idEntidade;
        public virtual PessoaFactory SetarIdEntidade(int idEntidade)
        {
            this._idEntidade = idEntidade;
            return this;
        }
        private Meta _meta;
        public virtual PessoaFactory SetarMeta(Meta meta)
        {
            _meta = meta;
            return this;
        }

        /// <summary>
        /// The cashback-donation flag, segmentation and service credits reach every non-consumer
        /// branch.
        /// </summary>
        private bool _podeReceberDoacaoCashback;
        public virtual PessoaFactory SetarPodeReceberDoacaoCashback(bool podeReceberDoacaoCashback)
        {
            this._podeReceberDoacaoCashback = podeReceberDoacaoCashback;
            return this;
        }
        #region CFop Eletronica
        /// <summary>
        /// The operation indicator is passed to every non-consumer constructor, not only to the
        /// electronic-invoice related ones.
        /// </summary>
        private IndicadorOperacaoConsumidorFinal _indicadorOperacao;

        public virtual PessoaFactory SetarIndicadorOperacao(IndicadorOperacaoConsumidorFinal indicadorOperacao)
        {
            _indicadorOperacao = indicadorOperacao;
            return this;
        }

        #endregion

        private bool _isEcommerce;

        /// <summary>
        /// The do-not-protest flag reaches all non-consumer constructors and defaults to false.
        /// </summary>
        private bool _naoProtestar;
        public virtual PessoaFactory SetarNaoProtestar(bool naoProtestar)
        {
            _naoProtestar = naoProtestar;
            return this;
        }
        /// <summary>
        /// Resolves the stored state into exactly one Pessoa subtype and returns it. No field is
        /// validated as required, so a missing name or CPF reaches the constructor as null. Calling
        /// Criar twice on the same factory builds two separate objects from the same state.
        /// </summary>
        public virtual Pessoa Criar()
        {
            Pessoa pessoa;
            // The consumer check runs first, so a consumer flag wins even when a CNPJ, a foreign
            // id or a RamoAtividade is also set.
            if (_consumidor)
            {
                pessoa = Consumidor.Criar()
                    .ComNome(_nome)
                    .ComCarteira(_carteira)
                    .ComDocumento(_documento)
                    .Build();
            }
            else if (!HelperObject.IsNull(_ramoAtividade))
            {
                // A Sistema is built from the system code, the activity branch's Tipo and the
                // modules list before choosing between Matriz and Filial. This step relies on
                // _ramoAtividade being non-null, which the enclosing check guarantees.
                Sistema sistemaDto = FluentFactory<SistemaFactory>.Init().SetarCodigo(_sistema).SetarRamoAtividade(_ramoAtividade.Tipo).SetarModulosAdicionais(_modulosAdicionais).Criar();
                if (_matriz)
                {
                    pessoa = new Matriz(
                        this._nome, _classificacao, _naoProtestar, _cnpj, _ramoAtividade, _regimeTributario, _pontoDeVenda, _cnae, sistemaDto,
                        _autorizacaoEspecialSimplificada, _convenio, _administradoraCartao, _nomeFantasia, _nomeResponsavel, _suframa, _diaAcerto, _imagem, _imagemNfse, _imagemMarcaAgua, _transparenciaMarcaAgua,
                        _observacao, _carteira, _cliente, _fornecedor, _transportadora, _autorizacoes, _cpf, _camposPersonalizado, _registroMunicipal,
                        _farmacia, _incentivadorCultural, _regimeEspecialTributacao, _regimeApuracaoTributacao, _modulosAdicionais, _habilitadoMei, _iMendes, _localidadeDistrito, _seguradora, _segmentacao, _creditosServicos, _isProdutorRural, _idEntidade, _meta, _podeReceberDoacaoCashback, _indicadorOperacao, _isEcommerce, _naoPresencialOutros, _percentualFunrural,
                        Ativo, Versao, Id);
                }
                else
                {
                    // Filial receives exactly the same argument list as Matriz. The two paths
                    // differ only in the concrete type produced.
                    pessoa = new Filial(
                        this._nome, _classificacao, _naoProtestar, _cnpj, _ramoAtividade, _regimeTributario, _pontoDeVenda, _cnae, sistemaDto,
                        _autorizacaoEspecialSimplificada, _convenio, _administradoraCartao, _nomeFantasia, _nomeResponsavel, _suframa, _diaAcerto, _imagem, _imagemNfse, _imagemMarcaAgua, _transparenciaMarcaAgua,
                        _observacao, _carteira, _cliente, _fornecedor, _transportadora, _autorizacoes, _cpf, _camposPersonalizado, _registroMunicipal,
                        _farmacia, _incentivadorCultural, _regimeEspecialTributacao, _regimeApuracaoTributacao, _modulosAdicionais, _habilitadoMei, _iMendes, _localidadeDistrito, _seguradora, _segmentacao, _creditosServicos, _isProdutorRural, _idEntidade, _meta, _podeReceberDoacaoCashback, _indicadorOperacao, _isEcommerce, _naoPresencialOutros, _percentualFunrural,
                        Ativo, Versao, Id);
                }
            }
            else
            {
                // A CNPJ that is null, empty or whitespace counts as absent. Because SetarCNPJ
                // stores only 14-character results, a present value here has already passed that
                // length check.
                if (!string.IsNullOrWhiteSpace(_cnpj))
                {
                    pessoa = new Juridica(
                        this._nome, _classificacao, _naoProtestar, _cnpj, _convenio, _administradoraCartao, _nomeFantasia, _nomeResponsavel, _suframa, _diaAcerto, _imagem, _observacao,
                        _carteira, _cliente, _fornecedor, _transportadora, _cpf, _autorizacoes, _camposPersonalizado, _registroMunicipal, _seguradora, _segmentacao, _creditosServicos, _podeReceberDoacaoCashback, _indicadorOperacao, _percentualFunrural, Ativo, Versao, Id);
                }
                else
                {
                    // Estrangeiro is chosen only when no CNPJ was kept and the foreign id is
                    // non-blank. A CPF set alongside it is still passed to the Estrangeiro
                    // constructor.
                    if (!string.IsNullOrWhiteSpace(_idEstrangeiro))
                    {
                        pessoa = new Estrangeiro(
                            this._nome, _classificacao, _naoProtestar, _idEstrangeiro, _diaAcerto, _imagem, _observacao,
                            _carteira, _cliente, _fornecedor, _transportadora, _autorizacoes, _cpf, _camposPersonalizado, _segmentacao, _creditosServicos, _podeReceberDoacaoCashback, _indicadorOperacao, _percentualFunrural,
                            Ativo, Versao, Id);
                    }
                    else
                    {
                        // Fisica is the fallback when none of the earlier conditions match,
                        // including a factory with no setters called at all. In that case every
                        // field reaches the constructor with its default value.
                        pessoa = new Fisica(
                            this._nome, _classificacao, _naoProtestar, _cpf, _nomePai, _nomeMae, _genero, _raca, _deficiencia, _opcaoDeficiencia, _apelido, _conjuge,
                            _dataNascimento, _profissao, _naturalidade, _nacionalidade, _vendedor, _tecnico, _contabilista, _entregador, _farmaceutico, _prescritor, _paciente, _cnh, _numeroInscricaoTrabalhador, _carteiraTrabalhoPrevidenciaSocial, _cartaoNacionalSaude,
                            _rg, _carteira, _cliente, _fornecedor, _transportadora, _diaAcerto, _imagem, _observacao, _frentista, _autorizacoes, _camposPersonalizado, _pessoasAutorizadas, _colaboradorIndustria, _segmentacao, _creditosServicos, _podeReceberDoacaoCashback, _indicadorOperacao, _percentualFunrural, _registroMunicipalFisica,
                            Ativo, Versao, Id);
                    }
                }
            }
            // The declared type is Pessoa. Callers that need subtype members must check the
            // runtime type, which depends on the branch taken above.
            return pessoa;
        }
    }
}
