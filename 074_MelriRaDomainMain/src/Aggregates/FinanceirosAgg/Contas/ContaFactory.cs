/*
 * Collects the settings of a financial account through chainable Setar methods and builds one of
 * three account types in Criar. Each setter stores its argument in a private field and returns the
 * same factory, so calls can come in any order. A repeated call to the same setter overwrites the
 * earlier value. SetarBanco is the one setter that does more than store: it resolves a bank from
 * an id through BancoValueObjectService. Criar then chooses the type from the shared state: no
 * bank gives a plain Conta, a bank with the boleto flag gives AgenciaBoleto, and a bank without it
 * gives Agencia. Fields that were never set reach the constructors with their default values.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadeArquivo;
using MelriRa.Infrastructure.Crosscutting.Model.IdentificacoesAceite;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.LayoutsArquivo;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Bancos.Solucoes;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas
{
    /// <summary>
    /// The instance is mutable and keeps its fields after Criar. Reusing one factory for a second
    /// account therefore carries over every value set for the first, unless that value is set
    /// again. Ativo, Versao and Id, passed to every constructor in Criar, are not declared in this
    /// class; they are inherited through FactoryEntityBase.
    /// </summary>
    public class ContaFactory : FactoryEntityBase<ContaFactory>
    {
        #region Properties

        /// <summary>
        /// Holds the bank resolved by SetarBanco. It stays null until that call, and it is also
        /// null when the lookup result is not a Banco. A null here is what makes Criar return a
        /// plain Conta.
        /// </summary>
        private Banco _banco;
        private string _beneficiario;
        /// <summary>
        /// Decides between AgenciaBoleto and Agencia in Criar, but only once a bank is present;
        /// without a bank this flag has no effect. It defaults to false, so Agencia is built unless
        /// SetarBoleto(true) was called.
        /// </summary>
        private bool _boleto;
        private Carteira _carteira;
        private string _codigoCedente;
        private string _codigoContabil;
        private string _convenio;
        private string _contrato;
        private string _descricao;
        /// <summary>
        /// Day counts such as this one are read only by the AgenciaBoleto branch. When left unset
        /// they reach the constructor as 0.
        /// </summary>
        private int _diasAntesVencimentoParaAplicarDesconto;
        private int _diasIniciarCobrancaDaMulta;
        private int _diasIniciarCobrancaDeJuro;
        /// <summary>
        /// Paired with _primeiraInstrucao; likewise _diasSegundaInstrucao goes with
        /// _segundaInstrucao. All four values are passed only to AgenciaBoleto.
        /// </summary>
        private int _diasPrimeiraInstrucao;
        private int _diasSegundaInstrucao;
        private string _digitoAgencia;
        private string _digitoCodigoCedente;
        private string _digitoConta;
        private EspecieTitulo _especieTitulo;
        private FinalidadeArquivoRemessaRetorno _finalidadeArquivoRemessaRetorno;
        private FormaCadastramento _formaCadastramento;
        private IdentificacaoAceiteNaoAceite _identificacaoAceiteNaoAceite;
        private LayoutArquivoRemessaRetorno _layoutArquivoRemessaRetorno;
        private string _localPagamento;
        /// <summary>
        /// Agency and account number and digit fields reach both Agencia and AgenciaBoleto. They
        /// are dropped when no bank is set.
        /// </summary>
        private string _numeroAgencia;
        private string _numeroConta;
        private string _operacao;
        private string _outrasInstrucoes;
        /// <summary>
        /// The three percentages are decimals used only for boleto accounts. Nothing here checks
        /// their range, so any value set, negative included, is passed on unchanged.
        /// </summary>
        private decimal _percentualDesconto;
        private decimal _percentualJuroMensal;
        private decimal _percentualMulta;
        private Instrucao _primeiraInstrucao;
        private Instrucao _segundaInstrucao;
        /// <summary>
        /// Stored as a long and passed only to AgenciaBoleto. When SetarSequenciaInicialNossoNumero
        /// is never called, it is 0.
        /// </summary>
        private long _sequenciaInicialNossoNumero;
        private Solucao _solucao;
        private TipoCobranca _tipoCobranca;
        private TipoDistribuicao _tipoDistribuicao;
        private TipoEmissao _tipoEmissao;
        private TipoTransmissao _tipoTransmissao;
        /// <summary>
        /// Filled by SetarIdContaDePagar and passed only to AgenciaBoleto.
        /// </summary>
        private string _idContaDePagar;
        private string _diretorioArquivoRemessa;
        private string _diretorioArquivoRetorno;
        /// <summary>
        /// Without SetarDataUltimaRemessa this stays default(DateTime), which is DateTime.MinValue,
        /// when it reaches AgenciaBoleto.
        /// </summary>
        private DateTime _dataUltimaRemessa;
        /// <summary>
        /// Together with _sequenciaRemessaDiaria below, this is passed to AgenciaBoleto in the
        /// reverse order of these declarations. The daily sequence goes first, so keep that order
        /// when editing the call.
        /// </summary>
        private int _numeroSequencialArquivo;
        private int _sequenciaRemessaDiaria;
        private bool _mostrarComprovanteEntrega;
        private bool _formatoCarne;
        /// <summary>
        /// The bank CNPJ and address are the only bank details besides _banco that reach Agencia.
        /// AgenciaBoleto receives them too.
        /// </summary>
        private string _cnpjBanco;
        private Endereco _enderecoBanco;
        private string _codigoExclusivoBanese;
        /// <summary>
        /// The last three fields are filled by SetarBancoPessoa, SetarPlanoConta and
        /// SetarCentroCusto, whose names differ from the field names. They are passed only to
        /// AgenciaBoleto.
        /// </summary>
        private string _codigoBancoPessoaReferencia;
        private string _codigoPlanoContaUnico;
        private string _codigoCentroCustoUnico;
        
        #endregion Properties

        #region Initialization

        /// <summary>
        /// Like every setter in this class, this stores the argument as given, with no validation
        /// or null check, and returns this so that calls can be chained. NoInlining keeps the JIT
        /// from inlining the method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDescricao(string descricao)
        {
            // The description, like the accounting code, is read by all three branches of Criar.
            _descricao = descricao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarCodigoContabil(string codigoContabil)
        {
            _codigoContabil = codigoContabil;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarNumeroAgencia(string numeroAgencia)
        {
            // Agency data only matters once a bank is set, because the plain Conta built without a
            // bank takes just the description and accounting code.
            _numeroAgencia = numeroAgencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDigitoAgencia(string digitoAgencia)
        {
            _digitoAgencia = digitoAgencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarNumeroConta(string numeroConta)
        {
            _numeroConta = numeroConta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDigitoConta(string digitoConta)
        {
            _digitoConta = digitoConta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarCodigoCedente(string codigoCedente)
        {
            _codigoCedente = codigoCedente;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDigitoCodigoCedente(string digitoCodigoCedente)
        {
            _digitoCodigoCedente = digitoCodigoCedente;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarOperacao(string operacao)
        {
            _operacao = operacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarConvenio(string convenio)
        {
            _convenio = convenio;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarContrato(string contrato)
        {
            _contrato = contrato;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDiasIniciarCobrancaDeJuro(int diasParaIniciarCobrancaDeJuro)
        {
            // Works as a pair with SetarPercentualJuroMensal. Both values only reach
            // AgenciaBoleto.
            _diasIniciarCobrancaDeJuro = diasParaIniciarCobrancaDeJuro;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarPercentualJuroMensal(decimal percentualJuroMensal)
        {
            _percentualJuroMensal = percentualJuroMensal;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDiasIniciarCobrancaDaMulta(int diasParaIniciarCobrancaDaMulta)
        {
            // Works as a pair with SetarPercentualMulta, just as the discount day count works with
            // SetarPercentualDesconto.
            _diasIniciarCobrancaDaMulta = diasParaIniciarCobrancaDaMulta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarPercentualMulta(decimal percentualMulta)
        {
            _percentualMulta = percentualMulta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDiasAntesVencimentoParaAplicarDesconto(int diasAntesVencimentoParaAplicarDesconto)
        {
            _diasAntesVencimentoParaAplicarDesconto = diasAntesVencimentoParaAplicarDesconto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarPercentualDesconto(decimal percentualDesconto)
        {
            _percentualDesconto = percentualDesconto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarMostrarComprovanteEntrega(bool mostrarComprovanteEntrega)
        {
            _mostrarComprovanteEntrega = mostrarComprovanteEntrega;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarLocalPagamento(string localPagamento)
        {
            _localPagamento = localPagamento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarIdentificacaoAceiteNaoAceite(IdentificacaoAceiteNaoAceite identificacaoAceiteNaoAceite)
        {
            _identificacaoAceiteNaoAceite = identificacaoAceiteNaoAceite;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarLayoutArquivoRemessaRetorno(LayoutArquivoRemessaRetorno layoutArquivoRemessaRetorno)
        {
            _layoutArquivoRemessaRetorno = layoutArquivoRemessaRetorno;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarFinalidadeArquivoRemessaRetorno(FinalidadeArquivoRemessaRetorno finalidadeArquivoRemessaRetorno)
        {
            _finalidadeArquivoRemessaRetorno = finalidadeArquivoRemessaRetorno;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarOutrasInstrucoes(string instrucoes)
        {
            // The parameter is named instrucoes, but it fills _outrasInstrucoes.
            _outrasInstrucoes = instrucoes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarPrimeiraInstrucao(Instrucao primeiraInstrucao)
        {
            // Each instruction has its own day count, set by SetarDiasPrimeiraInstrucao and
            // SetarDiasSegundaInstrucao. The two values are stored independently and nothing ties
            // them together.
            _primeiraInstrucao = primeiraInstrucao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDiasPrimeiraInstrucao(int diasPrimeiraInstrucao)
        {
            _diasPrimeiraInstrucao = diasPrimeiraInstrucao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarSegundaInstrucao(Instrucao segundaInstrucao)
        {
            _segundaInstrucao = segundaInstrucao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDiasSegundaInstrucao(int diasSegundaInstrucao)
        {
            _diasSegundaInstrucao = diasSegundaInstrucao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarTipoEmissao(TipoEmissao tipoEmissao)
        {
            _tipoEmissao = tipoEmissao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarTipoTransmissao(TipoTransmissao tipoTransmissao)
        {
            _tipoTransmissao = tipoTransmissao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarIdContaDePagar(string idConta)
        {
            // The parameter idConta fills _idContaDePagar.
            _idContaDePagar = idConta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarTipoDistribuicao(TipoDistribuicao tipoDistribuicao)
        {
            _tipoDistribuicao = tipoDistribuicao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarTipoCobranca(TipoCobranca tipoCobranca)
        {
            _tipoCobranca = tipoCobranca;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarFormaCadastramento(FormaCadastramento formaCadastramento)
        {
            _formaCadastramento = formaCadastramento;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarEspecieTitulo(EspecieTitulo especieTitulo)
        {
            _especieTitulo = especieTitulo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarCarteira(Carteira carteira)
        {
            _carteira = carteira;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarSolucao(Solucao solucao)
        {
            _solucao = solucao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarBanco(long idSequencial)
        {
            // Looks up the bank by its sequential id. The as cast turns any result that is not a
            // Banco into null, and a null result gives null as well. Either case leaves Criar
            // building a plain Conta. Calling this again replaces the earlier bank.
            _banco = (BancoValueObjectService.ObterBancoPorIdSequencial(idSequencial) as Banco);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarBoleto(bool boleto)
        {
            // Only has an effect when SetarBanco resolved a bank. The order of the two calls does
            // not matter, because Criar reads both fields at the end.
            _boleto = boleto;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarBeneficiario(string beneficiario)
        {
            _beneficiario = beneficiario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarSequenciaInicialNossoNumero(long sequenciaInicialNossoNumero)
        {
            _sequenciaInicialNossoNumero = sequenciaInicialNossoNumero;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDiretorioArquivoRemessa(string diretorioArquivoRemessa)
        {
            _diretorioArquivoRemessa = diretorioArquivoRemessa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDiretorioArquivoRetorno(string diretorioArquivoRetorno)
        {
            _diretorioArquivoRetorno = diretorioArquivoRetorno;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarDataUltimaRemessa(DateTime dataUltimaRemessa)
        {
            // This date, the daily sequence and the file sequence number are stored as given.
            // Nothing here compares or advances them.
            _dataUltimaRemessa = dataUltimaRemessa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarNumeroSequencialArquivo(int numeroSequencialArquivo)
        {
            _numeroSequencialArquivo = numeroSequencialArquivo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarSequenciaRemessaDiaria(int sequenciaRemessaDiaria)
        {
            _sequenciaRemessaDiaria = sequenciaRemessaDiaria;
            return this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarFormatoCarne(bool formatoCarne)
        {
            _formatoCarne = formatoCarne;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarCnpjBanco(string cnpjBanco)
        {
            _cnpjBanco = cnpjBanco;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarEnderecoBanco(Endereco enderecoBanco)
        {
            _enderecoBanco = enderecoBanco;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarCodigoExclusivoBanese(string codigoExclusivoBanese)
        {
            _codigoExclusivoBanese = codigoExclusivoBanese;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarBancoPessoa(string bancoPessoaReferencia)
        {
            // The parameter is a reference string stored in _codigoBancoPessoaReferencia; it is
            // not resolved here the way SetarBanco resolves a bank.
            _codigoBancoPessoaReferencia = bancoPessoaReferencia;
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarPlanoConta(string planoContaCodigoUnico)
        {
            // Stores the plan-of-accounts code in _codigoPlanoContaUnico. SetarCentroCusto below
            // fills _codigoCentroCustoUnico the same way.
            _codigoPlanoContaUnico = planoContaCodigoUnico;
            return this;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ContaFactory SetarCentroCusto(string centroCustoCodigoUnico)
        {
            _codigoCentroCustoUnico = centroCustoCodigoUnico;
            return this;
        }

        /// <summary>
        /// Reads the whole field state at the moment of the call, so the order of earlier setter
        /// calls does not matter. Only _banco and _boleto decide which type is returned. Every
        /// branch passes the inherited Ativo, Versao and Id last.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Conta Criar()
        {
            // Example: a factory given only SetarDescricao and SetarCodigoContabil never resolves
            // a bank, so this returns a Conta with those two values plus Ativo, Versao and Id.
            // Agency, boleto and bank-address fields are discarded in this case.
            if (_banco.IsNull())
                return new Conta(_descricao, _codigoContabil, Ativo, Versao, Id);

            // The arguments are positional, and many neighbours share a type (strings, ints,
            // decimals), so swapping two of them still compiles. The as cast yields null when the
            // resolved bank is a Banco but not a BancoBoleto. For example, SetarBanco with an id
            // whose lookup returns such a bank, followed by SetarBoleto(true), builds an
            // AgenciaBoleto whose bank argument is null.
            if (_boleto)
                return new AgenciaBoleto(_descricao, 
                    _codigoContabil, 
                    _numeroAgencia, 
                    _digitoAgencia, 
                    _numeroConta, 
                    _digitoConta, 
                    _banco as BancoBoleto, 
                    _codigoCedente, 
                    _digitoCodigoCedente,
                    _identificacaoAceiteNaoAceite,
                    _layoutArquivoRemessaRetorno,
                    _localPagamento,
                    _finalidadeArquivoRemessaRetorno,
                    _diretorioArquivoRemessa,
                    _diretorioArquivoRetorno,
                    _dataUltimaRemessa,
                    _sequenciaRemessaDiaria,
                    _numeroSequencialArquivo,
                    _operacao,
                    _convenio,
                    _contrato,
                    _diasIniciarCobrancaDeJuro,
                    _percentualJuroMensal,
                    _diasIniciarCobrancaDaMulta,
                    _percentualMulta,
                    _diasAntesVencimentoParaAplicarDesconto,
                    _percentualDesconto,
                    _outrasInstrucoes,
                    _diasPrimeiraInstrucao,
                    _diasSegundaInstrucao,
                    _primeiraInstrucao,
                    _segundaInstrucao,
                    _tipoEmissao,
                    _tipoTransmissao,
                    _idContaDePagar,
                    _tipoDistribuicao,
                    _tipoCobranca,
                    _formaCadastramento,
                    _especieTitulo,
                    _carteira,
                    _solucao,
                    _beneficiario,
                    _sequenciaInicialNossoNumero,
                    _mostrarComprovanteEntrega,
                    _formatoCarne,
                    _cnpjBanco,
                    _enderecoBanco,
                    _codigoExclusivoBanese,
                    _codigoBancoPessoaReferencia,
                    _codigoPlanoContaUnico,
                    _codigoCentroCustoUnico,
                    Ativo, 
                    Versao, 
                    Id);

            // Reached when a bank exists and _boleto is false. The bank is passed without a cast,
            // along with its CNPJ and address. Every boleto-only setting stored above is left out
            // of this account.
            return new Agencia(_descricao, _codigoContabil, _numeroAgencia, _digitoAgencia, _numeroConta, _digitoConta, _banco, _cnpjBanco, _enderecoBanco, Ativo, Versao, Id);
        }
        #endregion Initialization
    }
}
