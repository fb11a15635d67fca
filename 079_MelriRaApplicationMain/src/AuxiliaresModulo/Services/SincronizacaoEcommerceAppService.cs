/*
 * Keeps an e-commerce synchronization record per company, along with the product images, variation
 * ("grade") images and attachment files it needs, stored in folders beside the running executable.
 * Adicionar and Atualizar map the incoming DTO to the entity, write or delete the files on disk,
 * then persist the entity. Executar later rebuilds the outgoing payload from the stored record
 * plus those files, posts it through ApiEcommerce, and stamps the synchronization date.
 * PesquisarProdutosSincronizacaoEcommerce builds candidate product DTOs from company products,
 * reporting validation errors and warnings, and writes each product's own image to disk on the
 * way. Disk file names are prefixed with the product reference, and both the write path and the
 * read path depend on that prefix.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Mappings;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Application.Main.Dto.Cadastros.Empresas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Produtos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.Servicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Empresas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.SubGrupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.TabelasPrecos;
using MelriRa.Domain.Main.Aggregates.FiscalAgg.TributacoesEst;
using MelriRa.Domain.Main.Aggregates.FiscalAgg.TributacoesFed;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Application service that sits between the API layer, the synchronization repositories, the
    /// product repository and the local file store under the executable's Ecommerce folder.
    /// </summary>
    public class SincronizacaoEcommerceAppService : ISincronizacaoEcommerceAppService
    {
        #region Propriedades

        /// <summary>
        /// Read from in CriarEcommerceService to get the company's e-commerce URL, token and
        /// validity flag.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Server configuration for the company; only its Geral section is used, to obtain an
        /// optional proxy.
        /// </summary>
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        /// <summary>
        /// Loads company products for the sync record, for price lookups and for the product
        /// search.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<SincronizacaoEcommerce> _sincronizacaoEcommerceRepositoryRead;
        private readonly IRepositoryBaseWrite<SincronizacaoEcommerce> _sincronizacaoEcommerceRepositoryWrite;

        /// <summary>
        /// Folder of the current process's main module, recomputed on every access; the three
        /// folders below are built from it, so all files live next to the executable.
        /// </summary>
        private string PastaExecutavel
        {
            get
            {
                return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);
            }
        }

        /// <summary>
        /// Holds product images named "{produtoRef}-{n}.png"; e.g. an executable in /app gives
        /// /app/Ecommerce/Imagens.
        /// </summary>
        private string PastaImagens
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Ecommerce", "Imagens");
            }
        }

        /// <summary>
        /// Subfolder of PastaImagens for variation images named "{produtoRef}-{colunaRef}-{n}.png".
        /// Because it is nested, recursive searches on PastaImagens also reach these files.
        /// </summary>
        private string PastaImagensGrade
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Ecommerce", "Imagens", "Grades");
            }
        }

        /// <summary>
        /// Holds one attachment per product, named "{produtoRef}-{original name}".
        /// </summary>
        private string PastaArquivos
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Ecommerce", "Arquivos");
            }
        }

        #endregion

        #region Construtores

        public SincronizacaoEcommerceAppService(
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IRepositoryRead<SincronizacaoEcommerce> sincronizacaoEcommerceRepositoryRead,
            IRepositoryBaseWrite<SincronizacaoEcommerce> sincronizacaoEcommerceRepositoryWrite
            )
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _sincronizacaoEcommerceRepositoryRead = sincronizacaoEcommerceRepositoryRead;
            _sincronizacaoEcommerceRepositoryWrite = sincronizacaoEcommerceRepositoryWrite;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Files are written before the entity is added, so a failure in AddAsync leaves the disk
        /// changes in place.
        /// </summary>
        public async Task<SincronizacaoEcommerceDto> Adicionar(SincronizacaoEcommerceDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var sincronizacaoEcommerce = SincronizacaoEcommerceProjection.Morfar(dto, usuarioIdentity.IdEmpresa);
            SalvarArquivos(dto);
            await _sincronizacaoEcommerceRepositoryWrite.AddAsync(sincronizacaoEcommerce);
            return SincronizacaoEcommerceProjection.ProjectedAsDto(sincronizacaoEcommerce);
        }

        /// <summary>
        /// Creates the three folders if absent, then, for each product, deletes old images before
        /// writing the new ones, so a re-sent image numbered 1 replaces the previous file with that
        /// name.
        /// </summary>
        private void SalvarArquivos(SincronizacaoEcommerceDto sincronizacaoEcommerceDto)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            if (!Directory.Exists(PastaImagensGrade))
            {
                Directory.CreateDirectory(PastaImagensGrade);
            }

            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            foreach (ProdutoSincronizacaoEcommerceDto produto in sincronizacaoEcommerceDto.Produtos)
            {
                ExcluirImagens(produto);
                CriarImagens(produto);
                SalvarArquivo(produto);
            }
        }

        /// <summary>
        /// Four passes against PastaImagens with a recursive "{ref}-*.png" search. Listed removals
        /// delete only the named files. Any non-empty new image list clears every matching file,
        /// and because the search descends into the Grades subfolder, that includes the product's
        /// variation images too.
        /// </summary>
        private void ExcluirImagens(ProdutoSincronizacaoEcommerceDto sincronizacaoEcommerceProduto)
        {
            if (sincronizacaoEcommerceProduto.ImagensExcluir.Any())
            {
                // Targeted delete: only files whose names match the ImagensExcluir entries are
                // removed.
                ExcluirArquivos(
                    sincronizacaoEcommerceProduto.ImagensExcluir.ToArray(),
                    $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-*.png",
                    PastaImagens
                    );
            }

            // A new image set replaces the whole set, so all of the product's existing PNGs are
            // removed and CriarImagens can renumber from 1.
            if (sincronizacaoEcommerceProduto.Imagens.Any())
            {
                ExcluirArquivos(
                    $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-*.png",
                    PastaImagens
                    );
            }

            // Flattens the removal lists of every variation into one list of file names.
            var imagensExcluirGrade =
                sincronizacaoEcommerceProduto
                    .Grades
                    .SelectMany(grade => grade.ImagensExcluir)
                    .ToListEmptyWhenNull();

            if (imagensExcluirGrade.Any())
            {
                ExcluirArquivos(
                    imagensExcluirGrade.ToArray(),
                    $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-*.png",
                    PastaImagens
                    );
            }

            // If any variation carries new images, every PNG of the product is cleared here,
            // including the main product images.
            var todasImagensGrades = 
                sincronizacaoEcommerceProduto
                    .Grades
                    .SelectMany(grade => grade.Imagens)
                    .ToListEmptyWhenNull();

            if (todasImagensGrades.Any())
            {
                ExcluirArquivos(
                    $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-*.png",
                    PastaImagens
                    );
            }
        }

        /// <summary>
        /// Deletes files in pasta and its subfolders that match the search pattern and whose name
        /// is in fileNames. Any IO error is logged and swallowed, so the caller always continues
        /// with image creation.
        /// </summary>
        private void ExcluirArquivos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var directory = new DirectoryInfo(pasta);

                foreach (FileInfo fileInfo in directory.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    if ((fileInfo.Name).In(fileNames))
                        fileInfo.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// Same recursive search without a name filter: every match is deleted. Errors, including a
        /// missing folder, are logged rather than thrown.
        /// </summary>
        private void ExcluirArquivos(string pesquisa, string pasta)
        {
            try
            {
                var directory = new DirectoryInfo(pasta);

                foreach (FileInfo fileInfo in directory.GetFiles(pesquisa, SearchOption.AllDirectories))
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
        /// Main product images are written before variation images; both read the DTO's Imagens and
        /// Grades collections.
        /// </summary>
        private void CriarImagens(ProdutoSincronizacaoEcommerceDto sincronizacaoEcommerceProduto)
        {
            CriarImagensProduto(sincronizacaoEcommerceProduto);
            CriarImagensGrade(sincronizacaoEcommerceProduto);
        }

        /// <summary>
        /// Numbering restarts at 1 for each variation column, giving e.g. "P1-C9-1.png",
        /// "P1-C9-2.png".
        /// </summary>
        private void CriarImagensGrade(ProdutoSincronizacaoEcommerceDto sincronizacaoEcommerceProduto)
        {
            foreach (GradeProdutoSincronizacaoEcommerceDto grade in sincronizacaoEcommerceProduto.Grades)
            {
                var countImagemGrade = 1;

                foreach (byte[] imagem in grade.Imagens)
                {
                    // GradeColunaReferencia becomes part of the file name, and ObterImagensGrade
                    // later searches with the same pattern.
                    var fileName = $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-{grade.GradeColunaReferencia}-{countImagemGrade}.png";

                    try
                    {
                        // The bytes are decompressed, turned into an image and saved.
                        // CombinarNaPasta throws if the name resolves outside the Grades folder,
                        // and that exception lands in the catch below.
                        HelperImage.ToImage(HelperImage.Decompress(imagem)).Save(CombinarNaPasta(PastaImagensGrade, fileName));
                        // The counter moves only after a successful save, so numbers stay
                        // consecutive: if image 2 of 3 fails, the third is saved as "-2.png".
                        countImagemGrade++;
                    }
                    catch (Exception ex)
                    {
                        LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {fileName}", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Writes each product image as "{ref}-{n}.png" with n starting at 1, matching the pattern
        /// ObterImagens reads back.
        /// </summary>
        private void CriarImagensProduto(ProdutoSincronizacaoEcommerceDto sincronizacaoEcommerceProduto)
        {
            int countImagemProduto = 1;

            foreach (byte[] imagem in sincronizacaoEcommerceProduto.Imagens)
            {
                var fileName = $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-{countImagemProduto}.png";

                try
                {
                    HelperImage.ToImage(HelperImage.Decompress(imagem)).Save(CombinarNaPasta(PastaImagens, fileName));
                    // Counter advances only on success, as in CriarImagensGrade.
                    countImagemProduto++;
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {fileName}", ex);
                }
            }
        }

        /// <summary>
        /// The delete runs before the empty-content check, so a product can clear its attachment
        /// without sending a new one.
        /// </summary>
        private void SalvarArquivo(ProdutoSincronizacaoEcommerceDto sincronizacaoEcommerceProduto)
        {
            if (sincronizacaoEcommerceProduto.ExcluirArquivo)
            {
                // The pattern has no extension, so any file with this product's prefix in
                // PastaArquivos or its subfolders is removed.
                ExcluirArquivos(
                    $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-*",
                    PastaArquivos
                    );
            }

            // Null or empty Arquivo means no new attachment; when ExcluirArquivo is false, the
            // existing file is also left alone.
            if (string.IsNullOrEmpty(sincronizacaoEcommerceProduto.Arquivo))
                return;

            try
            {
                // Arquivo is Base64. Invalid Base64 throws FormatException, which is logged below,
                // and nothing is written.
                var arquivo = Convert.FromBase64String(sincronizacaoEcommerceProduto.Arquivo);
                // The product prefix lets ObterArquivo locate the file by reference alone.
                var nomeArquivo = $"{sincronizacaoEcommerceProduto.ProdutoEmpresaReferencia}-{sincronizacaoEcommerceProduto.NomeArquivo}";
                File.WriteAllBytes(CombinarNaPasta(PastaArquivos, nomeArquivo), arquivo);
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, ex);
            }
        }

        /// <summary>
        /// Resolves nomeArquivo against pasta and rejects any result not under that folder. The
        /// trailing separator makes "/x/Imagens2/a.png" fail for folder "/x/Imagens", and a name
        /// like "../a.png" resolves outside and throws InvalidOperationException.
        /// </summary>
        private static string CombinarNaPasta(string pasta, string nomeArquivo)
        {
            // Separators are trimmed and then one is added back, so the prefix ends in exactly one
            // separator whether or not pasta already had one.
            var pastaCompleta = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var caminho = Path.GetFullPath(Path.Combine(pasta, nomeArquivo));

            // The comparison ignores case, so a path that differs from the folder only in letter
            // case still counts as inside it.
            if (!caminho.StartsWith(pastaCompleta, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"Nome de arquivo inválido: {nomeArquivo}");

            return caminho;
        }

        /// <summary>
        /// Same order as Adicionar: files first, then the stored record is loaded by the mapped Id
        /// and merged through Atualizar(bd) before UpdateAsync.
        /// </summary>
        public async Task<SincronizacaoEcommerceDto> Atualizar(SincronizacaoEcommerceDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var sincronizacaoEcommerce = SincronizacaoEcommerceProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            SalvarArquivos(dto);

            // The read depends on dto mapping to an existing Id; the merge result is what gets
            // stored, while the returned DTO is built from the unmerged mapped entity.
            var sincronizacaoEcommerceBd = _sincronizacaoEcommerceRepositoryRead.GetById(sincronizacaoEcommerce.Id);

            await _sincronizacaoEcommerceRepositoryWrite.UpdateAsync(sincronizacaoEcommerce.Atualizar(sincronizacaoEcommerceBd));

            return SincronizacaoEcommerceProjection.ProjectedAsDto(sincronizacaoEcommerce);
        }

        /// <summary>
        /// Returns a blank DTO used as a starting form; nothing is read from storage.
        /// </summary>
        public async Task<SincronizacaoEcommerceDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() => new SincronizacaoEcommerceDto());
        }

        /// <summary>
        /// The DTO id is parsed into an ObjectId, and the record is loaded together with its
        /// company products. Products are projected separately because ProjectedAsDto on the entity
        /// does not fill them here.
        /// </summary>
        public async Task<SincronizacaoEcommerceDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, SincronizacaoEcommerceDto dto)
        {
            var sincronizacaoEcommerce = ObterSincronizacaoEcommerce(HelperObjectId.TryParseReferencia(dto.Id));
            var sincronizacaoEcommerceDto = SincronizacaoEcommerceProjection.ProjectedAsDto(sincronizacaoEcommerce);
            sincronizacaoEcommerceDto.Produtos = SincronizacaoEcommerceProjection.ProjectedAsCollectionDto(sincronizacaoEcommerce.Produtos);
            return await Task.Factory.StartNew(() => sincronizacaoEcommerceDto);
        }

        /// <summary>
        /// The specification limits results to active records of the caller's company; informacao
        /// is passed to the repository as free-text search. Pages default to 1 with 30 items.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao,
            short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<SincronizacaoEcommerce>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Same as PesquisarAtivos, but limited to inactive records.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao,
            short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntityEmpresaSpecification<SincronizacaoEcommerce>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Converts the repository page into a PaginaEntityDto, mapping only the current page's
        /// list.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<SincronizacaoEcommerce> specification, string informacao, short pagina, short tamanho)
        {
            var pageEntity = await _sincronizacaoEcommerceRepositoryRead.Find(specification, informacao, pagina, tamanho);
            return pageEntity.ProjectedAsDto(SincronizacaoEcommerceProjection.ProjectedAsCollectionDto(pageEntity.Lista));
        }

        /// <summary>
        /// The order is fixed: non-image objects are posted in one batch first, then product images
        /// one by one, then variation images one by one, and only after all posts the sync date is
        /// updated. An exception from any post stops the method before the date is stamped.
        /// </summary>
        public async Task Executar(string sincronizacaoEcommerceReferencia, string idEmpresa)
        {
            var ecommerceService = CriarEcommerceService(idEmpresa);
            var lista = await ObterListaObjetosEcommerce(sincronizacaoEcommerceReferencia);

            // Everything implementing IImagemEcommerce is held back here, so the products and
            // variations exist on the remote side before images referring to them are sent.
            await ecommerceService.Post(lista.Where(item => !(item is IImagemEcommerce)));

            var imagens = lista.OfType<ImagemProdutoEcommerce>().ToListEmptyWhenNull();

            foreach (var imagem in imagens)
            {
                await ecommerceService.PostImagem(imagem);
            }

            var imagensGrade = lista.OfType<VariacaoImagemProdutoEcommerce>().ToListEmptyWhenNull();

            foreach (var imagemGrade in imagensGrade)
            {
                await ecommerceService.PostImagem(imagemGrade);
            }

            AtualizarDataSincronizacao(sincronizacaoEcommerceReferencia);
        }

        /// <summary>
        /// Throws if the company's e-commerce configuration is not marked valid. Proxy is null when
        /// there is no server configuration or no Geral section, and in that case it is passed to
        /// ApiEcommerce as null.
        /// </summary>
        private IApiEcommerce CriarEcommerceService(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            if (!configuracao.Ecommerce.Valido)
            {
                throw new Exception("Verifique as configurações do e-commerce!");
            }

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);
            var proxy = configuracaoServidor?.Geral?.ObterProxy();

            return new ApiEcommerce(configuracao.Ecommerce.Url.Valor, configuracao.Ecommerce.Token.Valor, proxy);
        }

        /// <summary>
        /// Builds the full payload: the record's own JSON objects, each product's attachment as
        /// Base64, and image objects read from disk for products and variations. Images are
        /// appended after the other objects.
        /// </summary>
        private async Task<IEnumerable<ObjectJsonOrder>> ObterListaObjetosEcommerce(string sincronizacaoEcommerceReferencia)
        {
            var sincronizacaoEcommerce = ObterSincronizacaoEcommerce(HelperObjectId.TryParseReferencia(sincronizacaoEcommerceReferencia));

            if (sincronizacaoEcommerce.IsNull())
            {
                throw new Exception("Não existe sincronização e-commerce para essa empresa!");
            }

            var lista = sincronizacaoEcommerce.ObterObjectJsons().ToListEmptyWhenNull();

            foreach (var produto in lista.OfType<ProdutoEcommerce>())
            {
                // id_sistema is used as the product reference to find the attachment; ObterArquivo
                // returns null when no file exists.
                produto.SetarDados(ObterArquivo(produto.id_sistema));
            }

            // The query runs on the list before image objects are added, so only ProdutoEcommerce
            // items are passed in.
            var imagens = await ObterImagens(lista.OfType<ProdutoEcommerce>());

            if (imagens.Any())
            {
                lista.AddRange(imagens);
            }

            // Grades are read from the same list, so variation images depend on ObterObjectJsons
            // having produced GradeEcommerce objects.
            var imagensGrade = await ObterImagensGrade(lista.OfType<GradeEcommerce>());

            if (imagensGrade.Any())
            {
                lista.AddRange(imagensGrade);
            }

            return lista;
        }

        /// <summary>
        /// For each variation, reads its PNGs from the Grades folder and wraps each as Base64 with
        /// a 1-based order that restarts per variation; a variation with no files adds nothing.
        /// </summary>
        private async Task<IEnumerable<VariacaoImagemProdutoEcommerce>> ObterImagensGrade(IEnumerable<GradeEcommerce> grades)
        {
            var result = new List<VariacaoImagemProdutoEcommerce>();

            foreach (var grade in grades)
            {
                var imagens = await ObterImagensGrade(
                    grade.id_sistema_produto,
                    grade.id_sistema
                    );

                // Order follows the sequence GetFiles returns, not the number in the file name.
                var ordem = 1;

                foreach (var imagem in imagens)
                {
                    result.Add(
                        VariacaoImagemProdutoEcommerce
                            .Criar()
                            .Comordem(ordem)
                            .ComvariacaoImagem(HelperImage.ImageToBase64(imagem.Image))
                            .Comvaricao_coluna_id_sistema(grade.id_sistema)
                            .Comid_sistema_produto(grade.id_sistema_produto)
                        );

                    ordem++;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads each product's PNGs and numbers them 1, 2, ... per product; e.g. two files for P1
        /// and one for P2 yield orders 1, 2 and 1.
        /// </summary>
        private async Task<IEnumerable<ImagemProdutoEcommerce>> ObterImagens(IEnumerable<ProdutoEcommerce> produtos)
        {
            var result = new List<ImagemProdutoEcommerce>();

            foreach (var produto in produtos)
            {
                var ordem = 1;

                var imagens = await ObterImagens(produto.id_sistema);

                foreach (var imagem in imagens)
                {
                    result.Add(
                        ImagemProdutoEcommerce
                            .Criar()
                            .Comid_produto_sistema(produto.id_sistema)
                            .Comimagem(HelperImage.ImageToBase64(imagem.Image))
                            .Comordem(ordem)
                        );

                    ordem++;
                }
            }

            return result;
        }

        /// <summary>
        /// Loads the record by Id, then fetches the company products whose references it lists and
        /// attaches them, so later projections and ObterObjectJsons can see product data.
        /// </summary>
        private SincronizacaoEcommerce ObterSincronizacaoEcommerce(ObjectId id)
        {
            var sincronizacaoEcommerce = _sincronizacaoEcommerceRepositoryRead.GetById(id);
            var produtosEmpresaEcommerce = _produtoServicoEmpresaRepositoryRead.ObterProdutosEmpresaEcommerce(sincronizacaoEcommerce.Produtos.Select(x => x.ProdutoEmpresaReferencia));
            sincronizacaoEcommerce.PreencherProdutosEmpresaEcommerce(produtosEmpresaEcommerce);
            return sincronizacaoEcommerce;
        }

        /// <summary>
        /// Searches only the top level of PastaImagens, since no SearchOption is given, so
        /// variation images in the Grades subfolder are not returned. The folder is created first
        /// so GetFiles does not fail on a fresh install.
        /// </summary>
        public async Task<IEnumerable<ImagemEcommerceDto>> ObterImagens(string produtoEmpresaReferencia)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            // All files are read fully into memory inside the task, so the returned list holds
            // every image's bytes.
            return await Task.Factory.StartNew(() =>
            {
                var directory = new DirectoryInfo(PastaImagens);

                return 
                    directory.GetFiles($"{produtoEmpresaReferencia}-*.png")
                        .Select(fileInfo => new ImagemEcommerceDto
                        {
                            FileName = fileInfo.Name,
                            Image = File.ReadAllBytes(fileInfo.FullName)
                        })
                        .ToList()
                    ;
            });
        }

        /// <summary>
        /// Pattern "{produto}-{coluna}-*.png" matches only the images of that one variation, as
        /// written by CriarImagensGrade.
        /// </summary>
        public async Task<IEnumerable<ImagemEcommerceDto>> ObterImagensGrade(string produtoEmpresaReferencia, string gradeColunaReferencia)
        {
            if (!Directory.Exists(PastaImagensGrade))
            {
                Directory.CreateDirectory(PastaImagensGrade);
            }

            return await Task.Factory.StartNew(() =>
            {
                var directory = new DirectoryInfo(PastaImagensGrade);

                return
                    directory.GetFiles($"{produtoEmpresaReferencia}-{gradeColunaReferencia}-*.png")
                        .Select(fileInfo => new ImagemEcommerceDto
                        {
                            FileName = fileInfo.Name,
                            Image = File.ReadAllBytes(fileInfo.FullName)
                        })
                        .ToList()
                    ;
            });
        }

        /// <summary>
        /// Returns the first file with the product's prefix, as Base64. If none exists it returns
        /// null, and that null is passed to SetarDados.
        /// </summary>
        private string ObterArquivo(string produtoEmpresaReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            var directory = new DirectoryInfo(PastaArquivos);
            // SalvarArquivo prefixes a single file per product; if several match, only the first
            // returned by GetFiles is used.
            var fileInfo = directory.GetFiles($"{produtoEmpresaReferencia}-*").FirstOrDefault();

            if (fileInfo == null)
                return null;

            return Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName));

        }

        /// <summary>
        /// Reloads the record by reference, sets its sync date, and sends it to UpdateAsync.
        /// </summary>
        private void AtualizarDataSincronizacao(string sincronizacaoEcommerceReferencia)
        {
            var sincronizacaoEcommerce = _sincronizacaoEcommerceRepositoryRead.GetById(HelperObjectId.TryParseReferencia(sincronizacaoEcommerceReferencia));

            sincronizacaoEcommerce.AtualizarDataSincronizacao();

            _sincronizacaoEcommerceRepositoryWrite.UpdateAsync(sincronizacaoEcommerce);
        }

        /// <summary>
        /// Maps each product Id string to the current sale price under the given price table.
        /// Unparsable references go through TryParseReferencia, and duplicate Ids in the repository
        /// result would make ToDictionary throw.
        /// </summary>
        public Task<Dictionary<string, decimal>> ObterPrecos(IEnumerable<string> produtosEmpresaReferencia, string tabelaPrecoReferencia)
        {
            return Task.Factory.StartNew(() =>
            {
                var produtosEmpresaEcommerce = _produtoServicoEmpresaRepositoryRead.ObterProdutosEmpresaEcommerce(produtosEmpresaReferencia.Select(x => HelperObjectId.TryParseReferencia(x)));

                return produtosEmpresaEcommerce.ToDictionary(x => x.Id.ToString(), x => x.Preco.SetarTabelaPreco(tabelaPrecoReferencia).PrecoVendaVigente);
            });
        }

        /// <summary>
        /// Builds candidate DTOs for active products of the company, filtered by one criterion
        /// chosen by CodigoFiltro. Invalid products are reported in Erros instead of being
        /// returned, and lot- or serial-tracked products get a warning but are still included.
        /// </summary>
        public async Task<ResultadoPesquisaDto> PesquisarProdutosSincronizacaoEcommerce(FiltroSincronizacaoEcommerceDto filtro, string idEmpresa)
        {
            var specification = ProdutoServicoSpecifications.PorTipoProduto(
                                    ProdutoServicoEmpresaSpecifications.PorEmpresa(
                                        ProdutoServicoEmpresaSpecifications.PorAtivo(),
                                        idEmpresa
                                    )
                );

            // Only the first reference is used as the filter value for codes 1, 3, 4 and 5, and it
            // is null when the list is empty.
            var descricao = filtro.ReferenciaFiltro.FirstOrDefault();
            var codigoPesquisa = filtro.CodigoFiltro;

            // Accepted codes are 1 (brand), 3 (subgroup), 4 (federal tax), 5 (state tax) and 7
            // (explicit product list); any other code throws ArgumentOutOfRangeException.
            switch (codigoPesquisa)
            {
                case 1:
                    specification = ProdutoServicoEmpresaSpecifications.PorMarca(specification, descricao);
                    break;
                case 3:
                    specification = ProdutoServicoEmpresaSpecifications.PorSubGrupo(specification, descricao);
                    break;
                case 5:
                    specification = ProdutoServicoEmpresaSpecifications.PorTributacaoEstadual(specification, descricao);
                    break;
                case 4:
                    specification = ProdutoServicoEmpresaSpecifications.PorTributacaoFederal(specification, descricao);
                    break;
                case 7:
                    // With an empty list, code 7 keeps the base specification, returning every
                    // active product of the company. ObjectId.Parse throws on a malformed
                    // reference.
                    specification = filtro.ReferenciaFiltro.Any() ?
                        ProdutoServicoEmpresaSpecifications.PorProdutosServicosEmpresaReferencia(specification, filtro.ReferenciaFiltro.Select(ObjectId.Parse))
                        : specification;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            var produtosServicos = _produtoServicoEmpresaRepositoryRead.ObterProdutoServicoEmpresaSincronizacaoEcommerce(specification);

            var erros = new List<string>();
            var avisos = new List<string>();
            var produtos = new List<ProdutoSincronizacaoEcommerceDto>();

            // Services are skipped by OfType, so only ProdutoEmpresa entries produce DTOs.
            foreach (var produtoEmpresa in produtosServicos.OfType<ProdutoEmpresa>())
            {
                // The price table has to be set before Preco.PrecoVendaVigente is read below,
                // since that value is taken after this call.
                produtoEmpresa.SetarTabelaPreco(HelperObjectId.TryParseReferencia(filtro.TabelaPrecoReferencia));

                // Each failed check adds a message and skips the product, so at most one error per
                // product is recorded.
                if (produtoEmpresa.Produto.Marca is null)
                {
                    erros.Add($"{produtoEmpresa.Produto.Descricao}: Marca é obrigatória.");
                    continue;
                }

                if (produtoEmpresa.Produto.SubGrupoReferencia.IsDefaultOrEmpty())
                {
                    erros.Add($"{produtoEmpresa.Produto.Descricao}: Subgrupo é obrigatório.");
                    continue;
                }

                if (produtoEmpresa.Estoque.Is<EstoqueLote>() || produtoEmpresa.Estoque.Is<EstoqueSerial>())
                {
                    // The inner check repeats the outer condition, so identificador here is "lote"
                    // or "serial".
                    var identificador = produtoEmpresa.Estoque.Is<EstoqueLote>() ?
                        "lote" :
                        produtoEmpresa.Estoque.Is<EstoqueSerial>() ? "serial" : null;

                    avisos.Add(
                        $"- {produtoEmpresa.Produto.Descricao}: O {identificador} vendido deverá ser informado na emissão do documento fiscal."
                    );
                }

                // Quantidade is the stock balance truncated to 0 decimals, e.g. 7.9 becomes 7.
                // PrecoPromocional is the current price under the selected table, and
                // PrecoOriginal is the base sale value.
                var produtoDto = new ProdutoSincronizacaoEcommerceDto
                {
                    ProdutoEmpresaReferencia = produtoEmpresa.Id.ToStringEmptyWhenDefault(),
                    ProdutoEmpresaDescricao = produtoEmpresa.ProdutoServico.Descricao.ToStringEmptyWhenNull(),
                    QuantidadeMinima = 1,
                    Quantidade = produtoEmpresa.Estoque.QuantidadeSaldo.TruncarValor(0),
                    PrecoPromocional = produtoEmpresa.Preco.PrecoVendaVigente,
                    PrecoOriginal = produtoEmpresa.Preco.Venda.Valor,
                    Descricao = produtoEmpresa.ProdutoServico.Caracteristica.ToStringEmptyWhenNull(),
                    Especificacoes = produtoEmpresa.ProdutoServico.Observacao.ToStringEmptyWhenNull()
                };

                // Arrays of 10 bytes or fewer are not treated as an image. Otherwise the stored
                // image is written to disk as "{ref}-1.png" through CriarImagens, and the list is
                // then emptied so the DTO returned to the caller carries no image bytes.
                if (produtoEmpresa.Produto.Imagem.Length > 10)
                {
                    produtoDto.Imagens = new List<byte[]> { produtoEmpresa.Produto.Imagem };
                    CriarImagens(produtoDto);
                    produtoDto.Imagens = Enumerable.Empty<byte[]>();
                }

                // Grades are filled after CriarImagens, so that call sees whatever Grades held
                // before PreencherGrade.
                PreencherGrade(produtoEmpresa, produtoDto);

                produtos.Add(produtoDto);
            }

            return await Task.Factory.StartNew(() => new ResultadoPesquisaDto
            {
                Produtos = produtos,
                Erros = erros,
                Avisos = avisos
            });
        }

        /// <summary>
        /// Turns grade stock into DTO columns with their lines, working on the stock as
        /// EstoqueGrade inside the lambda. dto.Grades is assigned inside the lambda, so it is only
        /// replaced when the lambda runs.
        /// </summary>
        private static void PreencherGrade(ProdutoEmpresa produtoEmpresa, ProdutoSincronizacaoEcommerceDto dto)
        {
            produtoEmpresa.Estoque.ToDo<EstoqueGrade>(grade =>
            {
                var grades = new List<GradeProdutoSincronizacaoEcommerceDto>();

                foreach (var item in grade.Itens.OfType<IItemEstoqueGrade>())
                {
                    // Columns are grouped by description, not by Id: items (Azul,P), (Azul,M) and
                    // (Verde,P) give two columns, Azul with lines P and M and Verde with line P.
                    // Two columns sharing a description are merged.
                    var gradeProduto = grades.FirstOrDefault(x => x.Descricao.Equals(item.Coluna.Descricao));

                    if (gradeProduto.IsNull())
                    {
                        gradeProduto = new GradeProdutoSincronizacaoEcommerceDto
                        {
                            Ativo = true,
                            Descricao = item.Coluna.Descricao.ToStringEmptyWhenNull(),
                            Ordem = 0,
                            GradeColunaReferencia = item.Coluna.Id.ToStringEmptyWhenDefault(),
                            ProdutoEmpresaReferencia = produtoEmpresa.Id.ToStringEmptyWhenDefault(),
                            Imagens = Enumerable.Empty<byte[]>(),
                            Linhas = new List<GradeLinhaProdutoSincronizacaoEcommerceDto>
                            {
                                new GradeLinhaProdutoSincronizacaoEcommerceDto
                                {
                                    // Each line carries the item's stock balance; Ordem is always
                                    // 0 for columns and lines.
                                    Ativo = true,
                                    Descricao = item.Linha.Descricao.ToStringEmptyWhenNull(),
                                    Quantidade = item.QuantidadeSaldo,
                                    Ordem = 0,
                                    GradeLinhaReferencia = item.Linha.Id.ToStringEmptyWhenDefault()
                                }
                            }
                        };

                        grades.Add(gradeProduto);
                    }
                    else
                    {
                        // Linhas is copied into a list, extended, and assigned back, because the
                        // property is exposed as a sequence.
                        var gradeLinha = 
                            gradeProduto.Linhas.ToListEmptyWhenNull();

                        gradeLinha.Add(
                            new GradeLinhaProdutoSincronizacaoEcommerceDto
                            {
                                Ativo = true,
                                Descricao = item.Linha.Descricao.ToStringEmptyWhenNull(),
                                Quantidade = item.QuantidadeSaldo,
                                Ordem = 0,
                                GradeLinhaReferencia = item.Linha.Id.ToStringEmptyWhenDefault()
                            }
                        );

                        gradeProduto.Linhas = gradeLinha;
                    }
                }

                dto.Grades  = grades;
            });
        }

        #endregion
    }
}
