/*
 * Gathers data for accommodation records. It reads table/account items for a date range, fills
 * accommodation DTOs with their stored version and linked product/service, and builds CRM report
 * rows. It also reads and writes attachments on disk, in two folders: PastaImagens for images and
 * PastaArquivos for other files. Every attachment file name starts with the record id and a
 * hyphen. Saving goes through SalvarAnexos, which first creates any missing folder, then deletes
 * old files, then writes the new ones. All methods share the read repositories, the two folder
 * paths and the logger from LoggerFactory.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using System.Collections.Generic;
using MelriRa.Application.Core.Projections.CadastrosProjection;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class HospedagemAppService : CrudEmpresaAppService<Hospedagem, HospedagemDto>, IHospedagemAppService, IReferenciaAtualizarAppService<HospedagemDto>
    {
        /// <summary>
        /// When numeroConta is empty, one query uses numeroQuarto as the table/account number.
        /// Otherwise one query runs per account number and the results are appended in input order.
        /// For example, [3, 5] gives the items of 3 followed by those of 5, and a repeated number
        /// adds its items twice.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensMesaContaImpressos(long numeroQuarto, IEnumerable<int> numeroConta, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var listaItens = new List<ItemMesaConta>();

            if (!numeroConta.Any())
            {
                var itens = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorDataHora(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numeroQuarto), dataInicial, dataFinal));

                listaItens.AddRange(itens);
            }
            else
            {
                foreach (var conta in numeroConta)
                {
                    var itens = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorDataHora(ItemMesaContaSpecification.PorNumeroMesaConta(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), conta), dataInicial, dataFinal));

                    listaItens.AddRange(itens);
                }    
            }
            
            return RestauranteProjection.ProjectedAsCollectionDto(listaItens);
        }

        /// <summary>
        /// Runs on a thread-pool task. A transient DTO is returned untouched. For a persisted one,
        /// Versao is overwritten with the stored value, and Servico is replaced only when a linked
        /// product/service is found; otherwise the DTO keeps the Servico it already had.
        /// </summary>
        public async Task<HospedagemDto> PreencherDto(HospedagemDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                if (!dto.IsTransient())
                {
                    // Recupera a hospedagem atual da base de dados nao persistindo a alteracao em memoria
                    var hospedagem = _hospedagemRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

                    ProdutoServicoEmpresa prodServicoEmpresa = hospedagem.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty()
                        ? null
                        : _produtoServicoRepositoryRead.GetOneBy(x => x.Id, hospedagem.ProdutoServicoEmpresaReferencia);

                    dto.Versao = hospedagem.Versao;

                    if (prodServicoEmpresa.IsNotNull())
                    {
                        dto.Servico = ProdutoServicoEmpresaProjection.ProjectedAsDto(prodServicoEmpresa);
                    }
                }

                return dto;
            });
        }

        /// <summary>
        /// Unlike PreencherDto, this always assigns Servico. When the record has no product/service
        /// reference, null is passed to ProdutoServicoEmpresaProjection.ProjectedAsDto.
        /// </summary>
        protected override HospedagemDto Projetar(Hospedagem hospedagem)
        {
            var prodServicoEmpresa = hospedagem.ProdutoServicoEmpresaReferencia.IsDefaultOrEmpty()
                ? null
                : _produtoServicoRepositoryRead.GetOneBy(x => x.Id, hospedagem.ProdutoServicoEmpresaReferencia);

            var dto = HospedagemProjection.ProjectedAsDto(hospedagem);

            dto.Servico = ProdutoServicoEmpresaProjection.ProjectedAsDto(prodServicoEmpresa);

            return dto;
        }

        /// <summary>
        /// No per-item product/service lookup is made here, unlike the single-record overload.
        /// </summary>
        protected override IEnumerable<HospedagemDto> Projetar(IEnumerable<Hospedagem> lista)
        {
            return HospedagemProjection.ProjectedAsCollectionDto(lista);
        }

        public async Task<IEnumerable<AnexoHospedagemDto>> ObterImagens(string hospedagemReferencia)
        {
            // The folder is created first so that GetFiles below runs against an existing
            // directory.
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            var imagensHospedagem = await Task.Factory.StartNew(() =>
            {
                var pastaImagens = new DirectoryInfo(PastaImagens);

                // Matches "<reference>-*.png". For reference "abc" this finds "abc-1.png" and
                // "abc-2.png", and each file's bytes are loaded whole into Image.
                return pastaImagens.GetFiles(string.Format("{0}-*.png", hospedagemReferencia)).Select(fileInfo => new AnexoHospedagemDto
                {
                    FileName = fileInfo.Name,
                    Image = File.ReadAllBytes(fileInfo.FullName)
                }).ToList();
            });

            return imagensHospedagem;
        }

        public async Task<IEnumerable<AnexoHospedagemDto>> ObterArquivos(string hospedagemReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            var arquivosHospedagem = await Task.Factory.StartNew(() =>
            {
                var pastaImagens = new DirectoryInfo(PastaArquivos);

                // The content is returned as base64. NomeArquivo is everything after the first
                // hyphen, so "abc-relatorio-final.pdf" yields "relatorio-final.pdf".
                return pastaImagens.GetFiles(string.Format("{0}-*", hospedagemReferencia)).Select(fileInfo => new AnexoHospedagemDto
                {
                    FileName = fileInfo.Name,
                    Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName)),
                    NomeArquivo = fileInfo.Name.Split(new[] { '-' }, 2)[1]
                }).ToList();
            });

            return arquivosHospedagem;
        }

        /// <summary>
        /// The order matters. Deletions must run before creation, or the "delete everything for
        /// this id" passes would remove the files just written. Note that deletion patterns use
        /// hospedagemDto.Id while new names use the id argument.
        /// </summary>
        private void SalvarAnexos(HospedagemDto hospedagemDto, string id)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            ExcluirImagens(hospedagemDto);
            ExcluirArquivos(hospedagemDto);
            CriarImagensHospedagem(hospedagemDto, id);
            CriarArquivosHospedagem(hospedagemDto, id);
        }

        /// <summary>
        /// Two passes. First the images listed in AnexosExluidos are removed by name. Then, if the
        /// DTO carries any image at all, every "&lt;Id&gt;-*.png" is removed, because
        /// CriarImagensHospedagem rewrites the whole set with fresh numbers. For example, stored
        /// abc-1..3.png plus two incoming images leaves only abc-1.png and abc-2.png.
        /// </summary>
        private void ExcluirImagens(HospedagemDto dto)
        {
            var anexosIsImageExcluidos = dto.AnexosExluidos.Any(x => x.IsImage);

            if (anexosIsImageExcluidos)
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray(), string.Format("{0}-*.png", dto.Id), PastaImagens);
            }

            var anexosIsImages = dto.Anexos.Any(x => x.IsImage);

            if (anexosIsImages)
            {
                ExcluirAnexos(string.Format("{0}-*.png", dto.Id), PastaImagens);
            }
        }

        private void ExcluirArquivos(HospedagemDto dto)
        {
            // This checks for any excluded attachment, images included, but only non-image names
            // are passed on. When only images were excluded, the name array is empty and nothing
            // is deleted.
            var anexosExcluidos = dto.AnexosExluidos.Any();

            if (anexosExcluidos)
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => !x.IsImage).Select(x => x.FileName).ToArray(), string.Format("{0}-*", dto.Id), PastaArquivos);
            }

            var anexos = dto.Anexos.Any(x => !x.IsImage);

            // Any incoming non-image attachment clears every file with this id prefix, since all
            // of them are written again afterwards.
            if (anexos)
            {
                ExcluirAnexos(string.Format("{0}-*", dto.Id), PastaArquivos);
            }
        }

        /// <summary>
        /// Deletes only the pattern matches whose name appears in fileNames, searching subfolders
        /// too. An exception is logged rather than thrown, and it ends the loop, so the remaining
        /// matches stay on disk.
        /// </summary>
        private void ExcluirAnexos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var pastaImagens = new DirectoryInfo(pasta);

                foreach (var file in pastaImagens.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    if (file.Name.In(fileNames))
                    {
                        file.Delete();
                    }
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// Deletes every pattern match, subfolders included. Errors are logged and swallowed the
        /// same way.
        /// </summary>
        private void ExcluirAnexos(string pesquisa, string pasta)
        {
            try
            {
                var pastaImagens = new DirectoryInfo(pasta);

                foreach (var file in pastaImagens.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    file.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        /// <summary>
        /// The counter advances only after a successful save, so a failed image leaves no gap. With
        /// three images where the second fails, the files are id-1.png (first) and id-2.png
        /// (third).
        /// </summary>
        private void CriarImagensHospedagem(HospedagemDto hospedagemDto, string id)
        {
            int i = 1;
            foreach (var anexo in hospedagemDto.Anexos.Where(x => x.IsImage))
            {
                string nomeFile = string.Format("{0}-{1}.png", id, i);

                try
                {
                    // The incoming bytes are decompressed before being turned into an image and
                    // saved.
                    HelperImage.ToImage(HelperImage.Decompress(anexo.Image)).Save(Path.Combine(PastaImagens, nomeFile));

                    i++;
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {nomeFile}", ex);
                }
            }
        }

        private void CriarArquivosHospedagem(HospedagemDto hospedagemDto, string id)
        {
            // Each file is handled on its own. A bad attachment is logged and skipped, and the
            // rest are still written.
            foreach (var anexo in hospedagemDto.Anexos.Where(x => !x.IsImage))
            {
                try
                {

                    // Invalid base64 throws here and lands in the catch below.
                    var bytes = Convert.FromBase64String(anexo.Arquivo);
                    string nomeFile = string.Format("{0}-{1}", id, anexo.NomeArquivo);

                    var pastaBase = Path.GetFullPath(PastaArquivos);
                    var caminhoArquivo = Path.GetFullPath(Path.Combine(pastaBase, nomeFile));

                    // The resolved path must sit directly in the files folder. The comparison
                    // trims trailing separators and ignores case. A NomeArquivo with a directory
                    // part, such as "sub\x.pdf" for id "abc", resolves under "...\abc-sub" and is
                    // rejected.
                    if (!string.Equals(
                        (Path.GetDirectoryName(caminhoArquivo) ?? string.Empty).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                        pastaBase.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar),
                        StringComparison.OrdinalIgnoreCase))
                    {
                        LoggerFactory.CreateLog().LogError("Nome de arquivo invalido ao salvar arquivo na pasta " + PastaArquivos, new ArgumentException("Nome de arquivo invalido.", nameof(anexo.NomeArquivo)));
                        // Logs an ArgumentException without throwing it, then moves on to the next
                        // attachment.
                        continue;
                    }

                    // Overwrites any existing file of the same name.
                    File.WriteAllBytes(caminhoArquivo, bytes);

                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, ex);
                }
            }
        }

        public async Task<IEnumerable<Infrastructure.Crosscutting.Dto.Relatorios.HospedagemRelatorioDto>> ObterHospedagensCrm(DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            // Only active records of the company that match the date filter are read.
            var hospedagens = await _hospedagemRepositoryRead.FindAsync(HospedagemSpecifications.PorData(EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa), dataInicial, dataFinal));

            var hospedagensModelo = new List<Infrastructure.Crosscutting.Dto.Relatorios.HospedagemRelatorioDto>();

            foreach (var hospedagem in hospedagens)
            {
                var valoresHospdagem = new List<Infrastructure.Crosscutting.Dto.Relatorios.PeriodoPrecoHospedagemRelatorioDto>();
                // Copies each daily rate's date and value into a report entry, keeping the
                // original order.
                foreach (var valoresHospedagem in hospedagem.ValoresDiaria)
                {
                    var valorHospedagem = new Infrastructure.Crosscutting.Dto.Relatorios.PeriodoPrecoHospedagemRelatorioDto
                    {
                        Data = valoresHospedagem.Data,
                        Valor = valoresHospedagem.Valor
                    };
                    valoresHospdagem.Add(valorHospedagem);
                }

                var hospedagemModelo = new Infrastructure.Crosscutting.Dto.Relatorios.HospedagemRelatorioDto
                {
                    Quarto = hospedagem.Quarto,
                    DataInicial = hospedagem.SituacaoQuarto.Codigo.Equals(2) || hospedagem.SituacaoQuarto.Codigo.Equals(1) ? hospedagem.PrevisaoCheckIn : hospedagem.DataInicialHospedagem,
                    DataFinal = hospedagem.SituacaoQuarto.Codigo.Equals(2) || hospedagem.SituacaoQuarto.Codigo.Equals(1) ? hospedagem.PrevisaoCheckOut : hospedagem.DataFinalHospedagem,
                    Observacao = hospedagem.Observacao,
                    Placa = hospedagem.PlacaVeiculo,
                    NomeHospedes = string.Join(", ", hospedagem.Hospedes.Select(x => x.PessoaNome)),
                    TotalHospedes = hospedagem.QuantidadeHospedes,
                    Situacao = hospedagem.SituacaoQuarto.Descricao,
                    ValoresDiaria = valoresHospdagem
                };
                hospedagensModelo.Add(hospedagemModelo);
            }
            return hospedagensModelo;
        }
    }
}
