/*
 * Application service for payable installments (ParcelaPagamento). It creates, updates, searches,
 * reverses, renegotiates and settles them through the read and write repositories, converting
 * between DTOs and domain objects with PagamentoProjection. Attachments live on disk beside the
 * running executable: images are named "{id}-{n}.png" and other files "{id}-{original name}". When
 * a save brings new attachments of a kind, the stored ones of that kind for the id are deleted
 * before the incoming list is written. Searches turn the request into a specification and pass it,
 * with a sort expression chosen by code, to a paged repository query. Settlement is carried out by
 * a domain quitacao object; the service then saves the settled installments and adds any remaining
 * pending one as a new record.
 */
using MoreLinq;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Infrastructure.Crosscutting.Dto.Ordenacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    /// <summary>
    /// Implements the payment contracts, the advanced-search contract and the reference contracts
    /// for PagamentoDto over ParcelaPagamento records.
    /// </summary>
    public class PagamentoAppService : IPagamentoAppService, IPesquisaAvancadaAppService, IReferenciaAppService<PagamentoDto>, IReferenciaAtualizarAppService<PagamentoDto>
    {
        /// <summary>
        /// Read access to financial accounts, used to list active accounts for forms and
        /// settlement.
        /// </summary>
        private readonly IContaRepositoryRead _contaRepositoryRead;
        /// <summary>
        /// Write access to the installment store; every insert and update in this service goes
        /// through it.
        /// </summary>
        private readonly IRepositoryWrite<ParcelaPagamento> _parcelaPagamentoRepositoryWrite;
        /// <summary>
        /// Read access to installments, used for lookups by id, paged searches, totals, history and
        /// order numbering.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        /// <summary>
        /// Read access to the issuing company, loaded by the id of the user's company.
        /// </summary>
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        /// <summary>
        /// Tree repository for the chart of accounts; PreencherDto flattens its nodes into a list.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryTreeRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryTreeRead;
        private readonly IRelogioService _relogioService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        /// <summary>
        /// Receives every dependency by injection and only stores it; no repository is queried
        /// here.
        /// </summary>
        public PagamentoAppService(
            IContaRepositoryRead contaRepositoryRead,
            IRepositoryWrite<ParcelaPagamento> parcelaPagamentoRepositoryWrite,
            IParcelaRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead,
            IRepositoryRead<Emitente> emitenteRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryTreeRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryTreeRead,
            IRelogioService relogioService,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _contaRepositoryRead = contaRepositoryRead;
            _parcelaPagamentoRepositoryWrite = parcelaPagamentoRepositoryWrite;
            _parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _planoContaRepositoryTreeRead = planoContaRepositoryTreeRead;
            _centroCustoRepositoryTreeRead = centroCustoRepositoryTreeRead;
            _relogioService = relogioService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        #region Manipulação de Anexos

        /// <summary>
        /// Uses the folder of the process's main module rather than the working directory, so
        /// attachments resolve to the same place however the process is launched.
        /// </summary>
        private string PastaExecutavel
        {
            get { return System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName); }
        }

        /// <summary>
        /// Images for all payments share one folder and are told apart only by the "{reference}-"
        /// prefix in their names.
        /// </summary>
        private string PastaImagens
        {
            get { return System.IO.Path.Combine(PastaExecutavel, "Anexos", "Pagamento", "Imagens"); }
        }

        /// <summary>
        /// Non-image attachments share this folder and are told apart by the same "{reference}-"
        /// prefix.
        /// </summary>
        private string PastaArquivos
        {
            get { return System.IO.Path.Combine(PastaExecutavel, "Anexos", "Pagamento", "Arquivos"); }
        }

        /// <summary>
        /// The reference is placed both inside a GetFiles search pattern and inside file names, so
        /// it must be non-empty and hold no path separators or other invalid name characters. The
        /// '*' and '?' wildcards are rejected explicitly, because inside a pattern they would match
        /// files of other references.
        /// </summary>
        private static bool ReferenciaValida(string referencia)
        {
            return !string.IsNullOrEmpty(referencia)
                   && referencia.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) < 0
                   && referencia.IndexOfAny(new[] { '*', '?' }) < 0;
        }

        /// <summary>
        /// Returns the stored images of one payment as raw bytes. An invalid reference yields an
        /// empty list without touching the disk.
        /// </summary>
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterImagens(string pagamentoReferencia)
        {
            if (!ReferenciaValida(pagamentoReferencia))
            {
                return Enumerable.Empty<AnexoPagamentoRecebimentoDto>();
            }

            // Creating the folder first means GetFiles below never meets a missing directory on a
            // first run.
            if (!System.IO.Directory.Exists(PastaImagens))
            {
                System.IO.Directory.CreateDirectory(PastaImagens);
            }

            // Matches "{reference}-*.png" and reads each file fully into memory on a worker task.
            // For reference "abc" it would return "abc-1.png" and "abc-2.png" but not "abd-1.png".
            var imagens = await Task.Factory.StartNew(() =>
            {
                var dirInfo = new System.IO.DirectoryInfo(PastaImagens);

                return dirInfo.GetFiles(string.Format("{0}-*.png", pagamentoReferencia))
                              .Select(fileInfo => new AnexoPagamentoRecebimentoDto
                              {
                                  FileName = fileInfo.Name,
                                  Image = System.IO.File.ReadAllBytes(fileInfo.FullName),
                                  DataCriacao = fileInfo.CreationTime
                              }).ToList();
            });

            return imagens;
        }

        /// <summary>
        /// Returns the stored non-image attachments of one payment, with their content in Base64
        /// and the original name recovered from the stored file name.
        /// </summary>
        public async Task<IEnumerable<AnexoPagamentoRecebimentoDto>> ObterArquivos(string pagamentoReferencia)
        {
            if (!ReferenciaValida(pagamentoReferencia))
            {
                return Enumerable.Empty<AnexoPagamentoRecebimentoDto>();
            }

            if (!System.IO.Directory.Exists(PastaArquivos))
            {
                System.IO.Directory.CreateDirectory(PastaArquivos);
            }

            var arquivos = await Task.Factory.StartNew(() =>
            {
                var dirInfo = new System.IO.DirectoryInfo(PastaArquivos);

                // NomeArquivo splits the stored name at the first '-' only, so
                // "abc-nota-fiscal.pdf" gives back "nota-fiscal.pdf". A name can reach index 1
                // only because the pattern guarantees a '-' after the reference.
                return dirInfo.GetFiles(string.Format("{0}-*", pagamentoReferencia))
                              .Select(fileInfo => new AnexoPagamentoRecebimentoDto
                              {
                                  FileName = fileInfo.Name,
                                  Arquivo = Convert.ToBase64String(System.IO.File.ReadAllBytes(fileInfo.FullName)),
                                  NomeArquivo = (fileInfo.Name.Split(new[] { '-' }, 2))[1],
                                  DataCriacao = fileInfo.CreationTime
                              }).ToList();
            });

            return arquivos;
        }

        /// <summary>
        /// Entry point for saving attachments when the DTO already carries its persisted id.
        /// </summary>
        public void SalvarAnexosLista(PagamentoRecebimentoDto dto)
        {
            SalvarAnexos(dto, dto.Id);
        }

        /// <summary>
        /// The order of steps matters. Deleting runs before creating because the wildcard deletes
        /// would otherwise remove the files just written. The two steps key on different values:
        /// deletion uses pagamentoDto.Id, while creation uses the id argument, which in Adicionar
        /// is the id returned by the repository.
        /// </summary>
        private void SalvarAnexos(PagamentoRecebimentoDto pagamentoDto, string id)
        {
            if (!System.IO.Directory.Exists(PastaImagens))
            {
                System.IO.Directory.CreateDirectory(PastaImagens);
            }

            if (!System.IO.Directory.Exists(PastaArquivos))
            {
                System.IO.Directory.CreateDirectory(PastaArquivos);
            }

            ExcluirImagens(pagamentoDto);
            ExcluirArquivos(pagamentoDto);
            CriarAnexos(pagamentoDto, id);
        }

        /// <summary>
        /// Runs only for a valid dto.Id. Images the user explicitly removed are deleted first, by
        /// exact file name.
        /// </summary>
        private void ExcluirImagens(PagamentoRecebimentoDto dto)
        {
            if (!ReferenciaValida(dto.Id))
            {
                return;
            }

            if (dto.AnexosExluidos.Any(x => x.IsImage))
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray(),
                              string.Format("{0}-*.png", dto.Id), PastaImagens);
            }

            // When any image arrives, every stored image of the id is deleted, because
            // CriarImagensPagamento renumbers images from 1 and would otherwise leave stale higher
            // numbers behind. With no incoming images, only the explicitly removed ones are
            // deleted.
            if (dto.Anexos.Any(x => x.IsImage))
            {
                ExcluirAnexos(string.Format("{0}-*.png", dto.Id), PastaImagens);
            }
        }

        /// <summary>
        /// Same two-stage cleanup as ExcluirImagens, over the non-image folder and the "{id}-*"
        /// pattern.
        /// </summary>
        private void ExcluirArquivos(PagamentoRecebimentoDto dto)
        {
            if (!ReferenciaValida(dto.Id))
            {
                return;
            }

            if (dto.AnexosExluidos.Any())
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => !x.IsImage).Select(anexo => anexo.FileName).ToArray(),
                              string.Format("{0}-*", dto.Id), PastaArquivos);
            }

            if (dto.Anexos.Any(x => !x.IsImage))
            {
                ExcluirAnexos(string.Format("{0}-*", dto.Id), PastaArquivos);
            }
        }

        /// <summary>
        /// Deletes only the files that match the pattern and whose name is one of fileNames.
        /// Subdirectories are searched too. Any exception is logged and swallowed, so one failing
        /// file stops the rest of this loop but not the surrounding save.
        /// </summary>
        private void ExcluirAnexos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var dirInfo = new System.IO.DirectoryInfo(pasta);
                foreach (var fileInfo in dirInfo.GetFiles(pesquisa, System.IO.SearchOption.AllDirectories))
                {
                    if (HelperBool.In(fileInfo.Name, fileNames))
                    {
                        fileInfo.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// Deletes every file that matches the pattern, in the folder and its subdirectories. Like
        /// the other overload, it logs errors instead of rethrowing them.
        /// </summary>
        private void ExcluirAnexos(string pesquisa, string pasta)
        {
            try
            {
                var dirInfo = new System.IO.DirectoryInfo(pasta);
                foreach (var fileInfo in dirInfo.GetFiles(pesquisa, System.IO.SearchOption.AllDirectories))
                {
                    fileInfo.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// Skips all writing when the id cannot safely form a file name.
        /// </summary>
        private void CriarAnexos(PagamentoRecebimentoDto pagamentoDto, string id)
        {
            if (!ReferenciaValida(id))
            {
                return;
            }

            CriarImagensPagamento(pagamentoDto, id);
            CriarArquivosPagamento(pagamentoDto, id);
        }

        private void CriarImagensPagamento(PagamentoRecebimentoDto pagamentoDto, string id)
        {
            // indice grows only after a successful save, so failures leave no gaps in the
            // numbering. With three images where the second fails, the files are "id-1.png" and
            // "id-2.png".
            var indice = 1;
            foreach (var imagem in pagamentoDto.Anexos.Where(x => x.IsImage))
            {
                var imageName = string.Format("{0}-{1}.png", id, indice);

                try
                {
                    // Incoming image bytes are decompressed by HelperImage before they are turned
                    // into an image and saved. A failure on one image is logged and the loop moves
                    // on to the next.
                    var imagemDescompactada = HelperImage.Decompress(imagem.Image);
                    var image = HelperImage.ToImage(imagemDescompactada);

                    image.Save(System.IO.Path.Combine(PastaImagens, imageName));

                    indice++;
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError(string.Format("Ocorreu um erro ao criar imagem {0}", imageName), ex);
                }
            }
        }

        /// <summary>
        /// Writes each non-image attachment by decoding its Base64 content. Errors are logged per
        /// file, so a bad entry does not stop the others.
        /// </summary>
        private void CriarArquivosPagamento(PagamentoRecebimentoDto pagamentoDto, string id)
        {
            foreach (var arquivo in pagamentoDto.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var bytesImage = Convert.FromBase64String(arquivo.Arquivo);
                    // Path.GetFileName removes any directory part of the supplied name, so
                    // "docs/nota.pdf" for id "abc" becomes "abc-nota.pdf" inside PastaArquivos.
                    // Two attachments with the same name write to the same file, and WriteAllBytes
                    // overwrites it.
                    var imageName = string.Format("{0}-{1}", id, System.IO.Path.GetFileName(arquivo.NomeArquivo));

                    System.IO.File.WriteAllBytes(System.IO.Path.Combine(PastaArquivos, imageName), bytesImage);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, ex);
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates a new payment, which requires a transient DTO. The order number is reserved
        /// before the DTO is converted, so every installment built from it carries the next Ordem
        /// for that person and document.
        /// </summary>
        public async Task<PagamentoDto> Adicionar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), String.Format(Messages.exception_Invalido, "dto"));

            dto.Ordem = this.ObterProximaOrdem(ObjectId.Parse(dto.Pessoa.Id), dto.Documento);

            var pagamento = PagamentoProjection.MorfarPagamento(dto, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario);

            // The installments are finalized in the domain before they are saved.
            pagamento.EfetivarParcelas(usuarioIdentity.NomeUsuario, "", false);

            var parcelas = pagamento.Parcelas.OfType<ParcelaPagamento>();
            // All installments are stored in one Add. The first one is then read back, and its id
            // is used for the result and as the attachment folder key.
            _parcelaPagamentoRepositoryWrite.Add(parcelas);
            var resultado = _parcelaPagamentoRepositoryRead.GetOneBy(x => x.Id, parcelas.FirstOrDefault().Id);

            // Attachments of a multi-installment payment are stored under the first installment's
            // id only.
            SalvarAnexos(dto, resultado.Id.ToStringEmptyWhenDefault());

            var resultDto = await Task.Factory.StartNew(() => PagamentoProjection.ProjectedAsDto(resultado));

            return resultDto;
        }

        /// <summary>
        /// Updates an existing installment, which requires a non-transient DTO. The DTO is
        /// converted into a single ParcelaPagamento.
        /// </summary>
        public async Task<PagamentoDto> Atualizar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), String.Format(Messages.exception_Invalido, "dto"));

            var parcela = PagamentoProjection.Morfar(dto, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario);

            // The stored version is loaded and handed to PreservarHistorico before Update runs,
            // because after Update the old state can no longer be read.
            parcela.PreservarHistorico(_parcelaPagamentoRepositoryRead.GetOneBy(x => x.Id, parcela.Id));

            parcela.Efetivar(usuarioIdentity.NomeUsuario, null, false, true, false);

            _parcelaPagamentoRepositoryWrite.Update(parcela);

            SalvarAnexos(dto, parcela.Id.ToStringEmptyWhenDefault());

            var resultDto = await Task.Factory.StartNew(() => PagamentoProjection.ProjectedAsDto(parcela));

            return resultDto;
        }

        /// <summary>
        /// Lists active installments of the user's company in the requested situation, narrowed by
        /// the due-date option. The free text in the request goes to the repository search.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            // The cast uses 'as', so the request must carry a PesquisaPagarReceberDto.
            var informacaoPesquisa = pesquisa.Informacao as PesquisaPagarReceberDto;
            var specification = ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresaPorSituacao(usuarioIdentity.IdEmpresa, informacaoPesquisa.Situacao.Codigo);

            specification = ObterSpecficationOpcaoVencimento(informacaoPesquisa, specification);

            return await this.Pesquisar(specification, informacaoPesquisa.Informacao, informacaoPesquisa.Ordenacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Mirror of PesquisarAtivos, for inactive installments.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var informacaoPesquisa = pesquisa.Informacao as PesquisaPagarReceberDto;
            var specification = ParcelaSpecification<ParcelaPagamento>.InativoPorEmpresaPorSituacao(usuarioIdentity.IdEmpresa, informacaoPesquisa.Situacao.Codigo);

            specification = ObterSpecficationOpcaoVencimento(informacaoPesquisa, specification);

            return await this.Pesquisar(specification, informacaoPesquisa.Informacao, informacaoPesquisa.Ordenacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Shared paging path for the search methods. It defaults to page 1 with 30 rows and maps
        /// the returned page into a PaginaEntityDto.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<ParcelaPagamento> specification, String informacao,
                                          OrdenacaoDto ordenacao, short pagina = 1, short tamanho = 30)
        {
            var sortExpression = RetornarOrdenacao(ordenacao);
            var page = await _parcelaPagamentoRepositoryRead.Find(specification, informacao, pagina, tamanho, ordenacao.SortType, sortExpression);

            return PaginaProjection.ProjectedAsDto(page,
                                                   PagamentoProjection.ProjectedAsCollectionDto(page.Lista));
        }

        /// <summary>
        /// Chooses only the field to sort by; the direction comes separately from
        /// ordenacao.SortType. Codes come in pairs on the same field: 1 and 2 sort by due date, 5
        /// and 6 by settlement date, 7 and 8 by issue date. Any other code, 3 for example, sorts by
        /// Documento.
        /// </summary>
        private static Expression<Func<ParcelaPagamento, object>> RetornarOrdenacao(OrdenacaoDto ordenacao)
        {
            Expression<Func<ParcelaPagamento, object>> sortExpression;

            switch (ordenacao.Codigo)
            {
                case 1:
                case 2:
                    sortExpression = x => x.Vencimento;
                    break;
                case 5:
                case 6:
                    sortExpression = x => x.DataQuitacao;
                    break;
                case 7:
                case 8:
                    sortExpression = x => x.DataEmissao;
                    break;
                default:
                    sortExpression = x => x.Documento;
                    break;
            }

            return sortExpression;
        }

        /// <summary>
        /// Advanced search. The request must carry a PesquisaPagamentoRecebimentoDto, and no free
        /// text is applied.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var informacaoPesquisa = pesquisaDto.Informacao as PesquisaPagamentoRecebimentoDto;
            AssertionConcern.AssertArgumentNotNull(informacaoPesquisa, "PesquisaPagamentoRecebimentoDto");

            ISpecification<ParcelaPagamento> specification;
            String informacao;
            RetornarFiltros(pesquisaDto, out specification, out informacao, usuarioIdentity);

            return await this.Pesquisar(specification, informacao, informacaoPesquisa.Ordenacao, pesquisaDto.Pagina, pesquisaDto.Tamanho);
        }

        /// <summary>
        /// Builds its filter through RetornarFiltros, the same path as PesquisarAvancado, so the
        /// totals cover the same installments as the listing. It accepts both the advanced and the
        /// simple request shapes.
        /// </summary>
        public async Task<TotalDto> ObterTotais(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<ParcelaPagamento> specification;
            String informacao;
            RetornarFiltros(pesquisaDto, out specification, out informacao, usuarioIdentity);

            var retorno = await _parcelaPagamentoRepositoryRead.ObterTotais(specification, informacao);
            return TotalParcelasProjection.ProjectedAsDto(retorno);
        }

        /// <summary>
        /// There are two request shapes. An advanced DTO yields the Avancado specification with an
        /// empty text. Any other request is read as a BoleanoTextoDto, where true selects active
        /// and false selects inactive installments of the user's company, and its text is returned
        /// as the search term.
        /// </summary>
        private void RetornarFiltros(PesquisaDto pesquisaDto, out ISpecification<ParcelaPagamento> specification, 
                                     out string informacao, IUsuarioIdentity usuarioIdentity)
        {
            var informacaoPesquisa = pesquisaDto.Informacao as PesquisaPagamentoRecebimentoDto;

            if (!HelperObject.IsNull(informacaoPesquisa))
            {
                TipoFiltroData tipoFiltroData = TiposFiltroData.ObterPorCodigo(informacaoPesquisa.TipoData.Codigo);

                // When Consolidado is set, an empty company reference is passed in place of
                // EmpresaReferencia. The date field that is filtered is resolved from the TipoData
                // code.
                specification = ParcelaSpecification<ParcelaPagamento>.Avancado(informacaoPesquisa.Situacao.Codigo,
                                                                                tipoFiltroData,
                                                                                informacaoPesquisa.DataHoraInicial,
                                                                                informacaoPesquisa.DataHoraFinal,
                                                                                informacaoPesquisa.PessoaReferencia,
                                                                                informacaoPesquisa.Consolidado ? string.Empty : informacaoPesquisa.EmpresaReferencia,
                                                                                informacaoPesquisa.ContaReferencia);
                informacao = string.Empty;

                return;
            }

            var informacaoPesquisaSimples = pesquisaDto.Informacao as BoleanoTextoDto;
            specification = informacaoPesquisaSimples.Boleano
                                ? ParcelaSpecification<ParcelaPagamento>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)
                                : ParcelaSpecification<ParcelaPagamento>.InativoPorEmpresa(usuarioIdentity.IdEmpresa);

            informacao = informacaoPesquisaSimples.Texto;
        }

        /// <summary>
        /// Reverses a payment. The domain Estornar changes the loaded installment and returns a new
        /// one, using the company's financial configuration. The original is updated and the new
        /// installment is added as a separate record.
        /// </summary>
        public void Estornar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var parcelaReceber = _parcelaPagamentoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var novaParcela = parcelaReceber.Estornar(usuarioIdentity.NomeUsuario, configuracao.Financeiro);

            _parcelaPagamentoRepositoryWrite.Update(parcelaReceber);
            _parcelaPagamentoRepositoryWrite.Add(novaParcela as ParcelaPagamento);
        }

        /// <summary>
        /// History of active installments of one person whose due date falls between the two dates.
        /// </summary>
        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaPessoaPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var specification = ParcelaPagamentoSpecifications.PorVencimento(ParcelaPagamentoSpecifications.PorPessoa(EntitySpecification<ParcelaPagamento>.Ativo(), pessoaReferencia), dataInicial, dataFinal);

            var historicos = await _parcelaPagamentoRepositoryRead.ObterHistoricosParcela(specification);
            return HistoricoParcelaProjection.ProjectedAsCollectionDto(historicos);
        }

        /// <summary>
        /// Finds the people in the given segmentation first, then fetches the history of their
        /// active installments due within the period.
        /// </summary>
        public async Task<IEnumerable<HistoricoParcelaDto>> ObterHistoricosParcelaTipoSegmentacaoPorPeriodo(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            var pessoaSpecification = PessoaSpecifications.PorSegmentacao(tipoSegmentacaoReferencia);
            var pessoas = _pessoaRepositoryRead.Find(pessoaSpecification);
            var pessoasId = pessoas.Select(x => x.Id);

            var specification = ParcelaPagamentoSpecifications.PorVencimento(ParcelaPagamentoSpecifications.PorPessoas(EntitySpecification<ParcelaPagamento>.Ativo(), pessoasId), dataInicial, dataFinal);

            var historicos = await _parcelaPagamentoRepositoryRead.ObterHistoricosParcela(specification);
            return HistoricoParcelaProjection.ProjectedAsCollectionDto(historicos);
        }

        /// <summary>
        /// A malformed id makes ObjectId.Parse throw before any query runs.
        /// </summary>
        public IEnumerable<PagamentoRecebimentoDto> ObterPorId(params string[] ids)
        {
            return PagamentoProjection.ProjectedAsCollectionDto(_parcelaPagamentoRepositoryRead.GetIn(x => x.Id, ids.Select(ObjectId.Parse)));
        }

        /// <summary>
        /// Prepares a settlement form with the current time from the clock service and the active
        /// accounts.
        /// </summary>
        public QuitacaoDto ObterQuitacaoDto()
        {
            var quitacaoDto = new QuitacaoDto
                {
                    DataHora = _relogioService.DataHora,
                    Contas = ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.GetByFields(x => x.Ativo)),
                };

            return quitacaoDto;
        }

        /// <summary>
        /// Builds a new, empty PagamentoDto filled with the lookup lists.
        /// </summary>
        public async Task<PagamentoDto> ObterDto()
        {
            return await this.PreencherDto(new PagamentoDto());
        }

        /// <summary>
        /// Fills the account, chart-of-accounts and cost-center lists on the given DTO and returns
        /// that same instance. The null-object variant of the DTO is rejected.
        /// </summary>
        public async Task<PagamentoDto> PreencherDto(PagamentoDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "PagamentoDto");
            AssertionConcern.AssertArgumentFalse(dto is PagamentoDtoNull, string.Format(Messages.exception_Invalido, "PagamentoDto"));

            dto.Contas = ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()));

            var planosConta = await _planoContaRepositoryTreeRead.FindAsync(EntitySpecification<PlanoConta>.Ativo());
            
            // Each tree is flattened with Obter, and Ativo is checked again on every node, so
            // inactive nodes inside an active tree are left out of the list.
            dto.PlanosConta = PlanoContaProjection.ProjectedAsCollectionDto(planosConta.SelectMany(planoConta => planoConta.Obter()).Where(x => x.Ativo));

            var centrosCusto = await _centroCustoRepositoryTreeRead.FindAsync(EntitySpecification<CentroCusto>.Ativo());
            
            dto.CentrosCusto = CentroCustoProjection.ProjectedAsCollectionDto(centrosCusto.SelectMany(centroCusto => centroCusto.Obter()).Where(x => x.Ativo));

            var resultDto = await Task.Factory.StartNew(() => dto);
            return resultDto;
        }

        /// <summary>
        /// Loads the installment, lets the domain mark it as renegotiated under the user's name,
        /// and saves it.
        /// </summary>
        public void Renegociar(PagamentoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var parcela = _parcelaPagamentoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            parcela.Renegociar(usuarioIdentity.NomeUsuario);

            _parcelaPagamentoRepositoryWrite.Update(parcela);
        }

        #region Quitação

        /// <summary>
        /// Settles the selected installments. They are loaded by id and combined with the form data
        /// into a domain quitacao, whose Executar receives ObterProximaOrdem to number any
        /// installment it creates.
        /// </summary>
        public QuitadoDto Quitar(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var parcelas = _parcelaPagamentoRepositoryRead.GetIn(x => x.Id, quitacaoDto.Parcelas.Select(x => ObjectId.Parse(x.Id)));
            var quitacao = QuitacaoProjection.Morfar(quitacaoDto, parcelas, this.ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario, false, false);
            quitacao.Executar(ObterProximaOrdem);

            // Settled installments are updated. A pending remainder created by the settlement is
            // added as a new record and also returned. SaldoDevedor is reported as 0 here.
            var listaParcelas = quitacao.ParcelasQuitadas.OfType<ParcelaPagamento>().ToListEmptyWhenNull();
            _parcelaPagamentoRepositoryWrite.Update(listaParcelas);

            if (quitacao.ParcelaPendente.IsNotNull())
            {
                var parcelaPendente = quitacao.ParcelaPendente as ParcelaPagamento;
                _parcelaPagamentoRepositoryWrite.Add(parcelaPendente);

                listaParcelas.Add(parcelaPendente);
            }

            var quitado = new QuitadoDto
                {
                    Parcelas = PagamentoProjection.ProjectedAsCollectionDto(listaParcelas),
                    SaldoDevedor = 0
                };

            return quitado;
        }

        /// <summary>
        /// Same flow as Quitar, but the conversion receives true as its fifth argument, and only
        /// the installment list is returned.
        /// </summary>
        public IEnumerable<PagamentoDto> QuitarComExtratoBancario(QuitacaoDto quitacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var parcelas = _parcelaPagamentoRepositoryRead.GetIn(x => x.Id, quitacaoDto.Parcelas.Select(x => ObjectId.Parse(x.Id)));
            var quitacao = QuitacaoProjection.Morfar(quitacaoDto, parcelas, ObterEmitente(usuarioIdentity), usuarioIdentity.NomeUsuario, true, false);
            quitacao.Executar(this.ObterProximaOrdem);

            var listaParcelas = quitacao.ParcelasQuitadas.OfType<ParcelaPagamento>().ToListEmptyWhenNull();
            _parcelaPagamentoRepositoryWrite.Update(listaParcelas);

            if (quitacao.ParcelaPendente.IsNotNull())
            {
                var parcelaPendente = quitacao.ParcelaPendente as ParcelaPagamento;
                _parcelaPagamentoRepositoryWrite.Add(parcelaPendente);

                listaParcelas.Add(parcelaPendente);
            }

            return PagamentoProjection.ProjectedAsCollectionDto(listaParcelas);
        }

        /// <summary>
        /// Adapter that gives Quitacao.Executar a numbering callback based on an installment's
        /// person and document.
        /// </summary>
        private int ObterProximaOrdem(Parcela parcela)
        {
            return this.ObterProximaOrdem(parcela.PessoaReferencia, parcela.Documento);
        }

        /// <summary>
        /// Reads every installment for the person and document and returns the highest Ordem plus
        /// one. Existing orders 1, 2 and 4 give 5. No match gives 1.
        /// </summary>
        private int ObterProximaOrdem(ObjectId pessoaReferencia, string documento)
        {
            var parcelas = _parcelaPagamentoRepositoryRead.Find(ParcelaSpecification<ParcelaPagamento>.PorPessoaEDocumento(pessoaReferencia, documento));

            if (!parcelas.Any())
            {
                return 1;
            }

            return parcelas.OrderBy(x => x.Ordem).Last().Ordem + 1;
        }

        #endregion

        /// <summary>
        /// The issuer is the user's company; IdEmpresa must parse as an ObjectId.
        /// </summary>
        private Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            var idEmitente = usuarioIdentity.IdEmpresa;

            var emitente = _emitenteRepositoryRead.GetById(ObjectId.Parse(idEmitente));
            return emitente;
        }

        /// <summary>
        /// Narrows a specification by due-date window. Code 1 is today, 3 to 6 look ahead (a year,
        /// 6 months, 30 days, 10 days) and 7 to 10 look back (10 days, 30 days, 6 months, a year).
        /// Code 2 and unknown codes leave it unchanged.
        /// </summary>
        private static ISpecification<ParcelaPagamento> ObterSpecficationOpcaoVencimento(PesquisaPagarReceberDto informacaoPesquisa, ISpecification<ParcelaPagamento> specification)
        {
            switch (informacaoPesquisa.OpcaoVencimento.Codigo)
            {
                case 1:
                    return ParcelaPagamentoSpecification.VenceHoje(specification);
                case 2:
                    return specification;
                case 3:
                    return ParcelaPagamentoSpecification.VencimentoProximoAno(specification);
                case 4:
                    return ParcelaPagamentoSpecification.VencimentoProximos6Meses(specification);
                case 5:
                    return ParcelaPagamentoSpecification.VencimentoProximos30Dias(specification);
                case 6:
                    return ParcelaPagamentoSpecification.VencimentoProximos10Dias(specification);
                case 7:
                    return ParcelaPagamentoSpecification.VencimentoUltimo10Dias(specification);
                case 8:
                    return ParcelaPagamentoSpecification.VencimentoUltimo30Dias(specification);
                case 9:
                    return ParcelaPagamentoSpecification.VencimentoUltimo6Meses(specification);
                case 10:
                    return ParcelaPagamentoSpecification.VencimentoUltimoAno(specification);
                default:
                    return specification;
            }
        }

        /// <summary>
        /// Active installments of one person in the pending situation.
        /// </summary>
        public IEnumerable<PagamentoDto> ObterPendentes(string pessoaReferencia)
        {
            return PagamentoProjection.ProjectedAsCollectionDto(_parcelaPagamentoRepositoryRead.Find(ParcelaPagamentoSpecifications.PorSituacaoPendente(ParcelaPagamentoSpecifications.PorPessoa(EntitySpecification<ParcelaPagamento>.Ativo(), pessoaReferencia))));
        }
    }
}
