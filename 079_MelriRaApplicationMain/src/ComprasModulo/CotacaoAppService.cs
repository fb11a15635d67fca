/*
 * Application service for purchase quotations (Cotacao). It checks incoming DTOs with
 * AssertionConcern, turns them into domain aggregates through CotacaoProjection, saves them
 * through the write repository and returns them projected back to DTOs. Most state changes go
 * through AlterarSituacao, which loads the aggregate by reference, runs one domain action on it,
 * updates it and projects it. The token-based response path loads by token instead. Searches share
 * one paging helper, and the evaluation (apuracao) settings are rebuilt from the company
 * configuration on each call that needs them.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.ComprasProjection.Cotacoes;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Services.CotacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Resources;

namespace MelriRa.Application.Main.ComprasModulo
{
    public class CotacaoAppService : ICotacaoAppService
    {
        private readonly ICotacaoRepositoryRead _cotacaoRepositoryRead;
        private readonly ICotacaoRepositoryWrite _cotacaoRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Used only by AdicionarAsync, where Proximo supplies the number of a new quotation from
        /// the sequence named in the configuration.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead _relacaoProdutoServicoEmpresaFornecedorRepositoryRead;

        public CotacaoAppService(ICotacaoRepositoryRead cotacaoRepositoryRead, ICotacaoRepositoryWrite cotacaoRepositoryWrite,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead relacaoProdutoServicoEmpresaFornecedorRepositoryRead)
        {
            _cotacaoRepositoryRead = cotacaoRepositoryRead;
            _cotacaoRepositoryWrite = cotacaoRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _relacaoProdutoServicoEmpresaFornecedorRepositoryRead = relacaoProdutoServicoEmpresaFornecedorRepositoryRead;
        }

        /// <summary>
        /// Creation path: the DTO must be transient (no identity yet). The company and number are
        /// set here from the caller's identity and the sequence, not from the DTO. The aggregate is
        /// built with the user name before it is added.
        /// </summary>
        public async Task<CotacaoDto> AdicionarAsync(CotacaoDto cotacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(cotacaoDto, "cotacaoDto");
            AssertionConcern.AssertArgumentTrue(cotacaoDto.IsTransient(), string.Format(Messages.exception_Invalido, "cotacaoDto"));

            var configuracaoMain = _configuracaoRepositoryRead.Get(usuarioIdentity);

            // Whatever company the caller sent is replaced, so a quotation is always created under
            // the logged-in user's company.
            cotacaoDto.EmpresaReferencia = usuarioIdentity.IdEmpresa;
            // The sequence reference is a string in the configuration. MongoDB's ObjectId.Parse
            // throws if it is not a valid ObjectId, and that happens before anything is added.
            cotacaoDto.Numero = _sequenciaMovimentacaoRepositoryWrite.Proximo(MongoDB.Bson.ObjectId.Parse(configuracaoMain.Entrada.SequenciaMovimentacaoCotacao.Referencia));

            var cotacao = CotacaoProjection.Morfar(cotacaoDto, usuarioIdentity.NomeUsuario);

            _cotacaoRepositoryWrite.Add(cotacao);

            // The insert has already run synchronously; only the projection to a DTO runs inside
            // the started task.
            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsDto(cotacao));
        }

        /// <summary>
        /// Update path: the DTO must already have an identity. ObterCotacao asserts that the stored
        /// quotation exists. A fresh aggregate built from the DTO is then handed to the stored
        /// one's Atualizar, which receives the DTO's data, and the stored aggregate is the one that
        /// gets saved.
        /// </summary>
        public async Task<CotacaoDto> AtualizarAsync(CotacaoDto cotacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(cotacaoDto, "cotacaoDto");
            AssertionConcern.AssertArgumentFalse(cotacaoDto.IsTransient(), string.Format(Messages.exception_Invalido, "cotacaoDto"));

            var cotacao = ObterCotacao(cotacaoDto.Id);

            cotacao.Atualizar(CotacaoProjection.Morfar(cotacaoDto, usuarioIdentity.NomeUsuario), usuarioIdentity.NomeUsuario);

            _cotacaoRepositoryWrite.Update(cotacao);

            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsDto(cotacao));
        }

        /// <summary>
        /// Unlike ObterCotacao, this lookup does not assert that the quotation exists. The
        /// repository result goes straight to the projection.
        /// </summary>
        public async Task<CotacaoDto> ObterPorReferenciaAsync(string referencia)
        {
            var cotacao = _cotacaoRepositoryRead.GetById(CotacaoItensProjection.ObterObjectId(referencia));

            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsDto(cotacao));
        }

        /// <summary>
        /// Only an empty token is rejected. As in ObterPorReferenciaAsync, a token with no match is
        /// not asserted and goes to the projection as found.
        /// </summary>
        public async Task<CotacaoDto> ObterPorTokenAsync(string token)
        {
            AssertionConcern.AssertArgumentNotEmpty(token, "O token de acesso não foi informado.");

            var cotacao = _cotacaoRepositoryRead.FindOne(CotacaoSpecification.PorToken(token));

            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsDto(cotacao));
        }

        /// <summary>
        /// The three searches differ only in the specification. Each one is restricted to the
        /// company taken from the caller's identity, and pages default to page 1 with 30 rows.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivosAsync(string informacao, IUsuarioIdentity usuarioIdentity, Int16 pagina = 1, Int16 tamanho = 30)
        {
            return await Pesquisar(CotacaoSpecification.AtivasPorEmpresa(ObterEmpresaReferencia(usuarioIdentity)), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativosAsync(string informacao, IUsuarioIdentity usuarioIdentity, Int16 pagina = 1, Int16 tamanho = 30)
        {
            return await Pesquisar(CotacaoSpecification.InativasPorEmpresa(ObterEmpresaReferencia(usuarioIdentity)), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarPorSituacaoAsync(string informacao, Int32 codigoSituacao, IUsuarioIdentity usuarioIdentity, Int16 pagina = 1, Int16 tamanho = 30)
        {
            return await Pesquisar(CotacaoSpecification.PorEmpresaESituacao(ObterEmpresaReferencia(usuarioIdentity), codigoSituacao), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Pairs each participant with each quotation item for which that supplier has its own
        /// product code. Example: the participant's supplier has relations A→"X1", A→"X2" and B→""
        /// (blank), and the items link products A and C. That yields one entry: participant, item
        /// A, "X1".
        /// </summary>
        public async Task<IEnumerable<CodigoFornecedorCotacaoDto>> ObterCodigosFornecedorAsync(string referencia)
        {
            var cotacaoDto = await ObterPorReferenciaAsync(referencia);
            // Items without a linked product can never match a supplier relation, so they are
            // dropped once here, before the participant loop.
            var itensComProduto = HelperIEnumerable.ToListEmptyWhenNull(cotacaoDto.Itens).Where(x => !string.IsNullOrWhiteSpace(x.ProdutoServicoEmpresaReferencia)).ToList();
            var codigosFornecedor = new List<CodigoFornecedorCotacaoDto>();

            foreach (var participanteDto in HelperIEnumerable.ToListEmptyWhenNull(cotacaoDto.Participantes))
            {
                // Participants with no supplier, or with a blank supplier reference, produce no
                // codes and cause no repository query.
                string pessoaReferencia = participanteDto.Fornecedor == null ? string.Empty : participanteDto.Fornecedor.PessoaReferencia;

                if (string.IsNullOrWhiteSpace(pessoaReferencia))
                {
                    continue;
                }

                // Blank codes are removed before grouping. A product that has one blank and one
                // filled code therefore still gets the filled one. Keys use the ObjectId's string
                // form so they compare with the DTO's string references. First keeps the first
                // code per product in the order the repository returns them.
                var codigoPorProdutoServico = HelperIEnumerable.ToListEmptyWhenNull(_relacaoProdutoServicoEmpresaFornecedorRepositoryRead.GetPorFornecedor(pessoaReferencia))
                    .Where(x => !string.IsNullOrWhiteSpace(x.CodigoFornecedor))
                    .GroupBy(x => x.ProdutoServicoEmpresaReferencia.ToString())
                    .ToDictionary(x => x.Key, x => x.First().CodigoFornecedor);

                foreach (var itemDto in itensComProduto)
                {
                    string codigoFornecedor;

                    if (codigoPorProdutoServico.TryGetValue(itemDto.ProdutoServicoEmpresaReferencia, out codigoFornecedor))
                    {
                        codigosFornecedor.Add(new CodigoFornecedorCotacaoDto
                        {
                            ParticipanteReferencia = participanteDto.Id,
                            ItemCotacaoReferencia = itemDto.Id,
                            CodigoFornecedor = codigoFornecedor
                        });
                    }
                }
            }

            return codigosFornecedor;
        }

        /// <summary>
        /// Shared paging helper: informacao is passed to the repository as the search text, and
        /// results are sorted by Numero in descending order. The page metadata and the projected
        /// list are combined into one PaginaEntityDto.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Cotacao> specification, string informacao, Int16 pagina, Int16 tamanho)
        {
            var page = await _cotacaoRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending, c => c.Numero);
            
            return PaginaProjection.ProjectedAsDto(page, CotacaoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Not paged: every quotation of the caller's company that matches the period is returned.
        /// The dates are passed to the specification as given.
        /// </summary>
        public async Task<IEnumerable<CotacaoDto>> ObterPorPeriodoAsync(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            var listaCotacao = await _cotacaoRepositoryRead.FindAsync(CotacaoSpecification.PorEmpresaEPeriodo(ObterEmpresaReferencia(usuarioIdentity), dataInicial, dataFinal));

            return CotacaoProjection.ProjectedAsCollectionDto(listaCotacao);
        }

        /// <summary>
        /// Abrir, Reabrir and Cancelar only capture the user name and the optional observation.
        /// Whether a transition is allowed is left to the aggregate method that AlterarSituacao
        /// calls.
        /// </summary>
        public async Task<CotacaoDto> AbrirAsync(string referencia, IUsuarioIdentity usuarioIdentity, string observacao = null)
        {
            return await AlterarSituacao(referencia, cotacao => cotacao.Abrir(usuarioIdentity.NomeUsuario, observacao));
        }

        public async Task<CotacaoDto> ReabrirAsync(string referencia, IUsuarioIdentity usuarioIdentity, string observacao = null)
        {
            return await AlterarSituacao(referencia, cotacao => cotacao.Reabrir(usuarioIdentity.NomeUsuario, observacao));
        }

        public async Task<CotacaoDto> CancelarAsync(string referencia, IUsuarioIdentity usuarioIdentity, string observacao = null)
        {
            return await AlterarSituacao(referencia, cotacao => cotacao.Cancelar(usuarioIdentity.NomeUsuario, observacao));
        }

        /// <summary>
        /// pedidosGerados is optional here and goes to Morfar as is, even when null.
        /// </summary>
        public async Task<CotacaoDto> FecharAsync(string referencia, IUsuarioIdentity usuarioIdentity, IEnumerable<PedidoCompraGeradoDto> pedidosGerados = null, string observacao = null)
        {
            return await AlterarSituacao(referencia, cotacao => cotacao.Fechar(usuarioIdentity.NomeUsuario, observacao, CotacaoProjection.Morfar(pedidosGerados)));
        }

        /// <summary>
        /// Same mapping as in FecharAsync, but the orders go to RegistrarPedidosCompraGerados
        /// instead of Fechar. The list is not asserted here.
        /// </summary>
        public async Task<CotacaoDto> RegistrarPedidosGeradosAsync(string referencia, IUsuarioIdentity usuarioIdentity, IEnumerable<PedidoCompraGeradoDto> pedidosGerados, string observacao = null)
        {
            return await AlterarSituacao(referencia, cotacao => cotacao.RegistrarPedidosCompraGerados(CotacaoProjection.Morfar(pedidosGerados), usuarioIdentity.NomeUsuario, observacao));
        }

        /// <summary>
        /// The item and product references arrive as strings and are converted to ObjectIds, and
        /// the grades are mapped, inside the action. So conversion runs only after AlterarSituacao
        /// has loaded the quotation.
        /// </summary>
        public async Task<CotacaoDto> VincularProdutoItemAsync(string referencia, string itemReferencia, string produtoServicoEmpresaReferencia, string codigoInterno, string codigoBarras, string unidadeMedida, string marca, IEnumerable<GradeItemCotacaoDto> grades, IUsuarioIdentity usuarioIdentity)
        {
            return await AlterarSituacao(referencia, cotacao => cotacao.VincularProdutoItem(
                CotacaoItensProjection.ObterObjectId(itemReferencia),
                CotacaoItensProjection.ObterObjectId(produtoServicoEmpresaReferencia),
                codigoInterno,
                codigoBarras,
                unidadeMedida,
                marca,
                CotacaoItensProjection.Morfar(grades)
            ));
        }

        public async Task<CotacaoDto> RegistrarRespostaAsync(string referencia, string participanteReferencia, RespostaCotacaoDto respostaDto, IUsuarioIdentity usuarioIdentity)
        {
            // Checked before anything is loaded, so a missing response fails without a repository
            // read.
            AssertionConcern.AssertArgumentNotNull(respostaDto, "A resposta do fornecedor não foi informada.");

            return await AlterarSituacao(referencia, cotacao => cotacao.RegistrarResposta(CotacaoItensProjection.ObterObjectId(participanteReferencia), CotacaoProjection.Morfar(respostaDto)));
        }

        /// <summary>
        /// Supplier-facing path with no user identity: the quotation is found by token and must
        /// exist. The token is also passed to the aggregate together with the mapped response.
        /// </summary>
        public async Task<CotacaoDto> RegistrarRespostaPorTokenAsync(string token, RespostaCotacaoDto respostaDto)
        {
            AssertionConcern.AssertArgumentNotEmpty(token, "O token de acesso não foi informado.");
            AssertionConcern.AssertArgumentNotNull(respostaDto, "A resposta do fornecedor não foi informada.");

            var cotacao = _cotacaoRepositoryRead.FindOne(CotacaoSpecification.PorToken(token));

            AssertionConcern.AssertArgumentTrue(HelperObject.IsNotNull(cotacao), "O token informado não corresponde a nenhuma cotação.");

            cotacao.RegistrarRespostaPorToken(token, CotacaoProjection.Morfar(respostaDto));

            _cotacaoRepositoryWrite.Update(cotacao);

            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsDto(cotacao));
        }

        public async Task<CotacaoDto> RegistrarEnvioAsync(string referencia, IEnumerable<string> participantesReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // A null list becomes empty. The quotation is then still loaded and updated, just with
            // no participant changed.
            var referencias = HelperIEnumerable.ToListEmptyWhenNull(participantesReferencia);

            return await AlterarSituacao(referencia, cotacao =>
            {
                foreach (var participanteReferencia in referencias)
                {
                    var participanteCotacao = cotacao.ObterParticipante(CotacaoItensProjection.ObterObjectId(participanteReferencia));

                    // References that match no participant of this quotation are skipped silently.
                    // A repeated reference calls RegistrarEnvio again on the same participant.
                    if (!HelperObject.IsNull(participanteCotacao))
                    {
                        participanteCotacao.RegistrarEnvio();
                    }
                }
            });
        }

        /// <summary>
        /// Dry run: computes the evaluation with the current configuration and returns it without
        /// touching the quotation or saving anything.
        /// </summary>
        public async Task<IEnumerable<ApuracaoItemDto>> SimularApuracaoAsync(string referencia, IUsuarioIdentity usuarioIdentity)
        {
            var cotacao = ObterCotacao(referencia);
            var configuracao = ObterConfiguracaoApuracao(usuarioIdentity);
            var apuracoes = new ApuracaoCotacaoService().Apurar(cotacao, configuracao);

            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsCollectionDto(apuracoes));
        }

        public async Task<CotacaoDto> ApurarAsync(string referencia, IEnumerable<ApuracaoItemDto> apuracoesDto, IUsuarioIdentity usuarioIdentity, string observacao = null)
        {
            var cotacao = ObterCotacao(referencia);
            var apuracoesDtos = HelperIEnumerable.ToListEmptyWhenNull(apuracoesDto);
            // The caller's evaluation is used when it has at least one entry. Null or empty makes
            // the service compute one, with the same configuration SimularApuracaoAsync uses.
            var apuracoes = apuracoesDtos.Any() ? CotacaoProjection.Morfar(apuracoesDtos) : new ApuracaoCotacaoService().Apurar(cotacao, ObterConfiguracaoApuracao(usuarioIdentity));

            cotacao.Apurar(apuracoes, usuarioIdentity.NomeUsuario, observacao);
            _cotacaoRepositoryWrite.Update(cotacao);

            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsDto(cotacao));
        }

        /// <summary>
        /// Order matters: load, then act, then update, then project. If the action throws, Update
        /// is never reached and nothing is saved through this path.
        /// </summary>
        private async Task<CotacaoDto> AlterarSituacao(string referencia, Action<Cotacao> acao)
        {
            var cotacao = ObterCotacao(referencia);

            acao(cotacao);

            _cotacaoRepositoryWrite.Update(cotacao);

            return await Task.Factory.StartNew(() => CotacaoProjection.ProjectedAsDto(cotacao));
        }

        /// <summary>
        /// Shared lookup for every path that changes a quotation: the string reference is converted
        /// to an ObjectId, and a missing quotation fails the assertion.
        /// </summary>
        private Cotacao ObterCotacao(string referencia)
        {
            var cotacao = _cotacaoRepositoryRead.GetById(CotacaoItensProjection.ObterObjectId(referencia));

            AssertionConcern.AssertArgumentTrue(HelperObject.IsNotNull(cotacao), "A cotação informada não foi encontrada.");

            return cotacao;
        }

        /// <summary>
        /// The three tie-break criteria are cast from stored values and kept in a fixed order:
        /// first, second, third. The interest rate and tie tolerance are stored as percentages and
        /// passed as fractions, so a stored 2.5 becomes 0.025.
        /// </summary>
        private ConfiguracaoApuracaoCotacao ObterConfiguracaoApuracao(IUsuarioIdentity usuarioIdentity)
        {
            var entrada = _configuracaoRepositoryRead.Get(usuarioIdentity).Entrada;
            var criteriosDesempate = new List<CriterioDesempateCotacao>
            {
                (CriterioDesempateCotacao)entrada.PrimeiroCriterioDesempateCotacao.Valor,
                (CriterioDesempateCotacao)entrada.SegundoCriterioDesempateCotacao.Valor,
                (CriterioDesempateCotacao)entrada.TerceiroCriterioDesempateCotacao.Valor
            };

            return new ConfiguracaoApuracaoCotacao(
                entrada.ConsiderarFreteNaApuracaoCotacao.Valor,
                entrada.ConsiderarOutrosCustosNaApuracaoCotacao.Valor,
                entrada.ConsiderarPrazoPagamentoNaApuracaoCotacao.Valor,
                entrada.TaxaJurosMensalApuracaoCotacao.Valor / 100,
                entrada.PercentualToleranciaEmpateCotacao.Valor / 100,
                criteriosDesempate
            );
        }

        /// <summary>
        /// Converts the company id carried by the user identity into the ObjectId that the
        /// company-scoped specifications expect.
        /// </summary>
        private static MongoDB.Bson.ObjectId ObterEmpresaReferencia(IUsuarioIdentity usuarioIdentity)
        {
            return CotacaoItensProjection.ObterObjectId(usuarioIdentity.IdEmpresa);
        }
    }
}
