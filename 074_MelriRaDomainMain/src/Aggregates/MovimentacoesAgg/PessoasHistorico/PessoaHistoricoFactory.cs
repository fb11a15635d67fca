/*
 * Collects the attributes of a person snapshot through chained setter calls and then builds one of
 * five history subtypes from them. Each Setar method only stores its argument in a private field
 * and returns the same instance, so calls can come in any order and may repeat, with the last
 * value winning. Criar reads the stored type and hands the matching subset of fields to that
 * subtype's constructor; fields a branch does not read are ignored. Fields never set keep their
 * type defaults (null, false, zero). The instance keeps all values after Criar, so reusing it
 * carries them into the next build.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using PontoDeVenda = MelriRa.Infrastructure.Crosscutting.Model.PontoDeVenda;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    /// <summary>
    /// Holds mutable fields with no synchronization, so sharing one instance across concurrent
    /// builds lets their setter calls overwrite each other's values.
    /// </summary>
    public class PessoaHistoricoFactory
    {
        /// <summary>
        /// Selects the branch in Criar; if SetarTipoPessoa is never called it holds the enum's
        /// default value, and Criar throws unless that value is one of the five handled cases.
        /// </summary>
        private TipoPessoa _tipoPessoa;
        /// <summary>
        /// Filled only through SetarPessoaReferencia, which parses a string; it is the first
        /// argument of every subtype constructor.
        /// </summary>
        private ObjectId _pessoaReferencia;
        /// <summary>
        /// Passed to all five branches, as are _classificacao and _documento.
        /// </summary>
        private string _nome;
        private Classificacao _classificacao;
        private string _nomeFantasia;
        /// <summary>
        /// Read only by the Fisica branch.
        /// </summary>
        private RG _rg;
        private string _ie;
        private string _suframa;
        private string _registroMunicipal;
        /// <summary>
        /// Read only by the Fisica branch, while _registroMunicipal goes to the Empresa and
        /// Juridica branches instead.
        /// </summary>
        private string _registroMunicipalFisica;
        /// <summary>
        /// Read only by the Empresa branch, as are _regimeTributario, _ramoAtividade, _isMatriz and
        /// _pontoDeVenda.
        /// </summary>
        private string _cnae;
        private RegimeTributario _regimeTributario;
        /// <summary>
        /// Read by every branch except Consumidor, which receives only _indicadorIeDestinatario.
        /// </summary>
        private IndicadorOperacaoConsumidorFinal _indicadorOperacaoConsumidorFinal;
        private IndicadorIeDestinatario _indicadorIeDestinatario;
        private EnderecoHistorico _enderecoPrincipal;
        /// <summary>
        /// The delivery address goes to every branch except Consumidor, which takes only the main
        /// address.
        /// </summary>
        private EnderecoHistorico _enderecoEntrega;
        private string _telefonePrincipal;
        private string _telefoneWhatsApp;
        private string _emailPrincipal;
        /// <summary>
        /// Single-address value passed to Fisica, Juridica, Estrangeiro and Consumidor; Empresa
        /// receives only the _emailsOrcamento list.
        /// </summary>
        private string _emailOrcamento;
        /// <summary>
        /// The five e-mail lists are passed to every branch except Consumidor, and the setters
        /// store the caller's sequence reference as given.
        /// </summary>
        private IEnumerable<string> _emailsNfe;
        private IEnumerable<string> _emailsOrcamento;
        private IEnumerable<string> _emailsPedidoVenda;
        private IEnumerable<string> _emailsOrdemServico;
        private IEnumerable<string> _emailsPedidoCompra;
        /// <summary>
        /// _vendedor and _tecnico are read only by the Fisica branch.
        /// </summary>
        private VendedorHistorico _vendedor;
        private TecnicoHistorico _tecnico;
        /// <summary>
        /// Passed to all five subtypes.
        /// </summary>
        private ClienteHistorico _clienteHistorico;
        private string _documento;
        private RamoAtividade _ramoAtividade;
        private bool _isMatriz;
        private PontoDeVenda _pontoDeVenda;
        /// <summary>
        /// Read only by the Fisica branch.
        /// </summary>
        private bool _transportadora;
        /// <summary>
        /// This field, _regimeEspecialTributacao and _regimeApuracaoTributacao are read only by the
        /// Empresa branch.
        /// </summary>
        private bool _incentivadorCultural;
        private RegimeEspecialTributacao _regimeEspecialTributacao;
        private int _regimeApuracaoTributacao;
        /// <summary>
        /// Passed to every branch except Consumidor.
        /// </summary>
        private IEnumerable<string> _celulares;
        /// <summary>
        /// _convenioHistorico and _administradoraCartaoHistorico are read only by the Juridica
        /// branch.
        /// </summary>
        private ConvenioHistorico _convenioHistorico;
        private AdministradoraCartaoHistorico _administradoraCartaoHistorico;
        /// <summary>
        /// Passed to every branch except Consumidor.
        /// </summary>
        private string _rntrc;
        /// <summary>
        /// Passed to every branch except Consumidor; stays 0 when SetarPercentualFunrural is never
        /// called.
        /// </summary>
        private decimal _percentualFunrural;
        /// <summary>
        /// _habilitadoMei, _localidadeDistrito, _sitePrincipal and _idEntidade are read only by the
        /// Empresa branch.
        /// </summary>
        private bool _habilitadoMei;
        private LocalidadeDistrito _localidadeDistrito;
        private string _sitePrincipal;
        private int _idEntidade;
        /// <summary>
        /// Can be called at any point before Criar; only the value present when Criar runs picks
        /// the subtype.
        /// </summary>
        public virtual PessoaHistoricoFactory SetarTipoPessoa(TipoPessoa tipoPessoa)
        {
            _tipoPessoa = tipoPessoa;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarPessoaReferencia(string pessoaReferencia)
        {
            // The boolean result of TryParse is discarded, so a null or malformed id does not
            // throw; the field takes whatever TryParse writes on failure, replacing any id set
            // earlier.
            ObjectId.TryParse(pessoaReferencia, out _pessoaReferencia);
            return this;
        }


        public virtual PessoaHistoricoFactory SetarNome(string nome)
        {
            _nome = nome;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarClassificacao(Classificacao classificacao)
        {
            _classificacao = classificacao;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarNomeFantasia(string nomeFantasia)
        {
            _nomeFantasia = nomeFantasia;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarDocumento(string documento)
        {
            _documento = documento;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarRg(RG rg)
        {
            _rg = rg;
            return this;
        }


        /// <summary>
        /// Read by the Empresa, Fisica and Juridica branches; Estrangeiro and Consumidor do not
        /// receive it.
        /// </summary>
        public virtual PessoaHistoricoFactory SetarIe(string ie)
        {
            _ie = ie;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarIncentivadorCultural(bool incentivadorCultural)
        {
            _incentivadorCultural = incentivadorCultural;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarRegimeEspecialTributacao(RegimeEspecialTributacao regimeEspecialTributacao)
        {
            _regimeEspecialTributacao = regimeEspecialTributacao;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarRegimeApuracaoTributacao(int regimeApuracaoTributacao)
        {
            _regimeApuracaoTributacao = regimeApuracaoTributacao;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarSuframa(string suframa)
        {
            _suframa = suframa;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarRegistroMunicipal(string registroMunicipal)
        {
            _registroMunicipal = registroMunicipal;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarRegistroMunicipalFisica(string registroMunicipalFisica)
        {
            _registroMunicipalFisica = registroMunicipalFisica;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarCnae(string cnae)
        {
            _cnae = cnae;
            return this;
        }

    
        public virtual PessoaHistoricoFactory SetarRegimeTributario(RegimeTributario regimeTributario)
        {
            _regimeTributario = regimeTributario;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarRamoAtividade(RamoAtividade ramoDeAtividade)
        {
            _ramoAtividade = ramoDeAtividade;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarIsMatriz(bool isMatriz)
        {
            _isMatriz = isMatriz;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarPontoDeVenda(PontoDeVenda pontoDeVenda)
        {
            _pontoDeVenda = pontoDeVenda;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarIndicadorOperacaoConsumidorFinal(IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal)
        {
            _indicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarIndicadorIeDestinatario(IndicadorIeDestinatario indicadorIeDestinatario)
        {
            _indicadorIeDestinatario = indicadorIeDestinatario;
            return this;
        }


        /// <summary>
        /// Read by all five branches.
        /// </summary>
        public virtual PessoaHistoricoFactory SetarEnderecoPrincipal(EnderecoHistorico enderecoPrincipal)
        {
            _enderecoPrincipal = enderecoPrincipal;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEnderecoEntrega(EnderecoHistorico enderecoEntrega)
        {
            _enderecoEntrega = enderecoEntrega;
            return this;
        }


        /// <summary>
        /// Fills _telefonePrincipal, which every branch reads.
        /// </summary>
        public virtual PessoaHistoricoFactory SetarTelefonPrincipal(string telefonPrincipal)
        {
            _telefonePrincipal = telefonPrincipal;
            return this;
        }


        /// <summary>
        /// Reaches Fisica, Juridica, Estrangeiro and Consumidor; the Empresa branch does not read
        /// it.
        /// </summary>
        public virtual PessoaHistoricoFactory SetarTelefoneWhatsApp(string telefoneWhatsApp)
        {
            _telefoneWhatsApp = telefoneWhatsApp;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEmailPrincipal(string emailPrincipal)
        {
            _emailPrincipal = emailPrincipal;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEmailOrcamento(string emailOrcamento)
        {
            _emailOrcamento = emailOrcamento;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEmailsNfe(IEnumerable<string> emailsNfe)
        {
            _emailsNfe = emailsNfe;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEmailsOrcamento(IEnumerable<string> emailsOrcamento)
        {
            _emailsOrcamento = emailsOrcamento;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEmailsPedidoVenda(IEnumerable<string> emailsPedidoVenda)
        {
            _emailsPedidoVenda = emailsPedidoVenda;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEmailsOrdemServico(IEnumerable<string> emailsOrdemServico)
        {
            _emailsOrdemServico = emailsOrdemServico;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarEmailsPedidoCompra(IEnumerable<string> emailsPedidoCompra)
        {
            _emailsPedidoCompra = emailsPedidoCompra;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarCelulares(IEnumerable<string> celulares)
        {
            _celulares = celulares;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarVendedor(VendedorHistorico vendedor)
        {
            _vendedor = vendedor;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarTecnico(TecnicoHistorico tecnico)
        {
            _tecnico = tecnico;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarClienteHistorico(ClienteHistorico clienteHistorico)
        {
            _clienteHistorico = clienteHistorico;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarConvenio(ConvenioHistorico convenio)
        {
            _convenioHistorico = convenio;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarAdministradoraCartao(
            AdministradoraCartaoHistorico administradoraCartaoHistorico)
        {
            _administradoraCartaoHistorico = administradoraCartaoHistorico;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarTransportadora(bool transportadora)
        {
            _transportadora = transportadora;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarRntrc(string rntrc)
        {
            _rntrc = rntrc;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarHabilitadoMei(bool habilitadoMei)
        {
            _habilitadoMei = habilitadoMei;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarLocalidadeDistrito(LocalidadeDistrito localidadeDistrito)
        {
            _localidadeDistrito = localidadeDistrito;
            return this;
        }


        public virtual PessoaHistoricoFactory SetarSitePrincipal(string sitePrincipal)
        {
            _sitePrincipal = sitePrincipal;
            return this;
        }

        public virtual PessoaHistoricoFactory SetarIdEntidade(int idEntidade)
        {
            _idEntidade = idEntidade;
            return this;
        }

        public virtual PessoaHistoricoFactory SetarPercentualFunrural(decimal percentualFunrural)
        {
            _percentualFunrural = percentualFunrural;
            return this;
        }
        
        /// <summary>
        /// Builds a new subtype instance on each call without clearing any field, so two calls with
        /// no setter in between produce objects built from the same values.
        /// </summary>
        public virtual PessoaHistorico Criar()
        {
            switch (_tipoPessoa)
            {
                case TipoPessoa.Empresa:
                    // Empresa receives the widest set, including the fields read only here, and a
                    // literal false in the slot after _sitePrincipal instead of a stored field, so
                    // no setter can change that argument.
                    return new EmpresaHistorico(_pessoaReferencia, _nome, _classificacao,
                                         _nomeFantasia, _documento, _suframa, _registroMunicipal,
                                               _cnae, _regimeTributario, _ramoAtividade,
                                               _isMatriz, _pontoDeVenda, _rntrc, _indicadorOperacaoConsumidorFinal,
                                          _indicadorIeDestinatario, _enderecoPrincipal, _enderecoEntrega,
                                          _telefonePrincipal, _emailPrincipal, _emailsNfe, _emailsOrcamento,
                                          _emailsPedidoVenda, _emailsOrdemServico, _emailsPedidoCompra,
                                          _ie, _clienteHistorico, _incentivadorCultural, _regimeEspecialTributacao, _regimeApuracaoTributacao, _celulares, _habilitadoMei,
                                          _localidadeDistrito, _sitePrincipal, false, _idEntidade, _percentualFunrural);

                case TipoPessoa.Fisica:
                    // Fisica is the only branch that reads _rg, _registroMunicipalFisica,
                    // _vendedor, _tecnico and _transportadora, and it ignores _nomeFantasia,
                    // _suframa and _registroMunicipal.
                    return new FisicaHistorico(_pessoaReferencia, _nome, _classificacao,
                                          _documento, _rg, _registroMunicipalFisica,_indicadorOperacaoConsumidorFinal,
                                          _indicadorIeDestinatario, _enderecoPrincipal, _enderecoEntrega,
                                          _telefonePrincipal, _emailPrincipal, _emailsNfe, _emailsOrcamento,
                                          _emailsPedidoVenda, _emailsOrdemServico, _emailsPedidoCompra,
                                          _ie, _vendedor, _tecnico,_clienteHistorico, _transportadora,
                                          _rntrc, _celulares, _emailOrcamento, _telefoneWhatsApp, _percentualFunrural);

                case TipoPessoa.Juridica:
                    // Juridica takes the trade name, Suframa and municipal registration plus
                    // _convenioHistorico and _administradoraCartaoHistorico, but none of the tax
                    // and activity fields that only Empresa reads.
                    return new JuridicaHistorico(_pessoaReferencia, _nome, _classificacao,
                                         _nomeFantasia, _documento, _suframa, _registroMunicipal,
                                        _indicadorOperacaoConsumidorFinal,
                                          _indicadorIeDestinatario, _enderecoPrincipal, _enderecoEntrega,
                                          _telefonePrincipal, _emailPrincipal, _emailsNfe, _emailsOrcamento,
                                          _emailsPedidoVenda, _emailsOrdemServico, _emailsPedidoCompra,
                                          _ie, _clienteHistorico, _convenioHistorico, _administradoraCartaoHistorico,
                                          _rntrc, _celulares, _emailOrcamento, _telefoneWhatsApp, _percentualFunrural);

                case TipoPessoa.Estrangeiro:
                    // Estrangeiro gets neither _ie nor any registration field besides _documento,
                    // while still keeping both addresses, the contact lists, _rntrc and
                    // _percentualFunrural.
                    return new EstrangeiroHistorico(_pessoaReferencia, _nome, _classificacao,
                        _documento, _indicadorOperacaoConsumidorFinal,
                        _indicadorIeDestinatario, _enderecoPrincipal, _enderecoEntrega,
                        _telefonePrincipal, _emailPrincipal, _emailsNfe, _emailsOrcamento,
                        _emailsPedidoVenda, _emailsOrdemServico, _emailsPedidoCompra, _clienteHistorico,
                                          _rntrc, _celulares, _emailOrcamento, _telefoneWhatsApp, _percentualFunrural);

                case TipoPessoa.Consumidor:
                    // Consumidor takes the smallest set, and its argument order differs from the
                    // other branches: _enderecoPrincipal and _clienteHistorico come before
                    // _documento, so edits here must follow that constructor's order.
                    return new ConsumidorHistorico(_pessoaReferencia, _nome, _classificacao, _enderecoPrincipal, _clienteHistorico,
                        _documento, _indicadorIeDestinatario,
                        _telefonePrincipal, _emailPrincipal,
                        _emailOrcamento, _telefoneWhatsApp);

                default:
                    // Reached when _tipoPessoa holds any value outside the five cases above,
                    // including an unset type if the enum's default is not one of them.
                    throw new NotImplementedException();
            }
        }
    }
}
