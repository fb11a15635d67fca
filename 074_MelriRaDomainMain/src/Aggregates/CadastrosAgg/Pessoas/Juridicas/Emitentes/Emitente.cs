/*
 * Represents a company that issues documents, such as a head office or a branch, on top of the
 * inherited legal-entity data, and adds its fiscal configuration: tax regime, activity, point of
 * sale, CNAE, modules and MEI status. The constructor checks the required contact and fiscal data
 * and normalizes empty inputs to null. Other methods derive default tax-situation codes and the
 * CRT from the stored regime. Two rebuild methods merge habilitation data into a new Matriz or
 * Filial that keeps this instance's Id and Versao. PessoaProxy flattens the entity into a proxy
 * for callers outside the aggregate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;
using System.Diagnostics.CodeAnalysis;
using MelriRa.Infrastructure.Crosscutting.Model.EnderecosEletronico;
using MelriRa.Infrastructure.Crosscutting.Model.Telefones;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.PontoDeVenda;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes
{
    /// <summary>
    /// Abstract base for the Matriz and Filial types built by the rebuild methods below; almost
    /// every property has a protected setter, so changes come from those constructors or from
    /// SetarRegimeTributario.
    /// </summary>
    public abstract class Emitente : Juridica
    {
        /// <summary>
        /// The base constructor runs first with the shared identity, contact and audit arguments,
        /// then the assertions below run, so a failing assertion throws after the inherited state
        /// is already set; the remaining arguments are stored only when every assertion passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Emitente(string nome, Classificacao classificacao, bool naoProtestar, string cnpj, RamoAtividade ramoAtividade,
            RegimeTributario regimeTributario,
            PontoDeVenda pontoDeVenda,
            string cnae, string autorizacaoEspecialSimplificada, Convenio convenio = null,
            AdministradoraCartao administradoraCartao = null, string nomeFantasia = null, string nomeDoResponsavel = null,
            string suframa = null, int diaAcerto = 0, byte[] imagem = null,
            byte[] imagemNfse = null,
            byte[] imagemMarcaAgua = null,
            int transparenciaMarcaAgua = 0,
            string observacao = null, Carteira carteira = null, Cliente cliente = null, Fornecedor fornecedor = null,
            Transportadora transportadora = null,
            IEnumerable<Autorizacao> autorizacoes = null, string cpf = null,
            IEnumerable<ICampoPersonalizado> camposPersonalizado = null,
            string registroMunicipal = null, Sistema sistema = null, bool isMatriz = false, Farmacia farmacia = null,
            bool incentivadorCultural = false,
            RegimeEspecialTributacao regimeEspecialTributacao = RegimeEspecialTributacao.Nenhum, int regimeApuracaoTributacao = 0,
            IEnumerable<int> modulosAdicionais = null,
            bool habilitadoMei = false,
            IMendes iMendes = null,
            LocalidadeDistrito localidadeDistrito = LocalidadeDistrito.Nenhum,
            Seguradora seguradora = null,
            Segmentacao segmentacao = null,
            IEnumerable<CreditoServico> creditosServicos = null,
            bool isProdutorRural = false,
            int idEntidade = 0,
            Meta meta = null,
            bool podeReceberDoacaoCashback = false,
            IndicadorOperacaoConsumidorFinal indicadorOperacao = null,
            bool isEcommerce = false,
            bool naoPresencialOutros = false,
            decimal percentualFunrural = 0,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId())
            : base(nome, classificacao, naoProtestar, cnpj, convenio, administradoraCartao,
                nomeFantasia, nomeDoResponsavel, suframa, diaAcerto, imagem, observacao,
                carteira, cliente, fornecedor, transportadora, cpf, autorizacoes, camposPersonalizado, registroMunicipal,
                seguradora, segmentacao, creditosServicos, podeReceberDoacaoCashback, indicadorOperacao, percentualFunrural,
                ativo,
                versao, id)
        {
            // Principal address is required only when a card administrator is given: with
            // administradoraCartao non-null and carteira null, or a carteira without
            // EnderecoPrincipal, this throws; with administradoraCartao null it passes even if
            // carteira is null.
            AssertionConcern.AssertArgumentFalse(!HelperObject.IsNull(administradoraCartao) &&
                                                 (HelperObject.IsNull(carteira) || HelperObject.IsNull(carteira.EnderecoPrincipal)),
                "O endereço principal do emitente não foi informado.");
            // Unlike the address rule, this has no condition, so a null carteira always fails here
            // unless the address check above has already thrown.
            AssertionConcern.AssertArgumentFalse(
                HelperObject.IsNull(carteira) || HelperObject.IsNull(carteira.EmailPrincipal),
                "O endereço eletrônico tipo e-mail principal não foi informado.");
            // A principal phone is likewise always required, which means every validated emitente
            // has a carteira holding both a principal e-mail and a principal phone.
            AssertionConcern.AssertArgumentFalse(HelperObject.IsNull(carteira) || HelperObject.IsNull(carteira.TelefonePrincipal),
                "O telefone principal não foi informado.");

            // GetType().Name puts the concrete subclass name, for example Matriz or Filial, into
            // the message rather than Emitente.
            AssertionConcern.AssertArgumentNotNull(ramoAtividade, string.Format(Messages.exception_NaoPodeSerNulo, "RamoAtividade", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(regimeTributario, string.Format(Messages.exception_NaoPodeSerNulo, "RegimeTributario", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(pontoDeVenda, string.Format(Messages.exception_NaoPodeSerNulo, "PontoDeVenda", GetType().Name));
            // Minimum length 1 rejects an empty CNAE; there is no upper limit.
            AssertionConcern.AssertArgumentLength(cnae, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "CNAE", GetType().Name));

            // Null and empty arrays both end as null, so the property never holds a zero-length
            // array; for example, passing new byte[0] stores null.
            ImagemNfse = imagemNfse ?? new byte[0];
            if (ImagemNfse.Length == 0)
            {
                ImagemNfse = null;
            }

            // Same normalization as ImagemNfse: an absent watermark is always stored as null.
            ImagemMarcaAgua = imagemMarcaAgua ?? new byte[0];
            if (ImagemMarcaAgua.Length == 0)
            {
                ImagemMarcaAgua = null;
            }

            // Stored as given, with no range check in this constructor.
            TransparenciaMarcaAgua = transparenciaMarcaAgua;

            RegimeTributario = regimeTributario;
            PontoDeVenda = pontoDeVenda;
            CNAE = cnae;
            Sistema = sistema;

            // Passes the fixed label "Emitente" to the inherited AdicionarInformacaoPesquisa after
            // the base constructor has run.
            AdicionarInformacaoPesquisa("Emitente");

            RamoAtividade = ramoAtividade;
            Farmacia = farmacia;
            // The readonly backing field can only be set here; the parameterless constructor
            // leaves it false.
            this.isMatriz = isMatriz;
            IncentivadorCultural = incentivadorCultural;
            RegimeEspecialTributacao = regimeEspecialTributacao;
            RegimeApuracaoTributacao = regimeApuracaoTributacao;

            // Follows the same convention as the images: a null or empty module list is stored as
            // null, never as an empty sequence.
            var modulosAdicionaisLista = modulosAdicionais.ToListEmptyWhenNull();
            ModulosAdicionais = modulosAdicionaisLista.Any() ? modulosAdicionaisLista : null;
            // The MEI object exists only when the flag is true; otherwise it is null, which
            // ObterHabilitadoMEI reports as false.
            MicroempreendedorIndividual = habilitadoMei ? MicroempreendedorIndividual.Criar() : null;

            AutorizacaoEspecialSimplificada = autorizacaoEspecialSimplificada;

            IMendes = iMendes;

            LocalidadeDistrito = localidadeDistrito;

            IsProdutorRural = isProdutorRural;

            IsEcommerce = isEcommerce;

            NaoPresencialOutros = naoPresencialOutros;

            IdEntidade = idEntidade;

            Meta = meta;
        }

        /// <summary>
        /// Runs no assertions and sets nothing, so every property keeps its default: nulls, zeros
        /// and a false isMatriz.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Emitente()
        {
        }

        #region [ Propriedades ]

        /// <summary>
        /// Virtual properties with protected setters; in this class they are written only by the
        /// validating constructor, except RegimeTributario, which SetarRegimeTributario can also
        /// change.
        /// </summary>
        public virtual RamoAtividade RamoAtividade { get; protected set; }
        public virtual RegimeTributario RegimeTributario { get; protected set; }
        public virtual string CNAE { get; protected set; }
        public virtual Sistema Sistema { get; protected set; }
        public virtual PontoDeVenda PontoDeVenda { get; protected set; }
        public virtual Farmacia Farmacia { get; protected set; }
        public virtual bool IncentivadorCultural { get; protected set; }
        public virtual bool IsProdutorRural { get; protected set; }
        public virtual bool IsEcommerce { get; protected set; }
        public virtual bool NaoPresencialOutros { get; protected set; }
        public virtual RegimeEspecialTributacao RegimeEspecialTributacao { get; protected set; }
        public virtual int RegimeApuracaoTributacao { get; protected set; }
        public virtual IEnumerable<int> ModulosAdicionais { get; protected set; }
        public virtual MicroempreendedorIndividual MicroempreendedorIndividual { get; protected set; }
        public virtual string AutorizacaoEspecialSimplificada { get; protected set; }
        /// <summary>
        /// Read only through the private IsMatriz property, which feeds SetarIsMatriz in
        /// PessoaProxy.
        /// </summary>
        readonly bool isMatriz;

        private bool IsMatriz
        {
            get { return isMatriz; }
        }

        /// <summary>
        /// Reads the property once into a local and maps a missing MEI object to false; otherwise
        /// it returns the object's own Habilitado flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool ObterHabilitadoMEI()
        {
            var microempreendedorIndividual = MicroempreendedorIndividual;
            if (microempreendedorIndividual == null)
            {
                return false;
            }

            return microempreendedorIndividual.Habilitado;
        }
        public virtual IMendes IMendes { get; protected set; }
        public virtual LocalidadeDistrito LocalidadeDistrito { get; protected set; }
        public virtual int IdEntidade { get; protected set; }
        public virtual int TransparenciaMarcaAgua { get; protected set; }

        /// <summary>
        /// RegimeNormal, or any type that derives from it, yields code 40; any other regime yields
        /// code 102, and so does a null RegimeTributario, because "is" is false for null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ISituacaoTributaria ObterSituacaoTributariaCadastroInicial()
        {
            return this.RegimeTributario is RegimeNormal
                ? SituacaoTributariaValueObjectService.ObterPorCodigo(40)
                : SituacaoTributariaValueObjectService.ObterPorCodigo(102);
        }

        /// <summary>
        /// Always returns the entry for code 410, whatever this emitente's regime or other state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ISituacaoTributariaReformaTributaria ObterSituacaoTributariaReformaTributariaCadastroInicial()
        {
            return CSTIBSCBSValueObjectService.ObterCSTIBSCBSPorCodigo(410);

        }

        /// <summary>
        /// Any of the three Simples Nacional types yields code 900; every other regime, including a
        /// null one, falls through to code 90.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ISituacaoTributaria ObterSituacaoTributariaItemFinanceiro()
        {
            if (RegimeTributario is SimplesNacional || RegimeTributario is SimplesNacionalMei || RegimeTributario is SimplesNacionalMe)
            {
                return
                    SituacaoTributariaValueObjectService.ObterPorCodigo(900);
            }

            return SituacaoTributariaValueObjectService.ObterPorCodigo(90);
        }

        /// <summary>
        /// Null when no image was supplied or the supplied array was empty, as normalized by the
        /// constructor.
        /// </summary>
        public virtual byte[] ImagemNfse { get; protected set; }
        public virtual byte[] ImagemMarcaAgua { get; protected set; }

        #endregion

        #region [ Metodos ]

        /// <summary>
        /// Assigns without validation, so unlike the constructor it accepts null; RetornarCrt and
        /// the situation methods handle a null regime.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarRegimeTributario(RegimeTributario regimeTributario)
        {
            this.RegimeTributario = regimeTributario;
        }

        public virtual Meta Meta { get; protected set; }

        /// <summary>
        /// Builds a new emitente instead of changing this one. Nome, NaoProtestar, RamoAtividade,
        /// PontoDeVenda, Sistema, ModulosAdicionais and the MEI flag come from empresaHabilitacao;
        /// all other values, including Id and Versao, come from this instance. The new object goes
        /// through the full validating constructor, so it can throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Emitente AtualizarEmitente(Emitente empresaHabilitacao)
        {
            Emitente emitenteAtualizado = null;
            // The concrete type follows the argument, not this instance: a Matriz argument
            // produces a Matriz, and any other emitente produces a Filial.
            if (!(empresaHabilitacao is Matriz))
            {
                // ObterHabilitadoMEI is called on the argument, so an argument without a MEI
                // object gives the new Filial habilitadoMei false and therefore no
                // MicroempreendedorIndividual.
                emitenteAtualizado = new Filial(empresaHabilitacao.Nome, Classificacao, empresaHabilitacao.NaoProtestar, Cnpj,
                    empresaHabilitacao.RamoAtividade,
                    RegimeTributario,
                    empresaHabilitacao.PontoDeVenda,
                    CNAE,
                    empresaHabilitacao.Sistema,
                    AutorizacaoEspecialSimplificada,
                    Convenio,
                    AdministradoraCartao,
                    NomeFantasia,
                    NomeDoResponsavel,
                    Suframa,
                    DiaAcerto,
                    Imagem,
                    ImagemNfse,
                    ImagemMarcaAgua,
                    TransparenciaMarcaAgua,
                    Observacao,
                    Carteira,
                    Cliente,
                    Fornecedor,
                    Transportadora,
                    Autorizacoes,
                    Cpf,
                    CamposPersonalizado,
                    RegistroMunicipal,
                    Farmacia,
                    IncentivadorCultural,
                    RegimeEspecialTributacao,
                    RegimeApuracaoTributacao,
                    empresaHabilitacao.ModulosAdicionais,
                    empresaHabilitacao.ObterHabilitadoMEI(),
                    IMendes,
                    LocalidadeDistrito,
                    Seguradora,
                    Segmentacao,
                    this.CreditosServicos,
                    IsProdutorRural,
                    IdEntidade,
                    Meta,
                    PodeReceberDoacaoCashback,
                    IndicadorOperacao,
                    IsEcommerce,
                    NaoPresencialOutros,
                    PercentualFunrural,
                    Ativo,
                    Versao,
                    Id);
            }
            else
            {
                // Receives the same arguments as the Filial branch; only the constructed type
                // differs.
                emitenteAtualizado = new Matriz(empresaHabilitacao.Nome, Classificacao, empresaHabilitacao.NaoProtestar, Cnpj,
                    empresaHabilitacao.RamoAtividade,
                    RegimeTributario,
                    empresaHabilitacao.PontoDeVenda,
                    CNAE,
                    empresaHabilitacao.Sistema,
                    AutorizacaoEspecialSimplificada,
                    Convenio,
                    AdministradoraCartao,
                    NomeFantasia,
                    NomeDoResponsavel,
                    Suframa,
                    DiaAcerto,
                    Imagem,
                    ImagemNfse,
                    ImagemMarcaAgua,
                    TransparenciaMarcaAgua,
                    Observacao,
                    Carteira,
                    Cliente,
                    Fornecedor,
                    Transportadora,
                    Autorizacoes,
                    Cpf,
                    CamposPersonalizado,
                    RegistroMunicipal,
                    Farmacia,
                    IncentivadorCultural,
                    RegimeEspecialTributacao,
                    RegimeApuracaoTributacao,
                    empresaHabilitacao.ModulosAdicionais,
                    empresaHabilitacao.ObterHabilitadoMEI(),
                    IMendes,
                    LocalidadeDistrito,
                    Seguradora,
                    Segmentacao,
                    this.CreditosServicos,
                    IsProdutorRural,
                    IdEntidade,
                    Meta,
                    PodeReceberDoacaoCashback,
                    IndicadorOperacao,
                    IsEcommerce,
                    NaoPresencialOutros,
                    PercentualFunrural,
                    Ativo,
                    Versao,
                    Id);
            }

            // The constructor checks above ran against this instance's Carteira; only afterwards
            // is the incoming carteira merged into the new emitente's carteira.
            emitenteAtualizado.Carteira.Atualizar(empresaHabilitacao.Carteira);

            return emitenteAtualizado;
        }

        /// <summary>
        /// Always returns a Matriz, whatever the runtime type of this instance. It combines the
        /// habilitation's head-office identity and module list with this instance's remaining
        /// settings, Id and Versao.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Emitente AtualizarMatrizDaBase(AuxiliaresAgg.Habilitacao habilitacao)
        {
            Matriz matrizHabilitada = habilitacao.Matriz;

            // Takes only the module codes from the habilitation file; an empty result later
            // becomes a null ModulosAdicionais in the constructor.
            var modulos = habilitacao.DadosArquivoHabilitacao.Modulos.Select(x => x.Codigo).ToListEmptyWhenNull();

            // The list is passed to AdicionarModulosDependentes before the Matriz is built, so
            // anything that call adds to it is included in the new ModulosAdicionais.
            habilitacao.AdicionarModulosDependentes(modulos);

            // Rebuilds the carteira. The principal address and the IE come from the habilitated
            // head office; every other contact, link, vehicle and set comes from this instance's
            // current carteira.
            var carteira = FluentFactory<CarteiraFactory>.Init()
                    .SetarEnderecoPrincipal(matrizHabilitada.Carteira.EnderecoPrincipal)
                    .SetarEnderecoCobranca(Carteira.EnderecoCobranca)
                    .SetarEnderecoOrcamento(Carteira.EnderecoOrcamento)
                    .AdicionarEnderecosEntrega(Carteira.EnderecosEntrega)
                    .SetarTelefonePrincipal(Carteira.TelefonePrincipal)
                    .SetarTelefoneComercial(Carteira.TelefoneComercial)
                    .SetarTelefoneFax(Carteira.TelefoneFax)
                    .SetarTelefoneResidencial(Carteira.TelefoneResidencial)
                    .SetarTelefoneWhatsApp(Carteira.TelefoneWhatsApp)
                    .AdicionarCelulares(Carteira.Celulares)
                    .SetarEmailPrincipal(Carteira.EmailPrincipal)
                    .SetarEmailCobranca(Carteira.EmailCobranca)
                    .SetarEmailComercial(Carteira.EmailComercial)
                    .SetarEmailOrcamento(Carteira.EmailOrcamento)
                    .AdicionarEmailsNfe(Carteira.EmailsNfe)
                    .AdicionarEmailsOrcamento(Carteira.EmailsOrcamento)
                    .AdicionarEmailsPedidoVenda(Carteira.EmailsPedidoVenda)
                    .AdicionarEmailsOrdemServico(Carteira.EmailsOrdemServico)
                    .AdicionarEmailsPedidoCompra(Carteira.EmailsPedidoCompra)
                    .SetarSite(Carteira.Site)
                    .SetarFacebook(Carteira.Facebook)
                    .SetarGooglePlus(Carteira.GooglePlus)
                    .SetarTwitter(Carteira.Twitter)
                    .SetarLinkedIn(Carteira.LinkedIn)
                    .AdicionarVeiculos(Carteira.Veiculos)
                    .AdicionarConjuntos(Carteira.Conjuntos)
                    .SetarIE(FluentFactory<IEFactory>.Init()
                        .SetarNumero(matrizHabilitada.Carteira.Ie?.Numero ?? "ISENTO")
                        .SetarUf(matrizHabilitada.Carteira.EnderecoPrincipalNacional.Municipio.Uf)
                        .Criar())
                    .SetarCadastroEspecificoINSS(Carteira.CadastroEspecificoInss)
                    .SetarRntrc(Carteira.RNTRC)
                    .Criar();

            // Name, NaoProtestar, Cnpj, RamoAtividade, PontoDeVenda, CNAE, Sistema, Cpf and
            // RegistroMunicipal come from the habilitated head office, and the MEI flag comes from
            // the file data; RegimeTributario and the other settings stay as they are on this
            // instance.
            var emitente = new Matriz(matrizHabilitada.Nome, Classificacao, matrizHabilitada.NaoProtestar, matrizHabilitada.Cnpj,
                matrizHabilitada.RamoAtividade,
                RegimeTributario,
                matrizHabilitada.PontoDeVenda,
                matrizHabilitada.CNAE,
                matrizHabilitada.Sistema,
                AutorizacaoEspecialSimplificada,
                Convenio,
                AdministradoraCartao,
                NomeFantasia,
                NomeDoResponsavel,
                Suframa,
                DiaAcerto,
                Imagem,
                ImagemNfse,
                ImagemMarcaAgua,
                TransparenciaMarcaAgua,
                Observacao,
                carteira,
                Cliente,
                Fornecedor,
                Transportadora,
                Autorizacoes,
                matrizHabilitada.Cpf,
                CamposPersonalizado,
                matrizHabilitada.RegistroMunicipal,
                Farmacia,
                IncentivadorCultural,
                RegimeEspecialTributacao,
                RegimeApuracaoTributacao,
                modulos,
                habilitacao.DadosArquivoHabilitacao.Matriz.HabilitadoMEI,
                IMendes,
                LocalidadeDistrito,
                Seguradora,
                Segmentacao,
                CreditosServicos,
                IsProdutorRural,
                IdEntidade,
                Meta,
                PodeReceberDoacaoCashback,
                IndicadorOperacao,
                IsEcommerce,
                NaoPresencialOutros,
                PercentualFunrural,
                Ativo, Versao, Id);

            return emitente;
        }
        /// <summary>
        /// Builds a new proxy on each read, marked as a legal person, with the Id as a string,
        /// lists of e-mail addresses and phone numbers projected from the carteira, and the MEI
        /// flag taken from ObterHabilitadoMEI.
        /// </summary>
        public override IPessoaProxy PessoaProxy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return FluentFactory<PessoaProxyFactory>.Init()
                    .SetarTipoPessoa(TipoPessoa.Juridico)
                    .SetarId(Id.ToString())
                    .SetarNome(Nome)
                    .SetarNomeFantasia(NomeFantasia)
                    .SetarCnpj(Cnpj)
                    .SetarCpf(Cpf)
                    .SetarIe(Carteira.Ie?.Numero)
                    .SetarSuframa(Suframa)
                    .SetarRegistroMunicipal(RegistroMunicipal)
                    .SetarCnae(CNAE)
                    .SetarRegimeTributario(RegimeTributario)
                    .SetarRamoAtividade(RamoAtividade)
                    .SetarIsMatriz(IsMatriz)
                    .SetarPontoDeVenda(PontoDeVenda)
                    .SetarClassificacao(Classificacao)
                    .SetarIndicadorOperacaoConsumidorFinal(IndicadorOperacaoConsumidorFinal)
                    .SetarIndicadorIeDestinatario(IndicadorIeDestinatario)
                    .SetarEnderecoPrincipal(Carteira?.EnderecoPrincipalProxy)
                    .SetarEnderecoEntrega(Carteira?.EnderecoEntregaProxy)
                    .SetarTelefonePrincipal(Carteira?.TelefonePrincipal?.Numero)
                    .SetarTelefoneWhatsApp(Carteira?.TelefoneWhatsApp?.Numero)
                    .SetarEmailPrincipal(Carteira?.EmailPrincipal?.Endereco)
                    .SetarEmailOrcamento(Carteira?.EmailOrcamento?.Endereco)
                    .SetarEmailsNfe(Carteira?.EmailsNfe?.Select(email => email.Endereco))
                    .SetarEmailsOrcamento(Carteira?.EmailsOrcamento?.Select(email => email.Endereco))
                    .SetarEmailsPedidoVenda(Carteira?.EmailsPedidoVenda?.Select(email => email.Endereco))
                    .SetarEmailsOrdemServico(Carteira?.EmailsOrdemServico?.Select(email => email.Endereco))
                    .SetarEmailsPedidoCompra(Carteira?.EmailsPedidoCompra?.Select(email => email.Endereco))
                    .SetarCelulares(Carteira?.Celulares?.Select(numero => numero.Numero))
                    .SetarHabilitadoMei(ObterHabilitadoMEI())
                    .SetarSitePrincipal(Carteira?.Site?.Endereco)
                    .SetarCliente(ClienteProxy)
                    .SetarNaoProtestar(NaoProtestar)
                    .SetarPercentualFunrural(PercentualFunrural)
                    .Criar();
            }
        }
        #endregion

        /// <summary>
        /// Returns 1 for SimplesNacionalMe, or when RegimeTributario is null; otherwise it returns
        /// the regime's own Codigo. For example, a regime whose Codigo is 3 returns 3, and a
        /// SimplesNacionalMe returns 1 whatever its Codigo is.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int RetornarCrt()
        {
            if (RegimeTributario != null && HelperObject.Is<Infrastructure.Crosscutting.Model.RegimesTributario.SimplesNacionalMe>(RegimeTributario))
            {
                return 1;
            }

            return RegimeTributario?.Codigo ?? 1;
        }
    }


}
