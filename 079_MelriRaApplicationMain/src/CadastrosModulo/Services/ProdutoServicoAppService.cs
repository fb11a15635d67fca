/*
 * Adds and updates a product or service's per-company record. Adicionar and Atualizar check their
 * preconditions, turn the incoming DTO into domain objects with Morfar, run identifier and
 * weighed-product code checks, then pass the record to the write repository and return a DTO
 * projection. Atualizar also loads the stored ProdutoServico and hands it to CompararComponentes
 * before validating. It restamps DataUltimaAlteracaoTributacaoEstadual when the state tax key
 * changes, and re-reads the record after saving. The only shared state is the repositories the
 * constructor injects; nothing is kept between calls.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Application.Core.Projections.CadastrosProjection.AlteracoesPreco;
using MelriRa.Application.Core.Projections.CadastrosProjection.CalculosPrecoCusto;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Impressoras;
using MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesExtras;
using MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesNutricionais;
using MelriRa.Application.Core.Projections.CadastrosProjection.MenusRapido;
using MelriRa.Application.Core.Projections.CadastrosProjection.MovimentacoesProjection.SaldosIcmsStRetido;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Setores;
using MelriRa.Application.Core.Projections.CadastrosProjection.Tipo;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributariaProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Unidades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SaldosIcmsStRetido;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SaldosIcmsStRetido.SaldosIcmsStRetidos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AjustesEInformacoesValoresProvenientesDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesExtras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Composicoes;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Componentes;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FasesProducao;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Receitas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentosFisico.DocumentosEletronicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentosFisico.DocumentosEletronicos.ImpostosFederal.IcmsProprio.IcmsStBase;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentosFisico.DocumentosEletronicos.ImpostosFederal.IcmsProprio.IcmsStRetido;
using MelriRa.Domain.Main.Aggregates.PafEcfAgg;
using MelriRa.Domain.Main.Aggregates.PafEcfAgg.Fabrica;
using MelriRa.Domain.Main.Aggregates.TransportesAgg.ContratosServico;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Dto.RegistrosEntregaProduto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Helpers;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.TipoProduto;
using MelriRa.Application.Main.Dto.IndustriasDto;
using MelriRa.Application.Main.Dto.IndustriasDto.Cadastrosn;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentosFisico;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.TiposInformacaoCodigoBarra;
using Produto = MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.Produto;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class ProdutoServicoAppService : IProdutoServicoAppService,
        IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>,
        IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Write side for company-scoped product records. Adicionar calls Add on it and Atualizar
        /// calls Update.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;
        /// <summary>
        /// Read by ValidarCodigoInternoBalanca on each call to get the configured number of barcode
        /// code digits for the user's context.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Used for ValidarIdentificadores in both Adicionar and Atualizar, and to re-read the
        /// saved record at the end of Atualizar.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly ITributacaoFederalRepositoryRead _tributacaoFederalRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryRead<TributacaoIbsCbs> _tributacaoIbsCbsRepositoryRead;
        private readonly IRepositoryRead<TributacaoIs> _tributacaoIsRepositoryRead;
        private readonly IRepositoryRead<TributacaoMunicipal> _tributacaoMunicipalRepository;
        private readonly IRepositoryRead<TipoPersonalizado> _tipoPersonalizadoRepositoryRead;
        private readonly IRepositoryRead<UnidadeMedida> _unidadeMedidaRepositoryRead;
        private readonly IRepositoryRead<Setor> _setorRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;
        private readonly IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        private readonly IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> _ajusteEInformacaoValorProvenienteDocumentoFiscalRepositoryRead;
        private readonly IRepositoryRead<InformacaoNutricional> _informacaoNutricionalRepositoryRead;
        private readonly IRepositoryRead<InformacaoExtra> _informacaoExtraRepositoryRead;

        private readonly IRepositoryRead<CalculoPrecoCusto> _calculoPrecoCustoRepositoryRead;
        private readonly IRepositoryWrite<CalculoPrecoCusto> _calculoPrecoCustoRepositoryWrite;

        private readonly IRepositoryRead<FaseProducao> _faseProducaoRepositoryRead;
        private readonly IRepositoryRead<Custo> _custoRepositoryRead;
        private readonly IEstoqueFisicoQuantidadeRepositoryRead _estoqueFisicoQuantidadeRepositoryRead;

        private readonly IRepositoryRead<SaldoIcmsStRetido> _saldoIcmsStRetidoRepositoryRead;
        private readonly IRepositoryBaseWrite<SaldoIcmsStRetido> _saldoIcmsStRetidoRepositoryWrite;

        /// <summary>
        /// Atualizar uses this to load the stored ProdutoServico so it can be passed to
        /// CompararComponentes next to the incoming version.
        /// </summary>
        private readonly IRepositoryRead<ProdutoServico> _produtoServicoRepositoryRead;

        private readonly IPrecoRepositoryPafWrite _precoRepositoryPafWrite;
        /// <summary>
        /// Read by ObterEmitente, keyed by the company id taken from the user identity.
        /// </summary>
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IRepositoryRead<AlteracaoPreco> _alteracaoPrecoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryBaseWrite<LogComponenteAlterado> _logComponenteAlteradoRepositoryWrite;
        private readonly IMenuRapidoRepositoryRead _menuRepositoryRead;
        private readonly IMenuRapidoRepositoryWrite _menuRepositoryWrite;
        private readonly IOrdemProducaoRepositoryRead _ordemProducaoRepositoryRead;

        /// <summary>
        /// Only assigns each injected dependency to its field. There are no null checks, so a null
        /// dependency shows up only when a method first uses that field.
        /// </summary>
        public ProdutoServicoAppService(IRepositoryRead<ProdutoServico> produtoServicoRepositoryRead,
            ITributacaoFederalRepositoryRead tributacaoFederalRepository,
            IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead,
            IRepositoryRead<TributacaoMunicipal> tributacaoMunicipalRepository,
            IRepositoryRead<TipoPersonalizado> tipoPersonalizadoRepository,
            IRepositoryRead<UnidadeMedida> unidadeMedidaRepository,
            IRepositoryRead<Setor> setorRepository,
            IRepositoryRead<Impressora> impressoraRepositoryBaseRead,
            IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
            IRepositoryRead<CalculoPrecoCusto> calculoPrecoCustoRepositoryRead,
            IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IPrecoRepositoryPafWrite precoRepositoryPafWrite,
            IRepositoryRead<Emitente> emitenteRepositoryRead,
            IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead,
            IPrecoRepositoryRead precoRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            ITanqueRepositoryRead tanqueRepositoryRead,
            IRepositoryRead<AlteracaoPreco> alteracaoPrecoRepositoryRead,
            IRepositoryWrite<CalculoPrecoCusto> calculoPrecoCustoRepositoryWrite,
            IRepositoryRead<FaseProducao> faseProducaoRepositoryRead,
            IRepositoryRead<Custo> custoRepositoryRead,
            IEstoqueFisicoQuantidadeRepositoryRead estoqueFisicoQuantidadeRepositoryRead,
            IRepositoryRead<SaldoIcmsStRetido> saldoIcmsStRetidoRepositoryRead,
            IRepositoryBaseWrite<SaldoIcmsStRetido> saldoIcmsStRetidoRepositoryWrite,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<InformacaoNutricional> informacaoNutricionalRepositoryRead,
            IRepositoryRead<InformacaoExtra> informacaoExtraRepositoryRead,
            IRepositoryRead<AjusteEInformacaoValorProvenienteDocumentoFiscal> ajusteEInformacaoValorProvenienteDocumentoFiscalRepositoryRead,
            IRepositoryBaseWrite<LogComponenteAlterado> logComponenteAlteradoRepositoryWrite,
            IRepositoryRead<TributacaoIbsCbs> tributacaoIbsCbsRepositoryRead,
            IRepositoryRead<TributacaoIs> tributacaoIsRepositoryRead,
            IMenuRapidoRepositoryRead menuRepositoryRead,
            IMenuRapidoRepositoryWrite menuRepositoryWrite,
            IOrdemProducaoRepositoryRead ordemProducaoRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;


            _precoRepositoryPafWrite = precoRepositoryPafWrite;
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _precoRepositoryRead = precoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
            _alteracaoPrecoRepositoryRead = alteracaoPrecoRepositoryRead;
            _calculoPrecoCustoRepositoryWrite = calculoPrecoCustoRepositoryWrite;
            _faseProducaoRepositoryRead = faseProducaoRepositoryRead;
            _custoRepositoryRead = custoRepositoryRead;
            _estoqueFisicoQuantidadeRepositoryRead = estoqueFisicoQuantidadeRepositoryRead;
            _saldoIcmsStRetidoRepositoryRead = saldoIcmsStRetidoRepositoryRead;
            _saldoIcmsStRetidoRepositoryWrite = saldoIcmsStRetidoRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _informacaoNutricionalRepositoryRead = informacaoNutricionalRepositoryRead;
            _informacaoExtraRepositoryRead = informacaoExtraRepositoryRead;
            _ajusteEInformacaoValorProvenienteDocumentoFiscalRepositoryRead = ajusteEInformacaoValorProvenienteDocumentoFiscalRepositoryRead;
            _logComponenteAlteradoRepositoryWrite = logComponenteAlteradoRepositoryWrite;
            _tributacaoIbsCbsRepositoryRead = tributacaoIbsCbsRepositoryRead;
            _tributacaoIsRepositoryRead = tributacaoIsRepositoryRead;
            _menuRepositoryRead = menuRepositoryRead;
            _menuRepositoryWrite = menuRepositoryWrite;
            _ordemProducaoRepositoryRead = ordemProducaoRepositoryRead;

            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _tributacaoFederalRepositoryRead = tributacaoFederalRepository;
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _tributacaoMunicipalRepository = tributacaoMunicipalRepository;
            _tipoPersonalizadoRepositoryRead = tipoPersonalizadoRepository;
            _unidadeMedidaRepositoryRead = unidadeMedidaRepository;
            _setorRepositoryRead = setorRepository;
            _impressoraRepositoryRead = impressoraRepositoryBaseRead;
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
            _calculoPrecoCustoRepositoryRead = calculoPrecoCustoRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
        }

        /// <summary>
        /// Validates the internal code only for weighed products. A non-Produto ProdutoServico, a
        /// Produto with Pesavel false, or a blank or whitespace CodigoInterno all return without
        /// checking, so services and ordinary products are never blocked here.
        /// </summary>
        private void ValidarCodigoInternoBalanca(ProdutoServico produtoServico, IUsuarioIdentity usuarioIdentity)
        {
            // The as cast gives null for any ProdutoServico that is not a Produto. The null test
            // on the next line then turns that into an early return, not a cast exception.
            var produto = produtoServico as Produto;

            if (produto is null ||
                !produto.Pesavel ||
                string.IsNullOrWhiteSpace(produtoServico.CodigoInterno))
            {
                return;
            }

            // The digit setting is read fresh from configuration on every call, through
            // Saida.DigitosCodigoInformacaoCodigoBarras. A configuration change therefore applies
            // to the next add or update without a restart.
            var digitosCodigo = _configuracaoRepositoryRead.Get(usuarioIdentity)
                .Saida
                .DigitosCodigoInformacaoCodigoBarras;
            // Turns the stored configuration value into a plain digit count. That count is used
            // both for the validity check and in the error text, so the two stay consistent.
            int quantidadeDigitos = TiposDigitosCodigoInformacaoCodigoBarras.ObterQuantidadeDigitos(digitosCodigo.Valor);

            // When CodigoValidoParaBalanca returns false, AssertionConcern fails with this
            // message, which names the digit count and the configuration setting. The exception
            // ends Adicionar or Atualizar before anything is written.
            AssertionConcern.AssertArgumentTrue(
                TiposDigitosCodigoInformacaoCodigoBarras.CodigoValidoParaBalanca(produtoServico.CodigoInterno, quantidadeDigitos),
                $"O código interno de produto pesável deve conter apenas números e ter no máximo {quantidadeDigitos} dígitos, " +
                    $"conforme a configuração 'Quantidade de dígitos do código configurados na balança'.");
        }

        /// <summary>
        /// Creates a new per-company record. The DTO must be non-null and still transient, meaning
        /// it has no identity yet. Identifiers and the weighed-product code are validated before
        /// the domain entity is built and added.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> Adicionar(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(produtoServicoEmpresaDto, "ProdutoServicoEmpresa");
            // IsTransient must be true. A DTO that already carries an id is rejected as invalid,
            // which stops Adicionar from being used to overwrite an existing record.
            AssertionConcern.AssertArgumentTrue(produtoServicoEmpresaDto.IsTransient(), string.Format(Messages.exception_Invalido, "ProdutoServicoEmpresa"));

            // ValidarIdentificadores runs against the nested ProdutoServico converted with Morfar.
            // Like the scale-code check below, it runs before the write, so a failure leaves the
            // store untouched.
            _produtoServicoEmpresaRepositoryRead.ValidarIdentificadores(produtoServicoEmpresaDto.ProdutoServico.Morfar());

            // The nested product is converted again with Morfar for this check rather than reusing
            // the result from the line above.
            ValidarCodigoInternoBalanca(produtoServicoEmpresaDto.ProdutoServico.Morfar(), usuarioIdentity);

            // Morfar receives the user's IdEmpresa and NomeUsuario, so the new entity is tied to
            // the caller's company and user name from the identity, not to values supplied in the
            // DTO.
            Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa produtoServicoEmpresa = produtoServicoEmpresaDto.Morfar(usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);

            // Add is called synchronously. Any exception from the repository propagates before the
            // returned task is created.
            _produtoServicoEmpresaRepositoryWrite.Add(produtoServicoEmpresa);

            // Unlike Atualizar, the result is projected from the in-memory entity just added, not
            // re-read from the store. Task.Factory.StartNew runs the projection on a thread-pool
            // task that the caller awaits.
            return await Task.Factory.StartNew(() => produtoServicoEmpresa.ProjectedAsDto());
        }

        /// <summary>
        /// Loads the issuer entity whose id equals the user's company id. ObjectId.Parse throws a
        /// FormatException when IdEmpresa is not a valid 24-character hexadecimal ObjectId string.
        /// </summary>
        private Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            return _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }

        /// <summary>
        /// Updates an existing per-company record. The stored product is passed to
        /// CompararComponentes, identifiers and the weighed-product code are validated, the state
        /// tax change date may be stamped, and after Update the record is read back and projected.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> Atualizar(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(produtoServicoEmpresaDto, "ProdutoServicoEmpresa");
            // Both the record and its nested ProdutoServico must already have identities. A
            // transient outer DTO fails here, and a transient inner product fails on the next
            // line.
            AssertionConcern.AssertArgumentFalse(produtoServicoEmpresaDto.IsTransient(), string.Format(Messages.exception_Invalido, "ProdutoServicoEmpresa"));
            AssertionConcern.AssertArgumentFalse(produtoServicoEmpresaDto.ProdutoServico.IsTransient(), string.Format(Messages.exception_Invalido, "ProdutoServico"));

            // This converted domain object is reused for CompararComponentes,
            // ValidarIdentificadores and ValidarCodigoInternoBalanca, so all three see the same
            // incoming data.
            var produtoServicoDto = produtoServicoEmpresaDto.ProdutoServico.Morfar();

            // TryParseReferencia converts the DTO's product id into the reference type GetById
            // expects. This is the stored version, as opposed to the incoming one in
            // produtoServicoDto.
            var produtoServicoRepositoryRead = _produtoServicoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(produtoServicoEmpresaDto.ProdutoServico.Id));

            // CompararComponentes receives the stored product, the incoming product, the record id
            // and the user. It runs before identifier and scale-code validation, so it executes
            // even when those later checks reject the update.
            CompararComponentes(produtoServicoRepositoryRead, produtoServicoDto,
                produtoServicoEmpresaDto.Id, usuarioIdentity);

            _produtoServicoEmpresaRepositoryRead.ValidarIdentificadores(produtoServicoDto);

            ValidarCodigoInternoBalanca(produtoServicoDto, usuarioIdentity);

            // The tax date is only considered when ProdutoEmpresa is exactly that object type and
            // its TributacaoEstadual id is neither default nor empty. In every other case the date
            // in the DTO passes through unchanged.
            if (produtoServicoEmpresaDto.ProdutoEmpresa.IsExactlyObject() && !produtoServicoEmpresaDto.ProdutoEmpresa.TributacaoEstadual.Id.IsObjectIdDefaultOrEmpty())
            {
                // RetornarChaveTributacaoEstadual is given the referenced state tax id. Its result
                // is compared with the ChaveTributacaoEstadual carried by the DTO.
                var tributacaoEstadualDtoRepositoryRead =
                    RetornarChaveTributacaoEstadual(produtoServicoEmpresaDto.ProdutoEmpresa.TributacaoEstadual.Id.TryParseReferencia());

                // For example, if the DTO carries one key and the referenced state tax yields a
                // different one, the date is set to today. If they match, the date already in the
                // DTO is kept.
                if (produtoServicoEmpresaDto.ProdutoEmpresa.ChaveTributacaoEstadual != tributacaoEstadualDtoRepositoryRead)
                {
                    // DateTime.Today is local midnight with no time part. Setting it on the DTO
                    // before the mapping below is what carries it into the domain entity, so
                    // moving this after Morfar would lose the stamp.
                    produtoServicoEmpresaDto.ProdutoEmpresa.DataUltimaAlteracaoTributacaoEstadual = DateTime.Today;
                }

            }

            // Mapping happens only after the tax date stamp, with the caller's IdEmpresa and
            // NomeUsuario, as in Adicionar.
            Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa produtoServicoEmpresa = produtoServicoEmpresaDto.Morfar(usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);

            // Unlike Add in Adicionar, Update also receives the user identity.
            _produtoServicoEmpresaRepositoryWrite.Update(produtoServicoEmpresa, usuarioIdentity);

            // The record is looked up by its id within the user's context, so the returned DTO
            // reflects what the store holds after Update rather than the entity that was sent.
            var daBase = _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, produtoServicoEmpresa.Id, usuarioIdentity);

            // The projection runs on a StartNew task, so any exception from ProjectedAsDto
            // surfaces when the caller awaits the result.
            return await Task.Factory.StartNew(() => daBase.ProjectedAsDto());
        }
    }
}
