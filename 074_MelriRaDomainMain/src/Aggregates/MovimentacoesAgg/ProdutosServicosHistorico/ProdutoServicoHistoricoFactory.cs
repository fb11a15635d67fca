/*
 * Collects the attributes of a product or service snapshot through chained setter calls, then in
 * Criar builds one ProdutoServicoHistorico subtype chosen by the stored TipoProdutoServico. Each
 * Setar method writes one private field and returns the same instance, so calls can be chained in
 * any order. Only two kinds of setter transform their input: the string reference is parsed into
 * an ObjectId, and three integer codes become value objects through their own factories. Criar
 * reads the fields when it is called and passes a different subset to each subtype's constructor,
 * so values meant for another kind of item are dropped. Fields are never reset, so a reused
 * instance keeps every earlier value.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ClassesTerapeutica;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.TiposUsoProlongado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.UnidadesMedidaMedicamento;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.IndicadoresOperacaoIbsCbs;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    /// <summary>
    /// Mutable builder with plain instance fields and no locking, so concurrent setter calls on one
    /// instance write over the same fields.
    /// </summary>
    public class ProdutoServicoHistoricoFactory
    {
        /// <summary>
        /// Selects the branch in Criar and is also forwarded to every constructor. Because of this,
        /// Combustivel and Lubrificante both produce DerivadoPetroleoHistorico while still
        /// recording which of the two they are. If never set, the field keeps the enum's default
        /// value and Criar takes whichever case that value matches.
        /// </summary>
        private TipoProdutoServico _tipoProdutoServico;
        /// <summary>
        /// Both overloads of SetarProdutoServicoReferencia write here; if neither is called, the
        /// default ObjectId value is what every constructor receives.
        /// </summary>
        private ObjectId _produtoServicoReferencia;
        /// <summary>
        /// Both barcode fields are passed to every subtype except ServicoHistorico, which takes
        /// neither.
        /// </summary>
        private string _codigoBarras;
        private string _codigoInterno;
        private string _codigoBarrasTributavel;
        private string _descricao;
        /// <summary>
        /// The two unit fields share a type and sit side by side in every constructor call, so
        /// swapping them in an argument list still compiles. The same risk applies to the many
        /// adjacent decimal and string fields.
        /// </summary>
        private UnidadeMedidaHistorico _unidadeMedida;
        /// <summary>
        /// _codigoAtividade and _setor reach only ServicoHistorico; every other branch ignores
        /// them.
        /// </summary>
        private CodigoAtividade _codigoAtividade;
        private SetorHistorico _setor;
        /// <summary>
        /// Percentages are stored exactly as given with no range check, so a value such as 150 or
        /// -5 reaches the constructor unchanged. Commission and cashback go to every subtype.
        /// </summary>
        private decimal _percentualComissao;
        private decimal _percentualCashback;
        /// <summary>
        /// Both indicator objects are forwarded to every branch and remain null if their setters
        /// are not called.
        /// </summary>
        private IndicadorArredondamentoTruncamento _iat;
        private IndicadorProducaoPropriaTerceiro _ippt;
        private string _codigoContabil;
        /// <summary>
        /// Read only by the fuel, lubricant and GLP branches; an unset code stays 0.
        /// </summary>
        private int _codigoAnp;
        /// <summary>
        /// The three GLP percentages reach only GlpHistorico, while _percentualBioDiesel goes to
        /// both GlpHistorico and DerivadoPetroleoHistorico.
        /// </summary>
        private decimal _percentualGlp;
        private decimal _percentualGlpNacional;
        private decimal _percentualGlpImportado;
        private decimal _percentualBioDiesel;
        /// <summary>
        /// These three fields are filled only from integer codes converted by their own factories.
        /// They reach only MedicamentoHistorico, as do _registroMinisterioSaude,
        /// _precoMaximoConsumidor and _motivoIsencaoAnvisa.
        /// </summary>
        private ClasseTerapeutica _codigoClasseTerapeutica;
        private UnidadeMedidaMedicamento _unidadeMedidaMedicamentoAmostraGratis;
        private UsoProlongado _codigoUsoProlongado;
        private string _registroMinisterioSaude;
        /// <summary>
        /// Read only by the Decomposicao branch. This class stores the sequence reference as given
        /// and does not enumerate it.
        /// </summary>
        private IEnumerable<ComponenteHistorico> _componentes;
        private string _observacao;
        /// <summary>
        /// Location goes to every product branch but not to ServicoHistorico; _marca and
        /// _vasilhameReferencia follow the same rule.
        /// </summary>
        private Localizacao _localizacao;
        private Marca _marca;
        /// <summary>
        /// Passed in every constructor call immediately after _codigoContabil, and the two are the
        /// same type, so their order matters.
        /// </summary>
        private string _codigoContabilEntrada;
        private UnidadeMedidaHistorico _unidadeMedidaTributavel;
        private decimal _fatorUnidadeMedidaTributavel;
        private decimal _precoMaximoConsumidor;
        /// <summary>
        /// _cnae, _indicadorOperacaoIbsCbs, _codigoFiscalPrestacaoServico, _cbo,
        /// _codigoMunicipalServico, _servicoPrestadoEmViaPublica, _desdobroNacionalCodigoAtividade
        /// and _anexoSimplesNacional are read only when building ServicoHistorico.
        /// </summary>
        private Cnae _cnae;
        private IndicadorOperacaoIbsCbs _indicadorOperacaoIbsCbs;
        private Cfps _codigoFiscalPrestacaoServico;
        private string _cbo;
        private string _codigoMunicipalServico;
        /// <summary>
        /// If unset it stays false, and that is the value ServicoHistorico receives.
        /// </summary>
        private bool _servicoPrestadoEmViaPublica;
        private string _motivoIsencaoAnvisa;
        /// <summary>
        /// The fuel origin and _codigoCartaoCombustivel are forwarded only to
        /// DerivadoPetroleoHistorico and GlpHistorico.
        /// </summary>
        private OrigemUfCombustivel _origemUfCombustivel;
        private string _desdobroNacionalCodigoAtividade;
        private string _vasilhameReferencia;
        private AnexoSimplesNacional _anexoSimplesNacional;
        private string _codigoCartaoCombustivel;

        /// <summary>
        /// Every public method here is virtual and marked NoInlining, so subclasses can override
        /// any step and the JIT keeps each one as a separate call. Returning this is what allows
        /// setters and Criar to be chained in one expression.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarTipoProdutoServico(TipoProdutoServico tipoProdutoServico)
        {
            _tipoProdutoServico = tipoProdutoServico;
            return this;
        }

        /// <summary>
        /// Parses the text with ObjectId.TryParse and discards the success flag, so malformed input
        /// raises no error here. The field itself is the out argument, so every call overwrites it,
        /// replacing any reference set earlier, whether or not parsing succeeds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarProdutoServicoReferencia(string produtoServicoReferencia)
        {
            ObjectId.TryParse(produtoServicoReferencia, out _produtoServicoReferencia);
            return this;
        }

        /// <summary>
        /// Overload for callers that already hold an ObjectId; it assigns directly without parsing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarProdutoServicoReferencia(ObjectId produtoServicoReferencia)
        {
            _produtoServicoReferencia = produtoServicoReferencia;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoInterno(string codigoInterno)
        {
            _codigoInterno = codigoInterno;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        /// <summary>
        /// Main unit of measure, passed to every subtype just before the tributavel unit set by the
        /// next method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarUnidadeMedida(UnidadeMedidaHistorico unidadeMedida)
        {
            _unidadeMedida = unidadeMedida;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarUnidadeMedidaTributavel(UnidadeMedidaHistorico unidadeMedidaTributavel)
        {
            _unidadeMedidaTributavel = unidadeMedidaTributavel;
            return this;
        }

        /// <summary>
        /// Stored unchanged, so 12 stays 12. The factory does not relate it to the two unit fields
        /// or check that it is non-zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarFatorUnidadeMedidaTributavel(decimal fatorUnidadeMedidaTributavel)
        {
            _fatorUnidadeMedidaTributavel = fatorUnidadeMedidaTributavel;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoBarras(string codigoBarras)
        {
            _codigoBarras = codigoBarras;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoBarrasTributavel(string codigoBarrasTributavel)
        {
            _codigoBarrasTributavel = codigoBarrasTributavel;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoAtividade(CodigoAtividade codigoAtividade)
        {
            _codigoAtividade = codigoAtividade;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarSetor(SetorHistorico setor)
        {
            _setor = setor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarPercentualComissao(decimal percentualComissao)
        {
            _percentualComissao = percentualComissao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarPercentualCashback(decimal percentualCashback)
        {
            _percentualCashback = percentualCashback;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarIAT(IndicadorArredondamentoTruncamento iat)
        {
            _iat = iat;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarIPPT(IndicadorProducaoPropriaTerceiro ippt)
        {
            _ippt = ippt;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoContabil(string codigoContabil)
        {
            _codigoContabil = codigoContabil;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoAnp(int codigoAnp)
        {
            _codigoAnp = codigoAnp;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarPercentualGlp(decimal percentualGlp)
        {
            _percentualGlp = percentualGlp;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarPercentualGlpNacional(decimal percentualGlpNacional)
        {
            _percentualGlpNacional = percentualGlpNacional;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarPercentualGlpImportado(decimal percentualGlpImportado)
        {
            _percentualGlpImportado = percentualGlpImportado;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarPercentualBioDiesel(decimal percentualBioDiesel)
        {
            _percentualBioDiesel = percentualBioDiesel;
            return this;
        }

        /// <summary>
        /// Unlike most setters, this takes a raw integer and builds the ClasseTerapeutica through a
        /// fresh ClasseTerapeuticaFactory obtained from FluentFactory on each call. Whatever an
        /// unknown code yields is decided by that factory, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarClasseTerapeutica(int codigoClasseTerapeutica)
        {
            _codigoClasseTerapeutica = FluentFactory<ClasseTerapeuticaFactory>.Init().Criar(codigoClasseTerapeutica);
            return this;
        }

        /// <summary>
        /// Writes _unidadeMedidaMedicamentoAmostraGratis, the field MedicamentoHistorico receives
        /// for this value, built from the code by UnidadeMedidaMedicamentoFactory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarUnidadeMedidaMedicamento(int codigoUnidadeMedidaMedicamento)
        {
            _unidadeMedidaMedicamentoAmostraGratis = FluentFactory<UnidadeMedidaMedicamentoFactory>.Init().Criar(codigoUnidadeMedidaMedicamento);
            return this;
        }

        /// <summary>
        /// Same pattern as the two setters above, with UsoProlongadoFactory turning the code into
        /// an UsoProlongado.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarUsoProlongado(int codigoUsoProlongado)
        {
            _codigoUsoProlongado = FluentFactory<UsoProlongadoFactory>.Init().Criar(codigoUsoProlongado);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarRegistroMinisterioSaude(string registroMinisterioSaude)
        {
            _registroMinisterioSaude = registroMinisterioSaude;
            return this;
        }

        /// <summary>
        /// Criar passes this sequence only to DecomposicaoHistorico, where it is the second
        /// argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarComponentes(IEnumerable<ComponenteHistorico> componentes)
        {
            _componentes = componentes;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarLocalizacao(Localizacao localizacao)
        {
            _localizacao = localizacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarMarca(Marca marca)
        {
            _marca = marca;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoContabilEntrada(string codigoContabilEntrada)
        {
            _codigoContabilEntrada = codigoContabilEntrada;
            return this;
        }

        /// <summary>
        /// Only MedicamentoHistorico receives this price; for other types it is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarPrecoMaximoConsumidor(decimal precoMaximoConsumidor)
        {
            _precoMaximoConsumidor = precoMaximoConsumidor;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCnae(Cnae cnae)
        {
            _cnae = cnae;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarAnexoSimplesNacional(AnexoSimplesNacional anexoSimplesNacional)
        {
            _anexoSimplesNacional = anexoSimplesNacional;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarIndicadorOperacaoIbsCbs(IndicadorOperacaoIbsCbs indicadorOperacaoIbsCbs)
        {
            _indicadorOperacaoIbsCbs = indicadorOperacaoIbsCbs;
            return this;
        }

        /// <summary>
        /// The method name differs from the field: it writes _codigoFiscalPrestacaoServico, which
        /// only ServicoHistorico receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCfps(Cfps cfps)
        {
            _codigoFiscalPrestacaoServico = cfps;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCbo(string cbo)
        {
            _cbo = cbo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoMunicipalServico(string codigoMunicipalServico)
        {
            _codigoMunicipalServico = codigoMunicipalServico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarServicoPrestadoEmViaPublica(bool servicoPrestadoEmViaPublica)
        {
            _servicoPrestadoEmViaPublica = servicoPrestadoEmViaPublica;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarMotivoIsencaoAnvisa(string motivoIsencaoAnvisa)
        {
            _motivoIsencaoAnvisa = motivoIsencaoAnvisa;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarOrigemUfCombustivel(OrigemUfCombustivel origemUfCombustivel)
        {
            _origemUfCombustivel = origemUfCombustivel;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarDesdobroNacionalCodigoAtividade(string desdobroNacionalCodigoAtividade)
        {
            _desdobroNacionalCodigoAtividade = desdobroNacionalCodigoAtividade;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarVasilhameReferencia(string vasilhameReferencia)
        {
            _vasilhameReferencia = vasilhameReferencia;
            return this;
        }

        /// <summary>
        /// Like the other setters, it only stores the value and does no validation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistoricoFactory SetarCodigoCartaoCombustivel(string codigoCartaoCombustivel)
        {
            _codigoCartaoCombustivel = codigoCartaoCombustivel;
            return this;
        }

        /// <summary>
        /// Builds a new object on every call from the current field values. Unset fields contribute
        /// their defaults: null references, 0 and false. Calling it twice without changes yields
        /// two separate objects with the same values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ProdutoServicoHistorico Criar()
        {
            // Arguments are passed by position. Any change to a subtype's constructor parameters
            // must be matched here in the same order, because adjacent arguments of the same type
            // would still compile if misplaced.
            switch (_tipoProdutoServico)
            {
                // Services take no location, barcodes, brand or container reference. Instead they
                // receive the activity, sector and service tax fields.
                case TipoProdutoServico.Servico:
                    return new ServicoHistorico(
                        _produtoServicoReferencia,
                        _codigoInterno,
                        _descricao,
                        _unidadeMedida,
                        _unidadeMedidaTributavel,
                        _fatorUnidadeMedidaTributavel,
                        _codigoAtividade,
                        _setor,
                        _percentualComissao,
                        _percentualCashback,
                        _iat,
                        _ippt,
                        _codigoContabil,
                        _codigoContabilEntrada,
                        _tipoProdutoServico,
                        _observacao,
                        _cnae,
                        _codigoFiscalPrestacaoServico,
                        _cbo,
                        _servicoPrestadoEmViaPublica,
                        _desdobroNacionalCodigoAtividade, 
                        _indicadorOperacaoIbsCbs,
                        _codigoMunicipalServico, 
                        _anexoSimplesNacional);
                // Both fuel kinds share one subtype. For example,
                // SetarTipoProdutoServico(Lubrificante), SetarCodigoAnp(5) and
                // SetarPercentualGlp(40) give a DerivadoPetroleoHistorico carrying ANP code 5, and
                // the 40 is dropped because only GlpHistorico takes _percentualGlp.
                case TipoProdutoServico.Combustivel:
                case TipoProdutoServico.Lubrificante:
                    return new DerivadoPetroleoHistorico(
                        _localizacao,
                        _produtoServicoReferencia,
                        _codigoInterno,
                        _descricao,
                        _unidadeMedida,
                        _unidadeMedidaTributavel,
                        _fatorUnidadeMedidaTributavel,
                        _codigoBarras,
                        _codigoBarrasTributavel,
                        _percentualComissao,
                        _percentualCashback,
                        _iat,
                        _ippt,
                        _codigoContabil,
                        _codigoContabilEntrada,
                        _tipoProdutoServico,
                        _codigoAnp,
                        _observacao,
                        _marca,
                        _percentualBioDiesel,
                        _origemUfCombustivel,
                        _vasilhameReferencia,
                        _codigoCartaoCombustivel);
                // GLP receives every field of the fuel branch plus the three GLP percentages,
                // which are placed right after _codigoAnp.
                case TipoProdutoServico.GasLiquefeitoPetroleo:
                    return new GlpHistorico(
                        _localizacao,
                        _produtoServicoReferencia,
                        _codigoInterno,
                        _descricao,
                        _unidadeMedida,
                        _unidadeMedidaTributavel,
                        _fatorUnidadeMedidaTributavel,
                        _codigoBarras,
                        _codigoBarrasTributavel,
                        _percentualComissao,
                        _percentualCashback,
                        _iat,
                        _ippt,
                        _codigoContabil,
                        _codigoContabilEntrada,
                        _tipoProdutoServico,
                        _codigoAnp,
                        _percentualGlp,
                        _percentualGlpNacional,
                        _percentualGlpImportado,
                        _observacao,
                        _marca,
                        _percentualBioDiesel,
                        _origemUfCombustivel,
                        _vasilhameReferencia,
                        _codigoCartaoCombustivel);
                // Medicine receives its three code-built value objects plus registration, maximum
                // price and exemption reason, but no ANP code or fuel fields.
                case TipoProdutoServico.Medicamento:
                    return new MedicamentoHistorico(
                        _localizacao,
                        _produtoServicoReferencia,
                        _codigoInterno,
                        _descricao,
                        _unidadeMedida,
                        _unidadeMedidaTributavel,
                        _fatorUnidadeMedidaTributavel,
                        _codigoBarras,
                        _codigoBarrasTributavel,
                        _percentualComissao,
                        _percentualCashback,
                        _iat,
                        _ippt,
                        _codigoContabil,
                        _codigoContabilEntrada,
                        _tipoProdutoServico,
                        _codigoClasseTerapeutica,
                        _unidadeMedidaMedicamentoAmostraGratis,
                        _codigoUsoProlongado,
                        _registroMinisterioSaude,
                        _observacao,
                        _precoMaximoConsumidor,
                        _motivoIsencaoAnvisa,
                        _marca, 
                        _vasilhameReferencia);
                // Decomposition takes the component sequence right after the location and
                // otherwise matches the plain product branch.
                case TipoProdutoServico.Decomposicao:
                    return new DecomposicaoHistorico(
                        _localizacao,
                        _componentes,
                        _produtoServicoReferencia,
                        _codigoInterno,
                        _descricao,
                        _unidadeMedida,
                        _unidadeMedidaTributavel,
                        _fatorUnidadeMedidaTributavel,
                        _codigoBarras,
                        _codigoBarrasTributavel,
                        _percentualComissao,
                        _percentualCashback,
                        _iat,
                        _ippt,
                        _codigoContabil,
                        _codigoContabilEntrada,
                        _tipoProdutoServico,
                        _observacao,
                        _marca,
                        _vasilhameReferencia);
                // Any other type value, including one that matches no case above, produces a plain
                // ProdutoHistorico carrying only the fields common to all product branches.
                default:
                    return new ProdutoHistorico(
                        _localizacao,
                        _produtoServicoReferencia,
                        _codigoInterno,
                        _descricao,
                        _unidadeMedida,
                        _unidadeMedidaTributavel,
                        _fatorUnidadeMedidaTributavel,
                        _codigoBarras,
                        _codigoBarrasTributavel,
                        _percentualComissao,
                        _percentualCashback,
                        _iat,
                        _ippt,
                        _codigoContabil,
                        _codigoContabilEntrada,
                        _tipoProdutoServico,
                        _observacao,
                        _marca,
                        _vasilhameReferencia);
            }
        }
    }
}
