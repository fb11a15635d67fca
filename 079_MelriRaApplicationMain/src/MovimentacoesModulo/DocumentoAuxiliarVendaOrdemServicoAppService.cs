/*
 * Builds, saves and queries DAV-OS movements, and keeps their attachments as files in the
 * "Objetos/Imagens" and "Objetos/Arquivos" folders beside the running executable. Saving goes
 * through Morfar, which writes attachments to disk before it returns the entity to the base class.
 * Animal images and object attachments are handled on separate paths, and only one of them runs
 * per save. Each file name begins with the movement Id and the object or animal reference, so
 * prefix patterns select a movement's files for deleting and reading. The read methods list these
 * folders on a background task and size large images down before returning them.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.LogsManager;
using MelriRa.Infrastructure.Crosscutting.Model.StatusDavOs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public class DocumentoAuxiliarVendaOrdemServicoAppService : DocumentoAuxiliarVendaAppServiceBase, IDocumentoAuxiliarVendaOrdemServicoAppService
    {
        /// <summary>
        /// Read when mapping a DTO, to get the user's configuration and its DAV numbering sequence.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;

        /// <summary>
        /// Based on the main module of the current process, not on the working directory, so the
        /// folders stay fixed however the process is started.
        /// </summary>
        private string PastaExecutavel
        {
            get { return Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName); }
        }

        private string PastaImagens
        {
            get { return Path.Combine(PastaExecutavel, "Objetos", "Imagens"); }
        }

        private string PastaArquivos
        {
            get { return Path.Combine(PastaExecutavel, "Objetos", "Arquivos"); }
        }

        public DocumentoAuxiliarVendaOrdemServicoAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepository,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite)
            : base(produtoServicoEmpresaRepositoryRead, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, sequenciaMovimentacaoRepositoryWrite, registroPafEcfRepositoryWrite)
        {
            _configuracaoRepository = configuracaoRepository;
        }

        /// <summary>
        /// After the base save, the number held by the returned DTO is passed to
        /// AtualizarOrcamentos together with the original DTO.
        /// </summary>
        public override MovimentacaoDto Adicionar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            MovimentacaoDto movimentacaoDto = base.Adicionar(dto, usuarioIdentity);
            AtualizarOrcamentos(dto, movimentacaoDto.Numero, usuarioIdentity);
            return movimentacaoDto;
        }

        /// <summary>
        /// New movements, and those whose Numero is 0, draw a number from the sequence named in the
        /// configuration's Saida.SequenciaMovimentacaoDav. Other movements are loaded by Id and
        /// updated from the projection. Attachments are written to disk on both paths before the
        /// entity is returned.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);
            var documentoAuxiliarVendaOrdemServico = DocumentoAuxiliarVendaOrdemServicoProjection.MorfarDocumentoAuxiliarVendaOrdemServico(dto, usuarioIdentity.NomeUsuario, configuracao);

            if (dto.IsTransient() || dto.Numero == 0)
            {
                SalvarTipoAnexo(dto);
                documentoAuxiliarVendaOrdemServico.SetarNumero(SequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Saida.SequenciaMovimentacaoDav.Referencia.ToObjectId()));
                return documentoAuxiliarVendaOrdemServico;
            }

            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, dto.Id.ToObjectId());
            SalvarTipoAnexo(dto);

            return movimentacao.Atualizar(documentoAuxiliarVendaOrdemServico, usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// When the DTO has any animal, only animal images are saved; otherwise only object
        /// attachments are saved.
        /// </summary>
        public void SalvarTipoAnexo(MovimentacaoDto dto)
            {
                if (dto.Animais.Any())
                {
                    SalvarArquivosAnimais(dto);
                }
                else
                {
                    SalvarAnexos(dto);
                }
            }

        /// <summary>
        /// Filters by company, by DocumentoAuxiliarVendaOrdemServico type, by the status looked up
        /// from its code and by situation. The Informacao text and paging are passed on, and
        /// results are sorted newest first by DataHoraRecebimento. Payments and receipts are filled
        /// in before projection.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoDto>> ObterOrdemServico(PesquisaDto pesquisa, string empresaReferencia)
        {
            var projecaoPesquisa = (object)pesquisa.Informacao as PesquisaMovimentacaoDto;
            var statusPesquisado = StatusDocumentosAuxiliaresOrdensServicos.ObterPorCodigo(projecaoPesquisa.StatusDavOs.Codigo);

            var page = await MovimentacaoRepositoryRead.Find(
                MovimentacaoSpecification.PorSituacao(
                MovimentacaoSpecification.PorStatusDavOs(
                MovimentacaoSpecification.PorTipo<DocumentoAuxiliarVendaOrdemServico>(
                    EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(empresaReferencia)),
                    statusPesquisado), projecaoPesquisa.Situacao.Codigo), projecaoPesquisa.Informacao,
                pesquisa.Pagina,
                (int)pesquisa.Tamanho,
                Infrastructure.Crosscutting.Enum.SortType.Descending, x => ((DocumentoAuxiliarVendaOrdemServico)x).DataHoraRecebimento);

            return MovimentacaoProjection.ProjectedAsCollectionDto(MovimentacaoRepositoryRead.PreencherPagamentosRecebimentos(page.Lista.ToArray()));
        }

        private void SalvarArquivosAnimais(MovimentacaoDto animaisDto)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            // For each animal, old images are deleted before new ones are written, so the numbered
            // names can start again at 1 without clashing.
            foreach (var animal in animaisDto.Animais)
            {
                ExcluirImagens(animaisDto, animal);
                CriarImagensDavOsAnimal(animaisDto, animal);
            }
        }

        /// <summary>
        /// Files are matched by "{Id}-{AnimalReferencia}-*.png". The first branch deletes only the
        /// listed names. The second deletes every match, because a non-empty Imagens list replaces
        /// the whole set.
        /// </summary>
        private void ExcluirImagens(MovimentacaoDto davOs, MovimentacaoAnimalDto animal)
        {
            if (animal.ImagensExcluir.Any())
            {
                ExcluirArquivos(animal.ImagensExcluir.ToArray(), string.Format("{0}-{1}-*.png", davOs.Id, animal.AnimalReferencia), PastaImagens);
            }

            if (animal.Imagens.Any())
            {
                ExcluirArquivos(string.Format("{0}-{1}-*.png", davOs.Id, animal.AnimalReferencia), PastaImagens);
            }
        }

        private void CriarImagensDavOsAnimal(MovimentacaoDto davOs, MovimentacaoAnimalDto animal)
        {
            // Advances only after a successful write, so a failed image leaves no gap. For
            // example, with Id "d1", animal "7" and the second of three images failing, the files
            // are "d1-7-1.png" and "d1-7-2.png".
            var contador = 1;

            foreach (var imagem in animal.Imagens)
            {
                var nomeImagem = string.Format("{0}-{1}-{2}.png", davOs.Id, animal.AnimalReferencia, contador);
                try
                {
                    var imgRedimencionada = RedimensionarImagem.Redimensionar(ObterBytesImagem(imagem), 1600, 80, true);
                    File.WriteAllBytes(CaminhoNaPasta(PastaImagens, nomeImagem), imgRedimencionada);
                    contador++;
                }
                catch (Exception ex)
                {
                    // A failure is logged and the loop goes on, so one bad image does not stop the
                    // rest.
                    LoggerFactory.CreateLog().LogError(string.Format("Ocorreu um erro ao criar imagem {0}", nomeImagem), ex);
                    continue;
                }
            }
        }

        private void SalvarAnexos(MovimentacaoDto objetosDto)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            // Deletions run before CriarAnexos for each object, so the pattern deletes cannot
            // remove files written in this same save.
            foreach (var objeto in objetosDto.Objetos)
            {
                ExcluirImagens(objetosDto, objeto);
                ExcluirArquivos(objetosDto, objeto);
                CriarAnexos(objetosDto, objeto);
            }
        }

        private void ExcluirImagens(MovimentacaoDto davOs, MovimentacaoObjetoDto objeto)
        {
            // Example prefix: Id "d1" and object "o2" give "d1-o2-".
            var prefixo = string.Format("{0}-{1}-", davOs.Id, objeto.Objeto.Id);

            if (objeto.AnexosExluidos.Any())
            {
                ExcluirArquivos(objeto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray(), $"{prefixo}*", PastaImagens);
            }

            // Any image whose prefixed name is still listed in Anexos is kept on disk, and every
            // other image with the prefix is removed. This is how images that are not resent
            // survive a save.
            if (objeto.Anexos.Any())
            {
                ExcluirArquivosExceto(NomesImagensPreservadas(prefixo, objeto), $"{prefixo}*", PastaImagens);
            }
        }

        /// <summary>
        /// Names of images in Anexos that already belong to this object on disk. Newly uploaded
        /// images have other names and are not included.
        /// </summary>
        private static string[] NomesImagensPreservadas(string prefixo, MovimentacaoObjetoDto objeto)
        {
            return objeto.Anexos
                .Where(x => x.IsImage && EhAnexoDoObjeto(prefixo, x.FileName))
                .Select(anexo => anexo.FileName)
                .ToArray();
        }

        /// <summary>
        /// Example with prefix "d1-o2-": "d1-o2-3.jpg" passes; "foto.jpg" fails the prefix test;
        /// "x/d1-o2-3.jpg" fails on the separator.
        /// </summary>
        private static bool EhAnexoDoObjeto(string prefixo, string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && fileName.StartsWith(prefixo)
                && fileName.IndexOf(Path.DirectorySeparatorChar) < 0
                && fileName.IndexOf(Path.AltDirectorySeparatorChar) < 0;
        }

        private void ExcluirArquivos(MovimentacaoDto davOs, MovimentacaoObjetoDto objeto)
        {
            // Only non-image names from the deleted list are matched here; images are handled by
            // ExcluirImagens.
            if (objeto.AnexosExluidos.Any())
            {
                ExcluirArquivos(objeto.AnexosExluidos.Where(x => !x.IsImage).Select(anexo => anexo.FileName).ToArray(), string.Format("{0}-{1}-*", davOs.Id, objeto.Objeto.Id), PastaArquivos);
            }

            // The test is on any attachment, images included. Every non-image file with the prefix
            // is then removed, because CriarArquivosDavOs writes all non-image attachments again.
            if (objeto.Anexos.Any())
            {
                ExcluirArquivos(string.Format("{0}-{1}-*", davOs.Id, objeto.Objeto.Id), PastaArquivos);
            }
        }

        /// <summary>
        /// Searches subfolders too and deletes only the names found in fileNames. An exception is
        /// logged and ends the remaining deletions of this call, without reaching the caller.
        /// </summary>
        private void ExcluirArquivos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var diretorio = new DirectoryInfo(pasta);
                foreach (var fileInfo in diretorio.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    if (fileInfo.Name.In(fileNames))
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
        /// Deletes every match of the pattern, subfolders included. Errors are handled the same way
        /// as in the overload above.
        /// </summary>
        private void ExcluirArquivos(string pesquisa, string pasta)
        {
            try
            {
                var diretorio = new DirectoryInfo(pasta);

                foreach (var fileInfo in diretorio.GetFiles(pesquisa, SearchOption.AllDirectories))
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
        /// The inverse of the name-list overload: matches whose names are in fileNames are kept and
        /// all others are deleted.
        /// </summary>
        private void ExcluirArquivosExceto(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var diretorio = new DirectoryInfo(pasta);
                foreach (var fileInfo in diretorio.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    if (!fileInfo.Name.In(fileNames))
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

        private void CriarAnexos(MovimentacaoDto davOs, MovimentacaoObjetoDto objeto)
        {
            CriarImagensDavOs(davOs, objeto);
            CriarArquivosDavOs(davOs, objeto);
        }

        private void CriarImagensDavOs(MovimentacaoDto davOs, MovimentacaoObjetoDto objeto)
        {
            var prefixo = string.Format("{0}-{1}-", davOs.Id, objeto.Objeto.Id);
            var contador = 1;

            foreach (var imagemDto in objeto.Anexos.Where(x => x.IsImage))
            {
                // A preserved image is skipped when its file still exists, or when no bytes were
                // sent, since there is nothing to rewrite.
                var imagemPreservada = EhAnexoDoObjeto(prefixo, imagemDto.FileName);
                if (imagemPreservada && (File.Exists(Path.Combine(PastaImagens, imagemDto.FileName))
                    || imagemDto.Image.Length == 0))
                {
                    continue;
                }

                var bytes = ObterBytesImagem(imagemDto.Image);
                // The final flag is true only for a preserved name ending in ".png". It is the
                // same flag ObterBytesParaLeitura sets from a ".png" extension.
                var imgRedimencionada = RedimensionarImagem.Redimensionar(
                    bytes,
                    1600,
                    80,
                    imagemPreservada && imagemDto.FileName.EndsWith(".png", StringComparison.OrdinalIgnoreCase));
                // Preserved images keep their name. New ones get the next free number, with the
                // extension taken from the resized bytes.
                var nomeImagem = imagemPreservada ? imagemDto.FileName : ProximoNomeImagem(prefixo, RedimensionarImagem.ObterExtensao(imgRedimencionada), ref contador);
                try
                {
                    File.WriteAllBytes(CaminhoNaPasta(PastaImagens, nomeImagem), imgRedimencionada);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError(string.Format("Ocorreu um erro ao criar imagem {0}", nomeImagem), ex);
                    continue;
                }
            }
        }

        /// <summary>
        /// Skips numbers already taken with any extension, then post-increments so the next call in
        /// the same loop starts past the returned one. Example: with "d1-o2-1.jpg" and
        /// "d1-o2-2.png" present and count 1, the result is "d1-o2-3.jpg" and count becomes 4.
        /// </summary>
        private string ProximoNomeImagem(string prefixo, string extensao, ref int count)
        {
            while (Directory.GetFiles(PastaImagens, string.Format("{0}{1}.*", prefixo, count)).Any())
            {
                count++;
            }

            return string.Format("{0}{1}.{2}", prefixo, count++, extensao);
        }

        /// <summary>
        /// Resolves the name against the folder and throws ArgumentException unless the result sits
        /// directly in that folder, compared without case. Names such as "../x.png" or "sub/x.png"
        /// are rejected.
        /// </summary>
        private static string CaminhoNaPasta(string pasta, string nome)
        {
            var pastaCompleta = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var caminho = Path.GetFullPath(Path.Combine(pastaCompleta, nome));

            if (!string.Equals(Path.GetDirectoryName(caminho), pastaCompleta, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format("Nome de arquivo inválido: {0}", nome));
            }

            return caminho;
        }

        /// <summary>
        /// The file is always read in full. Files up to 1,500,000 bytes are returned unchanged, and
        /// larger ones are resized, with the png flag set from the extension.
        /// </summary>
        private static byte[] ObterBytesParaLeitura(FileInfo fileInfo)
        {
            var bytes = File.ReadAllBytes(fileInfo.FullName);

            if (fileInfo.Length <= 1500000)
            {
                return bytes;
            }

            var png = fileInfo.Extension.Equals(".png", StringComparison.OrdinalIgnoreCase);
            return RedimensionarImagem.Redimensionar(bytes, 1600, 80, png);
        }

        /// <summary>
        /// Accepts both compressed and raw input: if Decompress throws, the bytes are used as they
        /// came.
        /// </summary>
        private static byte[] ObterBytesImagem(byte[] imagem)
        {
            try
            {
                return HelperImage.Decompress(imagem);
            }
            catch (Exception)
            {
                return imagem;
            }
        }

        private void CriarArquivosDavOs(MovimentacaoDto davOs, MovimentacaoObjetoDto objeto)
        {
            // Each attachment has its own try, so invalid Base64 or a name rejected by
            // CaminhoNaPasta is logged and the others are still written.
            foreach (var arquivo in objeto.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var bytes = Convert.FromBase64String(arquivo.Arquivo);
                    // The stored name is "{Id}-{ObjetoId}-{NomeArquivo}", which ObterArquivos
                    // later splits to recover NomeArquivo.
                    var anexo = string.Format("{0}-{1}-{2}", davOs.Id, objeto.Objeto.Id, arquivo.NomeArquivo);
                    File.WriteAllBytes(CaminhoNaPasta(PastaArquivos, anexo), bytes);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, ex);
                }
            }
        }

        public async Task<string> SalvarAnexoImagemObjeto(string davOsReferencia, string objetoReferencia, string fotoId, byte[] imagem, string extensao)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            // The name uses the resized image's extension, and any file with the same fotoId and
            // any extension is deleted first, so a change of format leaves no stale copy. The path
            // is checked before anything is deleted. The method returns the stored name.
            var nomeImagem = await Task.Factory.StartNew(() =>
            {
                var imagemRedimensionada = RedimensionarImagem.Redimensionar(imagem, 1600, 80, false);
                var nome = string.Format("{0}-{1}-{2}.{3}", davOsReferencia, objetoReferencia, fotoId, RedimensionarImagem.ObterExtensao(imagemRedimensionada));
                var caminho = CaminhoNaPasta(PastaImagens, nome);
                ExcluirArquivos(string.Format("{0}-{1}-{2}.*", davOsReferencia, objetoReferencia, fotoId), PastaImagens);
                File.WriteAllBytes(caminho, imagemRedimensionada);
                return nome;
            });

            return nomeImagem;
        }

        public async Task<IEnumerable<AnexoObjetoDto>> ObterResumoImagens(string davOsReferencia, string objetoReferencia)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            // Lists only the top folder, reads no file content, and reports LastWriteTime as
            // DataCriacao.
            var anexos = await Task.Factory.StartNew(() =>
            {
                DirectoryInfo diretorio = new DirectoryInfo(PastaImagens);
                return diretorio.GetFiles(string.Format("{0}-{1}-*", davOsReferencia, objetoReferencia))
                    .Select(fileInfo => new AnexoObjetoDto
                    {
                        FileName = fileInfo.Name,
                        DataCriacao = fileInfo.LastWriteTime
                    }).ToList();
            });

            return anexos;
        }

        public async Task<AnexoObjetoDto> ObterImagemObjeto(string davOsReferencia,
            string objetoReferencia, string fileName)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            // The name must match exactly, with case. If it does not, the task throws, and the
            // exception comes out of the await.
            var anexo = await Task<AnexoObjetoDto>.Factory.StartNew(() =>
            {
                var diretorio = new DirectoryInfo(PastaImagens);
                var arquivo = diretorio.GetFiles(string.Format("{0}-{1}-*", davOsReferencia, objetoReferencia))
                    .FirstOrDefault(fileInfo => fileInfo.Name.Equals(fileName));

                if (arquivo == null)
                {
                    throw new Exception(string.Format("Imagem {0} não localizada para o objeto informado.", fileName));
                }

                return new AnexoObjetoDto
                {
                    FileName = arquivo.Name,
                    Image = ObterBytesParaLeitura(arquivo),
                    DataCriacao = arquivo.CreationTime
                };
            });

            return anexo;
        }

        public async Task<IEnumerable<AnexoObjetoDto>> ObterImagens(string davOsReferencia,
            string objetoReferencia)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            // Returns every image of the object together with its content. Files over the size
            // limit come back resized.
            var anexos = await Task.Factory.StartNew(() =>
            {
                var diretorio = new DirectoryInfo(PastaImagens);

                return diretorio.GetFiles(string.Format("{0}-{1}-*", davOsReferencia, objetoReferencia))
                    .Select(fileInfo => new AnexoObjetoDto
                    {
                        FileName = fileInfo.Name,
                        Image = ObterBytesParaLeitura(fileInfo),
                        DataCriacao = fileInfo.CreationTime
                    }).ToList();
            });

            return anexos;
        }

        public async Task<IEnumerable<AnexoObjetoDto>> ObterArquivos(string davOsReferencia,
            string objetoReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            var anexos = await Task<List<AnexoObjetoDto>>.Factory.StartNew(() =>
                                                    {
                                                        var diretorio = new DirectoryInfo(PastaArquivos);

                                                        // Split with a limit of 3 keeps everything after the
                                                        // second '-' as NomeArquivo, so the original name
                                                        // may itself contain '-'. This holds only while the
                                                        // two references have no '-' in them.
                                                        return diretorio.GetFiles(string.Format("{0}-{1}-*", davOsReferencia, objetoReferencia))
                                                            .Select(fileInfo =>
                                                                                {
                                                                                    var anexoObjetoDto = new AnexoObjetoDto();

                                                                                    anexoObjetoDto.FileName = fileInfo.Name;
                                                                                    anexoObjetoDto.Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName));
                                                                                    anexoObjetoDto.NomeArquivo = fileInfo.Name.Split(new[] { '-' }, 3)[2];
                                                                                    anexoObjetoDto.DataCriacao = fileInfo.CreationTime;

                                                                                    return anexoObjetoDto;
                                                                                }).ToList();
                                                    });

            return anexos;
        }

        public async Task<IEnumerable<ImagemAnimalDto>> ObterImagensAnimal(string davOsReferencia,
           string animalReferencia)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            var imagensAnimaDto = await Task<List<ImagemAnimalDto>>.Factory.StartNew(() =>
            {
                var diretorio = new DirectoryInfo(PastaImagens);

                // Only ".png" files are returned, matching the names CriarImagensDavOsAnimal
                // writes.
                return diretorio.GetFiles(string.Format("{0}-{1}-*.png", davOsReferencia, animalReferencia))
                    .Select(fileInfo => new ImagemAnimalDto
                    {
                        FileName = fileInfo.Name,
                        Image = ObterBytesParaLeitura(fileInfo),
                        DataCriacao = fileInfo.CreationTime
                    }).ToList();
            });

            return imagensAnimaDto;
        }

        public async Task<MovimentacaoDto> AlterarStatusAsync(string movimentacaoReferencia, StatusDocumentoAuxiliarOrdemServicoDto status, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, movimentacaoReferencia.ToObjectId());
            // When To yields null, the status is not set, but Update on the next line still runs.
            movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()?.SetarStatusDocumentoAuxiliarOrdemServico(StatusDocumentoAuxiliarOrdemServicoProjection.Morfar(status, usuarioIdentity.NomeUsuario));
            MovimentacaoRepositoryWrite.Update(movimentacao);

            var movimentacaoDto = await Task<MovimentacaoDto>.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsDto(movimentacao));

            return movimentacaoDto;
        }
    }
}
