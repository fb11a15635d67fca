/*
 * An item of a movement that holds a snapshot of its product or service and resolves its company,
 * recipient, movement type, operation nature and consumer indicators. While no Movimentacao is
 * attached it reads values passed to the constructor or the Setar methods; once SetarMovimentacao
 * attaches one, most of these getters read from the movement instead. AtualizarProdutoServico
 * rebuilds the snapshot from the company's product or service and then pushes tax data into the
 * item through the interfaces it implements. Reform tax amounts are kept per tax type in a
 * dictionary that is created on first use, summed with two-decimal rounding and cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using Percentual = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Percentual;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public abstract partial class ItemBase : EntityBase
    {
        /// <summary>
        /// Rejects a null snapshot, empty reference, company or recipient before any state is
        /// stored, so a failed argument leaves no partly built item.
        /// </summary>
        protected ItemBase(ObjectId produtoServicoEmpresaReferencia,
            ProdutoServicoHistorico produtoServicoHistorico,
            PessoaHistorico empresa, 
            PessoaHistorico destinatario)
        {
            AssertionConcern.AssertArgumentNotNull(produtoServicoHistorico,
                string.Format(Messages.exception_NaoPodeSerNulo, nameof(ProdutoServico), GetType().Name));

            // Both a default and an empty ObjectId are refused, because AtualizarProdutoServico
            // later matches company products by this Id.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(produtoServicoEmpresaReferencia),
                string.Format(Messages.exception_Invalido, nameof(ProdutoServicoEmpresaReferencia), GetType().Name));

            AssertionConcern.AssertArgumentNotNull(empresa,
                string.Format(Messages.exception_NaoPodeSerNulo, nameof(empresa), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(destinatario,
                string.Format(Messages.exception_NaoPodeSerNulo, nameof(destinatario), GetType().Name));

            // Company and recipient are stored only as fallbacks; the Empresa and Destinatario
            // getters ignore them once a movement is attached.
            _empresa = empresa;
            _destinatario = destinatario;
            ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            ProdutoServico = produtoServicoHistorico;
        }

        /// <summary>
        /// Leaves every field at its default, so Empresa and Destinatario return null unless a
        /// movement is attached later, since the readonly fallbacks can only be set by the other
        /// constructor.
        /// </summary>
        public ItemBase()
        {
        }

        #region Variables

        /// <summary>
        /// Readonly fallbacks, used only while _movimentacao is null.
        /// </summary>
        private readonly PessoaHistorico _destinatario;
        private readonly PessoaHistorico _empresa;
        /// <summary>
        /// When non-null, this movement takes precedence in the Empresa, Destinatario,
        /// TipoMovimentacao, NumeroMovimentacao and NaturezaOperacao getters.
        /// </summary>
        private Movimentacao _movimentacao;
        private INaturezaOperacao _naturezaOperacao;
        private TipoMovimentacao _tipoMovimentacao;
        private IndicadorOperacaoConsumidorFinal _indicadorOperacaoConsumidorFinal;
        /// <summary>
        /// Reform tax value per tax type; null until CriarImpostosReformaTributariaCasoNulo runs,
        /// so each member that touches it calls that method first.
        /// </summary>
        private Dictionary<TipoImpostoReformaTributaria, decimal> _impostosReformaTributaria;
        #endregion

        #region Properties

        /// <summary>
        /// Referência do produto de origem
        /// </summary>
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }

        /// <summary>
        /// Vendedor informado
        /// </summary>
        public virtual bool VendedorInformado => !VendedorReferencia.IsDefaultOrEmpty();

        /// <summary>
        /// Técnico informado
        /// </summary>
        public virtual bool TecnicoInformado => !TecnicoReferencia.IsDefaultOrEmpty();

        public virtual ObjectId VendedorReferencia { get; protected set; }
        public virtual ObjectId TecnicoReferencia { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        /// <summary>
        /// Obtém ou atibui o produto do item
        /// </summary>
        public virtual ProdutoServicoHistorico ProdutoServico { get; protected set; }

        /// <summary>
        /// Obtém se as propriedades do item são válidas
        /// </summary>
        public virtual bool PropriedadesValidas
        {
            get
            {
                // A snapshot that is not a product casts to null and counts as valid; only
                // products are checked for a valid bar code.
                var produto = ProdutoServico.To<ProdutoHistorico>();

                // Example: a service returns true, and a product with an invalid bar code returns
                // false.
                return produto == null || produto.CodigoBarrasValido;
            }
        }

        /// <summary>
        /// Obtém se o item é interestadual
        /// </summary>
        public virtual bool Interestadual => Empresa.EnderecoPrincipal.ObterSiglaUf() != Destinatario.EnderecoPrincipal.ObterSiglaUf();

        /// <summary>
        /// Obém a natureza de operação do item. 
        /// Caso não informado retorna a natureza da nota fiscal
        /// </summary>
        public virtual INaturezaOperacao NaturezaOperacao => 
            !_movimentacao.IsNull() ? _movimentacao.To<NotaFiscal>()?.NaturezaOperacao : _naturezaOperacao;

        /// <summary>
        /// Obtém o indicador de operação com consumidor final
        /// </summary>
        public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal =>
                _movimentacao.To<IMovimentacaoIndicadorOperacaoConsumidorFinal>()
                    ?.IndicadorOperacaoConsumidorFinal ??
                (_movimentacao.IsNull() ? _indicadorOperacaoConsumidorFinal : Destinatario.IndicadorOperacaoConsumidorFinal);

        /// <summary>
        /// Obtém o indicador de presença do comprador
        /// </summary>
        public virtual IndicadorPresencaComprador IndicadorPresencaComprador =>
            !_movimentacao.IsNull() ? _movimentacao.To<IMovimentacaoIndicadorPresencaComprador>()?.IndicadorPresencaComprador : JmhemIapbtd;

        /// <summary>
        /// Obtém a movimentacao
        /// </summary>
        public virtual Movimentacao ObterMovimentacao()
        {
            return _movimentacao;
        }

        /// <summary>
        /// Obtém a empresa
        /// </summary>
        public virtual PessoaHistorico Empresa => !_movimentacao.IsNull() ? _movimentacao.Empresa : _empresa;

        /// <summary>
        /// Obtém o destinatario
        /// </summary>
        public virtual PessoaHistorico Destinatario => !_movimentacao.IsNull() ? _movimentacao.Pessoa : _destinatario;

        /// <summary>
        /// Obtém tipo da movimentação
        /// </summary>
        public virtual TipoMovimentacao TipoMovimentacao => !_movimentacao.IsNull() ? _movimentacao.Tipo : _tipoMovimentacao;

        /// <summary>
        /// Obtém o número da movimentação
        /// </summary>
        public virtual long NumeroMovimentacao => !_movimentacao.IsNull() ? _movimentacao.Numero : default;

        /// <summary>
        /// Obtém se é para informar o total aproximado de impostos
        /// </summary>
        public virtual bool InformarTotalAproximadoImpostos
        {
            // Compares the state code of the company's and the recipient's main addresses, for
            // example SP against RJ gives true and SP against SP gives false.
            get
            {
                var resultado = false;

                // The callback runs only for an output operation nature, so any other nature, or
                // none, leaves the result false.
                NaturezaOperacao.ToDo<INaturezaOperacaoSaida>(naturezaOperacaoSaida =>
                {
                    // True only when the nature's AdicionarObservacaoValorAproximadoImposto is
                    // SimNao.Nao.
                    if (naturezaOperacaoSaida.AdicionarObservacaoValorAproximadoImposto == SimNao.Nao)
                    {
                        resultado = true;
                    }
                });

                return resultado;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Seta o indicador de operação com consumidor final
        /// </summary>
        public virtual void SetarIndicadorOperacaoConsumidorFinal(IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal)
        {
            // Read by IndicadorOperacaoConsumidorFinal only while no movement is attached.
            _indicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
        }

        /// <summary>
        /// Seta a natureza de operação
        /// </summary>
        public virtual void SetarNaturezaOperacao(INaturezaOperacao naturezaOperacao)
        {
            // When a movement is attached, NaturezaOperacao reads it from the movement as a
            // NotaFiscal, so this value is ignored and the result is null if the movement is not a
            // NotaFiscal.
            _naturezaOperacao = naturezaOperacao;
        }

        /// <summary>
        /// Seta o tipo de movimentação
        /// </summary>
        public virtual void SetarTipoMovimentacao(TipoMovimentacao tipoMovimentacao)
        {
            // Used only while no movement is attached.
            _tipoMovimentacao = tipoMovimentacao;
        }

        /// <summary>
        /// Seta o indicador de presença do comprador
        /// </summary>
        public virtual void SetarIndicadorPresencaComprador(IndicadorPresencaComprador indicadorPresencaComprador)
        {
            // Returned by IndicadorPresencaComprador only while no movement is attached; an
            // attached movement without IMovimentacaoIndicadorPresencaComprador yields null.
            JmhemIapbtd = indicadorPresencaComprador;
        }

        /// <summary>
        /// Seta a movimentação
        /// </summary>
        public virtual void SetarMovimentacao(Movimentacao movimentacao)
        {
            // From here on the movement overrides the stored fallbacks. Passing null brings the
            // fallbacks back into use.
            _movimentacao = movimentacao;
        }

        /// <summary>
        /// Setar data emissão
        /// </summary>
        public virtual void SetarDataHora(DateTime dataHora)
        {
            // Unlike the other Setar methods, this value is read directly and does not depend on
            // the movement.
            DataHora = dataHora;
        }

        /// <summary>
        /// Atualiza o produto do item
        /// </summary>
        public virtual void AtualizarProdutoServico(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // Matches on the company product Id stored in ProdutoServicoEmpresaReferencia; with
            // several matches, only the first one is used.
            var produtoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.Id.Equals(ProdutoServicoEmpresaReferencia));

            // With no match the method stops, so the snapshot, tax data and NCM/NBS stay
            // unchanged.
            if (produtoServicoEmpresa.IsNull()) return;

            // The product proxy is the source of the registration fields copied into the new
            // snapshot.
            var produtoServicoProxy = produtoServicoEmpresa.ProdutoServico.ProdutoServicoProxy;

            // The chain is evaluated before the assignment, so calls reading ProdutoServico still
            // see the previous snapshot. Units of measure, sector, commission, IAT, IPPT,
            // accounting codes, location and brand are carried over from it, and the remaining
            // fields come from the proxy.
            ProdutoServico = FluentFactory<ProdutoServicoHistoricoFactory>.Init()
                .SetarTipoProdutoServico(produtoServicoProxy.TipoProdutoServico)
                .SetarProdutoServicoReferencia(produtoServicoProxy.Id)
                .SetarCodigoInterno(produtoServicoProxy.CodigoInterno)
                .SetarDescricao(produtoServicoProxy.Descricao)
                .SetarUnidadeMedida(ProdutoServico.UnidadeMedida)
                .SetarUnidadeMedidaTributavel(ProdutoServico.UnidadeMedidaTributavel)
                .SetarFatorUnidadeMedidaTributavel(produtoServicoProxy.FatorUnidadeMedidaTributavel)
                .SetarCodigoBarras(produtoServicoProxy.CodigoBarras)
                .SetarCodigoBarrasTributavel(produtoServicoProxy.CodigoBarrasTributavel)
                .SetarCodigoAtividade(produtoServicoProxy.CodigoAtividade)
                .SetarCnae(produtoServicoProxy.Cnae)
                .SetarIndicadorOperacaoIbsCbs(produtoServicoProxy.IndicadorOperacaoIbsCbs)
                .SetarCfps(produtoServicoProxy.Cfps)
                .SetarCbo(produtoServicoProxy.Cbo)
                .SetarServicoPrestadoEmViaPublica(produtoServicoProxy.ServicoPrestadoEmViaPublica)
                .SetarSetor(ProdutoServico.To<ServicoHistorico>()?.Setor)
                .SetarPercentualComissao(ProdutoServico.PercentualComissao)
                .SetarIAT(ProdutoServico.IndicadorArredondamentoTruncamento)
                .SetarIPPT(ProdutoServico.IndicadorProducaoPropriaTerceiro)
                .SetarCodigoContabil(ProdutoServico.CodigoContabil)
                .SetarCodigoContabilEntrada(ProdutoServico.CodigoContabilEntrada)
                .SetarCodigoAnp(produtoServicoProxy.CodigoAnp)
                .SetarPercentualGlp(produtoServicoProxy.PercentualGlp)
                .SetarPercentualGlpNacional(produtoServicoProxy.PercentualGlpNacional)
                .SetarPercentualGlpImportado(produtoServicoProxy.PercentualGlpImportado)
                .SetarPercentualBioDiesel(produtoServicoProxy.PercentualBioDiesel)
                .SetarClasseTerapeutica(produtoServicoProxy.ClasseTerapeuticaCodigo)
                .SetarUnidadeMedidaMedicamento(produtoServicoProxy.UnidadeMedidaMedicamentoCodigo)
                .SetarUsoProlongado(produtoServicoProxy.UsoProlongadoCodigo)
                .SetarRegistroMinisterioSaude(produtoServicoProxy.RegistroMinisterioSaude)
                .SetarLocalizacao(ProdutoServico.To<ProdutoHistorico>()?.Localizacao)
                .SetarMarca(ProdutoServico.To<ProdutoHistorico>()?.Marca)
                .SetarPrecoMaximoConsumidor(produtoServicoProxy.PrecoMaximoConsumidor)
                .SetarMotivoIsencaoAnvisa(produtoServicoProxy.MotivoIsencaoAnvisa)
                .SetarDesdobroNacionalCodigoAtividade(produtoServicoProxy.DesdobroNacionalCodigoAtividade)
                .SetarVasilhameReferencia(produtoServicoEmpresa.To<ProdutoHistorico>()?.VasilhameReferencia)
                .Criar();

            this.ToDo<IItemDocumentoAuxiliarProduto>(item =>
                item.AtualizarCodigoEspecificadorSubstituicaoTributaria(
                    produtoServicoEmpresa.To<ProdutoEmpresa>()?.CodigoEspecificadorSubstituicaoTributaria));

            // A product takes the fiscal operation of its non-contributor state percentage, and
            // anything else takes the ISS fiscal operation of its municipal taxation.
            this.ToDo<IItemDocumentoAuxiliar>(item =>
                item.SetarOperacaoFiscal((produtoServicoEmpresa is ProdutoEmpresa
                    ? produtoServicoEmpresa.To<ProdutoEmpresa>().TributacaoEstadual
                        .ObterPercentualNaoContribuinte().OperacaoFiscal
                    : produtoServicoEmpresa.To<ServicoEmpresa>().TributacaoMunicipal.Iss.OperacaoFiscal)));

            this.ToDo<IItemDocumentoFiscalProduto>(item =>
            {
                // The benefit code is first taken from the company product.
                item.SetarCodigoBeneficioFiscalUf(produtoServicoEmpresa.To<ProdutoEmpresa>()?.CodigoBeneficioFiscalUf);

                item.SetarCodigoBeneficioFiscalCreditoPresumido(produtoServicoEmpresa.To<ProdutoEmpresa>()
                        ?.CodigoBeneficioFiscalCreditoPresumido);

                // For product documents the non-contributor state percentage is read again, to
                // check for its own benefit code.
                Percentual percentual = produtoServicoEmpresa.To<ProdutoEmpresa>().TributacaoEstadual
                    .ObterPercentualNaoContribuinte();

                // An empty percentage code keeps the product's code. Example: product code X with
                // percentage code Y ends as Y, and with an empty percentage code it stays X.
                if (percentual.CodigoBeneficioFiscalUf.IsNullOrEmpty()) return;

                //Atualizando o código do beneficio fiscal, ajuste necessario quando a opção complementar beneficio fiscal uf está disponivel na nota fiscal
                item.SetarCodigoBeneficioFiscalUf(percentual.CodigoBeneficioFiscalUf);
            });

            // Only an Item receives the NCM/NBS of the company product or service.
            this.ToDo<Item>(item => item.SetarNcmNbs(produtoServicoEmpresa.NcmNbs));
            // Stores the non-contributor state percentage on product items, taken from the same
            // source as the benefit code above.
            this.ToDo<IItemDocumentoAuxiliarProduto>(item => item.SetarPercentual(
                produtoServicoEmpresa.To<ProdutoEmpresa>().TributacaoEstadual.ObterPercentualNaoContribuinte()));

            // Stores the non-contributor IBS/CBS percentage for the tax reform, taken from the
            // company product.
            this.ToDo<IItemDocumentoAuxiliarProduto>(item =>
                item.SetarPercentualReformaTributaria(produtoServicoEmpresa.To<ProdutoEmpresa>()
                    .TributacaoIbsCbs.ObterPercentualNaoContribuinte()));
        }

        /// <summary>
        /// Somar impostos da reforma tributária
        /// </summary>
        protected virtual decimal SomarImpostosReformaTributaria()
        {
            // An empty or just-created dictionary sums to 0.
            CriarImpostosReformaTributariaCasoNulo();

            // Sums all entries and then rounds, for example 1.234 + 2.111 = 3.345, which rounds to
            // two places.
            return _impostosReformaTributaria.Sum(x => x.Value).ArredondarParaDuasCasasDecimais();
        }

        /// <summary>
        /// Zerar valores do dictionary de impostos da reforma tributária
        /// </summary>
        protected virtual void ZerarValoresImpostosReformaTributaria()
        {
            // Ensures the dictionary exists, so the call works even before any tax was added.
            CriarImpostosReformaTributariaCasoNulo();

            // Removes all entries instead of setting each to zero, so a later sum returns 0 and a
            // later add starts empty.
            _impostosReformaTributaria.Clear();
        }

        /// <summary>
        /// Adicionar imposto da reforma tributária no dictionary
        /// </summary>
        public virtual void AdicionarImpostoReformaTributaria(TipoImpostoReformaTributaria tipoImpostoReformaTributaria, decimal valor)
        {
            // Works as an upsert keyed by tax type, so each type holds at most one value.
            CriarImpostosReformaTributariaCasoNulo();

            // A new type is added and the method returns at once.
            if (!_impostosReformaTributaria.ContainsKey(tipoImpostoReformaTributaria))
            {
                _impostosReformaTributaria.Add(tipoImpostoReformaTributaria, valor);

                return;
            }

            // An existing type is replaced, not added to. Example: adding IBS 10 and then IBS 12
            // leaves a single IBS entry of 12.
            _impostosReformaTributaria.Remove(tipoImpostoReformaTributaria);
            _impostosReformaTributaria.Add(tipoImpostoReformaTributaria, valor);
        }
        #endregion

        #region Methods - Private

        /// <summary>
        /// Criar o dictionary caso nulo
        /// </summary>
        private void CriarImpostosReformaTributariaCasoNulo()
        {
            // Lazy creation lets items built by the parameterless constructor, or with no reform
            // taxes yet, use the dictionary without a null check at each call site.
            if (_impostosReformaTributaria.IsNull())
            {
                _impostosReformaTributaria = new Dictionary<TipoImpostoReformaTributaria, decimal>();
            }
        }
        #endregion
    }
}
