/*
 * Collects the per-company settings of a product or service through chained setters, then builds
 * the matching company-level entity in Criar. Each Setar method stores one value in a private
 * field and returns the same instance, so calls can come in any order and end with Criar, and a
 * repeated call replaces the earlier value. Setters taking a string reference parse it into an
 * ObjectId, while the rest store what they receive; only the two fiscal benefit codes are trimmed.
 * Criar checks the runtime type of the stored product or service to pick one of five constructors,
 * adding the inherited Versao and Id.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.CondicoesEspeciais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    /// <summary>
    /// Nothing is cleared after Criar, so reusing one instance for a second entity carries over
    /// every value that is not set again.
    /// </summary>
    public class ProdutoServicoEmpresaFactory : EntityVersaoFactory<ProdutoServicoEmpresaFactory>
    {
        /// <summary>
        /// The runtime type of this object alone decides which class Criar builds; if it is never
        /// set, the null matches no type test and Criar falls through to ProdutoEmpresa.
        /// </summary>
        private ProdutoServico _produtoServico;
        /// <summary>
        /// Filled by SetarEmpresaReferencia, whatever its name, and passed to every one of the five
        /// constructors in Criar.
        /// </summary>
        private ObjectId _endpointReferencia;
        /// <summary>
        /// Passed to every branch as given, with no range check; an unset value stays at 0.
        /// </summary>
        private decimal _limiteDesconto;
        private string _numeroFichaConteudoImportacao;
        private Localizacao _localizacao;
        /// <summary>
        /// Read only when Criar builds a ServicoEmpresa, and the same holds for
        /// _codigoTributacaoMunicipio; the goods branches never receive either.
        /// </summary>
        private ObjectId _tributacaoMunicipioReferencia;
        /// <summary>
        /// Read only by the goods branches; ServicoEmpresa receives none of the state, IS, stock,
        /// location, label, tare or container data.
        /// </summary>
        private ObjectId _tributacaoEstadualReferencia;
        /// <summary>
        /// Passed by every branch, together with _dataUltimaAlteracaoTributacaoIbsCsb.
        /// </summary>
        private ObjectId _tributacaoIbsCbsReferencia;
        private ObjectId _tributacaoIsReferencia;
        private NCMNBS _ncmNbs;
        private ObjectId _tributacaoFederalReferencia;
        private Estoque _estoque;
        private ObjectId _calculoPrecoCustoReferencia;
        private ICondicaoEspecial _condicaoEspecial;
        private decimal _percentualComissao;
        private ObjectId _impressoraReferencia;
        private Preco _preco;
        private ReferenciaPrecoEtiqueta _referenciaPrecoEtiqueta;
        private string _codigoEspecificadorSubstituicaoTributaria;
        public string _codigoTributacaoMunicipio;
        private ObjectId _calculoPrecoVendaReferencia;
        private decimal _margemLucroAplicada;
        /// <summary>
        /// Read only when the product is a ProdutoProduzido, where it is the first constructor
        /// argument.
        /// </summary>
        private FichaTecnica _fichaTecnica;
        private decimal _tara;
        private string _codigoBeneficioFiscalUf;
        private bool _sistematicaAtacadista;
        private string _codigoInformacaoAdicionalUf;
        private string _codigoItemIndiceParticipacaoMunicipio;
        private string _codigoBeneficioFiscalCreditoPresumido;
        /// <summary>
        /// An unset date stays at default(DateTime), which is DateTime.MinValue, because no setter
        /// supplies another fallback.
        /// </summary>
        private DateTime _dataUltimaAlteracaoTributacaoEstadual;
        private DateTime _dataUltimaAlteracaoTributacaoIbsCsb;
        private DateTime _dataUltimaAlteracaoTributacaoIs;
        private bool _disponivelApp;
        private ObjectId _ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia;
        private decimal _percentualCreditoPresumido;
        /// <summary>
        /// Kept as a raw string, unlike the other references, which are parsed into ObjectId
        /// fields.
        /// </summary>
        private string _vasilhameReferencia;
        private bool _vendavel;

        /// <summary>
        /// Without this call Criar still succeeds, but it returns a ProdutoEmpresa built around a
        /// null product.
        /// </summary>
        public virtual ProdutoServicoEmpresaFactory SetarProdutoServico(ProdutoServico produtoServico)
        {
            _produtoServico = produtoServico;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The bool returned by TryParse is discarded, so a null, empty or malformed string
            // raises no error; because an out argument is always assigned, a failed parse also
            // overwrites any earlier value with the default ObjectId.
            ObjectId.TryParse(empresaReferencia, out _endpointReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarLimiteDesconto(decimal limiteDesconto)
        {
            _limiteDesconto = limiteDesconto;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarPercentualComissao(decimal percentualComissao)
        {
            _percentualComissao = percentualComissao;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarNcmNbs(NCMNBS ncmNbs)
        {
            _ncmNbs = ncmNbs;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarNumeroFichaConteudoImportacao(string numeroFichaConteudoImportacao)
        {
            _numeroFichaConteudoImportacao = numeroFichaConteudoImportacao;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarLocalizacao(Localizacao localizacao)
        {
            _localizacao = localizacao;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarTara(decimal tara)
        {
            _tara = tara;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarTributacaoMunicipalReferencia(string tributacaoMunicipalReferencia)
        {
            // Same silent parsing as the company reference: passing "abc" after a valid id
            // replaces the valid id instead of keeping it.
            ObjectId.TryParse(tributacaoMunicipalReferencia, out _tributacaoMunicipioReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarTributacaoEstadualReferencia(string tributacaoEstadualReferencia)
        {
            // Parsed silently as above; the result reaches only the goods branches of Criar.
            ObjectId.TryParse(tributacaoEstadualReferencia, out _tributacaoEstadualReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarTributacaoIbsCbsReferencia(string tributacaoIbsCbsReferencia)
        {
            // Parsed silently as above; every branch of Criar receives it.
            ObjectId.TryParse(tributacaoIbsCbsReferencia, out _tributacaoIbsCbsReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarTributacaoIsReferencia(string tributacaoIsReferencia)
        {
            // Parsed silently as above; ServicoEmpresa never receives it.
            ObjectId.TryParse(tributacaoIsReferencia, out _tributacaoIsReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarTributacaoFederalReferencia(string tributacaoFederalReferencia)
        {
            // Parsed silently as above; every branch of Criar receives it.
            ObjectId.TryParse(tributacaoFederalReferencia, out _tributacaoFederalReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCodigoTributacaoMunicipio(string codigoTributacaoMunicipio)
        {
            // Stored exactly as given, with no trimming, and read only by the ServicoEmpresa
            // branch.
            _codigoTributacaoMunicipio = codigoTributacaoMunicipio;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarEstoque(Estoque estoque)
        {
            _estoque = estoque;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarPreco(Preco preco)
        {
            _preco = preco;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCalculoPrecoCustoReferencia(string calculoPrecoCustoReferencia)
        {
            // Both price calculation references go through the same silent TryParse and reach
            // every branch.
            ObjectId.TryParse(calculoPrecoCustoReferencia, out _calculoPrecoCustoReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCalculoPrecoVendaReferencia(string calculoPrecoVendaReferencia)
        {
            ObjectId.TryParse(calculoPrecoVendaReferencia, out _calculoPrecoVendaReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCondicaoEspecial(ICondicaoEspecial condicaoEspecial)
        {
            _condicaoEspecial = condicaoEspecial;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarImpressoraReferencia(string impressoraReferencia)
        {
            // Parsed silently like the other references; every branch receives it.
            ObjectId.TryParse(impressoraReferencia, out _impressoraReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarReferenciaPrecoEtiqueta(ReferenciaPrecoEtiqueta referenciaPrecoEtiqueta)
        {
            _referenciaPrecoEtiqueta = referenciaPrecoEtiqueta;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCodigoEspecificadorSubstituicaoTributaria(string codigoEspecificadorSubstituicaoTributaria)
        {
            // Stored without trimming, unlike the fiscal benefit codes handled below.
            _codigoEspecificadorSubstituicaoTributaria = codigoEspecificadorSubstituicaoTributaria;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCodigoBeneficioFiscalUf(string codigoBeneficioFiscalUf)
        {
            // The null-conditional Trim keeps null as null, stores "  0123  " as "0123" and turns
            // a whitespace-only value into an empty string.
            _codigoBeneficioFiscalUf = codigoBeneficioFiscalUf?.Trim();

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarSistematicaAtacadista(bool sistematicaAtacadista)
        {
            _sistematicaAtacadista = sistematicaAtacadista;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCodigoInformacaoAdicionalUf(string codigoInformacaoAdicionalUf)
        {
            _codigoInformacaoAdicionalUf = codigoInformacaoAdicionalUf;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCodigoItemIndiceParticipacaoMunicipio(string codigoItemIndiceParticipacaoMunicipio)
        {
            // Stored as given and used only by the goods branches.
            _codigoItemIndiceParticipacaoMunicipio = codigoItemIndiceParticipacaoMunicipio;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarMargemLucroAplicada(decimal margemLucroAplicada)
        {
            _margemLucroAplicada = margemLucroAplicada;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarFichaTecnica(FichaTecnica fichaTecnica)
        {
            // Ignored by Criar unless the product is a ProdutoProduzido.
            _fichaTecnica = fichaTecnica;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarDataUltimaAlteracaoTributacaoEstadual(DateTime dataUltimaAlteracaoTributacaoEstadual)
        {
            _dataUltimaAlteracaoTributacaoEstadual = dataUltimaAlteracaoTributacaoEstadual;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarDataUltimaAlteracaoTributacaoIbsCsb(DateTime dataUltimaAlteracaoTributacaoIbsCsb)
        {
            // The name keeps "IbsCsb" as written; it feeds the same constructor parameter in all
            // five branches.
            _dataUltimaAlteracaoTributacaoIbsCsb = dataUltimaAlteracaoTributacaoIbsCsb;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarDataUltimaAlteracaoTributacaoIs(DateTime dataUltimaAlteracaoTributacaoIs)
        {
            _dataUltimaAlteracaoTributacaoIs = dataUltimaAlteracaoTributacaoIs;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarDisponivelApp(bool disponivelApp)
        {
            _disponivelApp = disponivelApp;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarAjusteEInformacaoValorProvenienteDocumentoFiscal(string ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia)
        {
            // Parsed silently like the other references; ServicoEmpresa never receives it.
            ObjectId.TryParse(ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, out _ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia);

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarCodigoBeneficioFiscalCreditoPresumido(string codigoBeneficioFiscalCreditoPresumido)
        {
            // Trimmed the same way as SetarCodigoBeneficioFiscalUf: null stays null and
            // surrounding spaces are removed.
            _codigoBeneficioFiscalCreditoPresumido = codigoBeneficioFiscalCreditoPresumido?.Trim();

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarPercentualCreditoPresumido(decimal percentualCreditoPresumido)
        {
            _percentualCreditoPresumido = percentualCreditoPresumido;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarVasilhameReferencia(string vasilhameReferencia)
        {
            // No parsing or trimming happens here, so any string, including null or whitespace, is
            // passed on to the goods branches.
            _vasilhameReferencia = vasilhameReferencia;

            return this;
        }

        public virtual ProdutoServicoEmpresaFactory SetarVendavel(bool vendavel)
        {
            _vendavel = vendavel;

            return this;
        }

        /// <summary>
        /// The type tests run in a fixed order and the first match returns. If one of these product
        /// types derives from another, the earlier test takes it, so moving a test changes which
        /// class is built.
        /// </summary>
        public virtual ProdutoServicoEmpresa Criar()
        {
            // Services get a shorter argument list. Municipal tax data replaces the state, IS,
            // stock, location, label and tare data, none of which ServicoEmpresa receives.
            if (_produtoServico is Servico)
                return new ServicoEmpresa(_tributacaoMunicipioReferencia, _produtoServico, _endpointReferencia, _ncmNbs, _preco, _tributacaoFederalReferencia,
                                    _tributacaoIbsCbsReferencia, _dataUltimaAlteracaoTributacaoIbsCsb, _codigoTributacaoMunicipio, _disponivelApp,
                                    _calculoPrecoCustoReferencia, _calculoPrecoVendaReferencia, _margemLucroAplicada, _impressoraReferencia, _condicaoEspecial,
                                    _limiteDesconto, _percentualComissao, _vendavel, Versao, Id);

            // Composicao, Decomposicao and the ProdutoEmpresa fallback pass an identical argument
            // list in the same order, so adding a goods field means editing all of these calls
            // together.
            if (_produtoServico is Composicao)
                return new ComposicaoEmpresa(_tributacaoEstadualReferencia, _tributacaoIbsCbsReferencia, _tributacaoIsReferencia, _estoque, _localizacao, _numeroFichaConteudoImportacao, _referenciaPrecoEtiqueta,
                                       _produtoServico, _endpointReferencia, _ncmNbs, _preco, _tributacaoFederalReferencia, _tara, _dataUltimaAlteracaoTributacaoEstadual,
                                       _dataUltimaAlteracaoTributacaoIbsCsb, _dataUltimaAlteracaoTributacaoIs, _disponivelApp, _ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, _calculoPrecoCustoReferencia, _calculoPrecoVendaReferencia,
                                       _margemLucroAplicada, _impressoraReferencia, _condicaoEspecial, _limiteDesconto, _percentualComissao, _codigoEspecificadorSubstituicaoTributaria,
                                       _codigoBeneficioFiscalUf, _sistematicaAtacadista, _codigoInformacaoAdicionalUf, _codigoItemIndiceParticipacaoMunicipio,
                                       _codigoBeneficioFiscalCreditoPresumido, _percentualCreditoPresumido, _vasilhameReferencia, _vendavel, Versao, Id);

            // Reached only when the product is not a Servico or Composicao. The arguments match
            // the Composicao call exactly.
            if (_produtoServico is Decomposicao)
                return new DecomposicaoEmpresa(_tributacaoEstadualReferencia, _tributacaoIbsCbsReferencia, _tributacaoIsReferencia, _estoque, _localizacao, _numeroFichaConteudoImportacao, _referenciaPrecoEtiqueta,
                                       _produtoServico, _endpointReferencia, _ncmNbs, _preco, _tributacaoFederalReferencia, _tara, _dataUltimaAlteracaoTributacaoEstadual,
                                       _dataUltimaAlteracaoTributacaoIbsCsb, _dataUltimaAlteracaoTributacaoIs, _disponivelApp, _ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, _calculoPrecoCustoReferencia, _calculoPrecoVendaReferencia,
                                       _margemLucroAplicada, _impressoraReferencia, _condicaoEspecial, _limiteDesconto, _percentualComissao, _codigoEspecificadorSubstituicaoTributaria,
                                       _codigoBeneficioFiscalUf, _sistematicaAtacadista, _codigoInformacaoAdicionalUf, _codigoItemIndiceParticipacaoMunicipio,
                                       _codigoBeneficioFiscalCreditoPresumido, _percentualCreditoPresumido, _vasilhameReferencia, _vendavel, Versao, Id);

            // A produced product takes the same goods arguments, with _fichaTecnica added as the
            // first one.
            if (_produtoServico is ProdutoProduzido)
            {
                return new ProdutoProduzidoEmpresa(_fichaTecnica, _tributacaoEstadualReferencia, _tributacaoIbsCbsReferencia,
                                         _tributacaoIsReferencia, _estoque, _localizacao, _numeroFichaConteudoImportacao, _referenciaPrecoEtiqueta, _produtoServico,
                                         _endpointReferencia, _ncmNbs, _preco, _tributacaoFederalReferencia, _tara, _dataUltimaAlteracaoTributacaoEstadual,
                                         _dataUltimaAlteracaoTributacaoIbsCsb, _dataUltimaAlteracaoTributacaoIs, _disponivelApp, _ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, _calculoPrecoCustoReferencia, _calculoPrecoVendaReferencia,
                                         _margemLucroAplicada, _impressoraReferencia, _condicaoEspecial, _limiteDesconto, _percentualComissao, _codigoEspecificadorSubstituicaoTributaria,
                                         _codigoBeneficioFiscalUf, _sistematicaAtacadista, _codigoInformacaoAdicionalUf, _codigoItemIndiceParticipacaoMunicipio,
                                         _codigoBeneficioFiscalCreditoPresumido, _percentualCreditoPresumido, _vasilhameReferencia, _vendavel, Versao, Id);
            }

            // Fallback for any other ProdutoServico type, including a null product. It uses the
            // shared goods argument list, ending with the inherited Versao and Id like every
            // branch.
            return new ProdutoEmpresa(_tributacaoEstadualReferencia, _tributacaoIbsCbsReferencia, _tributacaoIsReferencia, _estoque, _localizacao, _numeroFichaConteudoImportacao, _referenciaPrecoEtiqueta,
                                       _produtoServico, _endpointReferencia, _ncmNbs, _preco, _tributacaoFederalReferencia, _tara, _dataUltimaAlteracaoTributacaoEstadual,
                                       _dataUltimaAlteracaoTributacaoIbsCsb, _dataUltimaAlteracaoTributacaoIs, _disponivelApp, _ajusteEInformacaoValorProvenienteDocumentoFiscalReferencia, _calculoPrecoCustoReferencia, _calculoPrecoVendaReferencia,
                                       _margemLucroAplicada, _impressoraReferencia, _condicaoEspecial, _limiteDesconto, _percentualComissao, _codigoEspecificadorSubstituicaoTributaria,
                                       _codigoBeneficioFiscalUf, _sistematicaAtacadista, _codigoInformacaoAdicionalUf, _codigoItemIndiceParticipacaoMunicipio,
                                       _codigoBeneficioFiscalCreditoPresumido, _percentualCreditoPresumido, _vasilhameReferencia, _vendavel, Versao, Id);
        }
    }
}
