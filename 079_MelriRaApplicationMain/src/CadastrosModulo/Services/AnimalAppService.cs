/*
 * Application service for animal records. It extends the generic CRUD base with owner lookups,
 * form data for editing, reports, mobile sync and attachment files kept in folders beside the
 * executable. Owners, veterinarians, species, breeds, custom types and schedules come from
 * separate read repositories and are attached to the animal DTOs after each query. Adicionar and
 * Atualizar write the animal's images and files to disk before the repository write; ObterImagens
 * and ObterArquivos read them back by the "{id}-" file-name prefix. Most report and lookup methods
 * batch the person lookups into a single GetIn query per list, while ObterAnimais makes one query
 * per animal.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
	using MelriRa.Application.Core.Contracts.CadastrosModulo;
	using MelriRa.Application.Core.Projections.AuxiliaresProjection;
	using MelriRa.Application.Core.Projections.CadastrosProjection.Animais;
	using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
	using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
	using MelriRa.Application.Main.Dto;
	using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;
	using MelriRa.Application.Main.Dto.Cadastros.Animais;
	using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
	using MelriRa.Application.Main.Dto.Movimentacoes;
	using MelriRa.Domain.Core;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EspeciesAnimais;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RacasAnimais;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
	using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor;
	using MelriRa.Infrastructure.Crosscutting;
	using MelriRa.Infrastructure.Crosscutting.Dto;
	using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Logging;
	using MelriRa.Infrastructure.Crosscutting.Model;
	using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
	using MelriRa.Infrastructure.Data.Core.Interfaces;
	using MelriRa.Infrastructure.Data.Core.Specification;
	using MongoDB.Bson;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Threading.Tasks;

	/// <summary>
	/// Animal CRUD service that plugs its own search, morphing and projection into the generic base
	/// and adds the IAnimalAppService queries.
	/// </summary>
	public class AnimalAppService : CrudAppService<Animal, AnimalDto>, IAnimalAppService
    {
        #region Fields

        /// <summary>
        /// Animal repositories are kept here as well as being handed to the base class, so that the
        /// queries in this class can use them directly.
        /// </summary>
        private readonly IRepositoryRead<Animal> _animalRepositoryRead;
        /// <summary>
        /// Person reads serve owners (PessoaReferencia) and veterinarians (VeterinarioReferencia);
        /// both are loaded from this same repository.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IRepositoryRead<EspecieAnimal> _especieRepositoryRead;
        private readonly IRepositoryRead<RacaAnimal> _racaRepositoryRead;
        private readonly IRepositoryRead<Agendamento> _agendamentoRepositoryRead;
        private readonly IRepositoryRead<TipoPersonalizado> _tipoPersonalizadoRepositoryRead;

        private readonly IRepositoryWrite<Animal> _animalRepositoryWrite;
        #endregion

        #region Properties
        /// <summary>
        /// Folder of the running process's main module, so attachment paths depend on where the
        /// executable lives and not on the working directory.
        /// </summary>
        private string PastaExecutavel
        {
            get
            {
                return Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            }
        }
        /// <summary>
        /// Images are stored flat here as "{id}-{n}.png".
        /// </summary>
        private string PastaImagens
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Anexos", "Animal", "Imagens");
            }
        }
        /// <summary>
        /// Non-image files are stored here as "{id}-{original name}".
        /// </summary>
        private string PastaArquivos
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Anexos", "Animal", "Arquivos");
            }
        }
        #endregion

        /// <summary>
        /// The animal read and write repositories also go to the base constructor, which uses them
        /// for the generic CRUD operations.
        /// </summary>
        public AnimalAppService(
            IRepositoryRead<Animal> animalRepositoryRead,
            IRepositoryWrite<Animal> animalRepositoryWrite,
            IRepositoryRead<Pessoa> pessoaRepositoryRead,
            IRepositoryRead<EspecieAnimal> especieRepositoryRead,
            IRepositoryRead<RacaAnimal> racaRepositoryRead,
            IRepositoryRead<Agendamento> agendamentoRepositoryRead,
            IRepositoryRead<TipoPersonalizado> tipoPersonalizadoRepositoryRead) : base(animalRepositoryRead, animalRepositoryWrite)
        {
            _animalRepositoryRead = animalRepositoryRead;
            _animalRepositoryWrite = animalRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _especieRepositoryRead = especieRepositoryRead;
            _racaRepositoryRead = racaRepositoryRead;
            _agendamentoRepositoryRead = agendamentoRepositoryRead;
            _tipoPersonalizadoRepositoryRead = tipoPersonalizadoRepositoryRead;
        }

        #region IAnimalAppService members

        public async Task<ApiData<IEnumerable<Dto.Mobiles.AnimalMobileDto>>> ObterMobile(short pagina, int registros, TimeSpan lastTs)
        {
            var retorno = new ApiData<IEnumerable<Dto.Mobiles.AnimalMobileDto>>();
            try
            {
                // Without a sync point, only active animals are sent.
                var specification = EntitySpecification<Animal>.Ativo();
                // Given a positive lastTs, the query starts from All instead of Ativo, so inactive
                // records whose version is newer than lastTs are returned too.
                if (lastTs > TimeSpan.Zero)
                {
                    specification = AnimalSpecifications.VersaoMaiorQue(EntitySpecification<Animal>.All(), lastTs);
                }

                var page = await _animalRepositoryRead.Find(specification, string.Empty, pagina, registros);

                // Owner references are deduplicated so that the whole page takes a single person
                // query.
                var pessoaReferenciaIds = page.Lista.Select(x => x.PessoaReferencia).Distinct();
                var pessoas = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, pessoaReferenciaIds);

                // SetarPessoa gets the full owner array for each animal; the owner is picked
                // inside the domain method.
                retorno.Data = AnimalProjection.ProjectedAsMobileCollectionDto(page.Lista.Select(x => x.SetarPessoa(pessoas.ToArray())));
            }
            catch (Exception ex)
            {
                // Failures are reported through the ApiData envelope and not thrown, so the caller
                // must check Exception, and Data stays unset.
                retorno.Exception = ex.Message;
            }
            return retorno;
        }

        /// <summary>
        /// Search used by the CRUD base: one page from the repository, then reordered in memory
        /// before projection.
        /// </summary>
        protected override async Task<PaginaEntityDto> Pesquisar(ISpecification<Animal> specification,
           string informacao, short pagina, short tamanho)
        {
            Expression<Func<Animal, object>> orderBy = null;
            // IsNullOrEmpty here but IsNullOrWhiteSpace below: a whitespace-only term gets no
            // repository ordering but is still sorted by name in memory.
            if (string.IsNullOrEmpty(informacao))
            {
                orderBy = animal => animal.Nome;
            }

            var page = await _animalRepositoryRead.Find(specification, informacao, pagina, tamanho, orderBy: orderBy);
            // With a term, OrderByDescending on a bool puts the names that contain it first,
            // ignoring case, and keeps the page order otherwise; e.g. "rex" on [Bolt, Rex Jr, Max]
            // gives [Rex Jr, Bolt, Max]. This only reorders the current page.
            var animaisRetorno = string.IsNullOrWhiteSpace(informacao) ?
                page.Lista.OrderBy(a => a.Nome)
                    .ToArray() :
                    page.Lista.OrderByDescending(a => a.Nome.ToLower()
                        .Contains(informacao.ToLower()))
                        .ToArray();

            return PaginaProjection.ProjectedAsDto(page, Projetar(animaisRetorno));
        }

        #region Create
        public override async Task<AnimalDto> Adicionar(AnimalDto dto)
        {
            // The id of the morphed entity names the new attachment files, while the deletion
            // patterns in SalvarAnexos are built from dto.Id.
            var objeto = Morfar(dto);
            SalvarAnexos(dto, objeto.Id.ToStringEmptyWhenDefault());
            // Attachments are written before Add, so a failing Add leaves the files on disk; file
            // errors are logged inside SalvarAnexos and do not stop the add.
            _animalRepositoryWrite.Add(objeto);
            // Projection runs on a thread-pool task because it makes a synchronous person lookup
            // for the owner.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }
        #endregion

        #region Update
        public override async Task<AnimalDto> Atualizar(AnimalDto dto)
        {
            var objeto = Morfar(dto);
            SalvarAnexos(dto, objeto.Id.ToStringEmptyWhenDefault());

            // Reloads the stored animal by the DTO id and compares its Vivo flag with the incoming
            // one; FindOne returning null here would throw.
            var proximaEdicao = _animalRepositoryRead.FindOne(EntitySpecification<Animal>.PorId(HelperObjectId.TryParseReferencia(dto.Id))).Vivo != dto.Vivo;
            if (proximaEdicao)
            {
                // SetarVivo is called only when the flag actually changed, so the domain logic
                // behind it does not run on unchanged saves.
                objeto.SetarVivo(dto.Vivo);
            }

            _animalRepositoryWrite.Update(objeto);
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }
        #endregion

        #region Morphing
        /// <summary>
        /// Conversion from DTO to entity is left entirely to AnimalProjection.
        /// </summary>
        protected override Animal Morfar(AnimalDto dto)
        {
            return AnimalProjection.Morfar(dto);
        }
        #endregion

        #region Projection
        protected override AnimalDto Projetar(Animal objeto)
        {
            // One person query per call; the collection overload below should be used for lists.
            var pessoaReferenciaId = objeto.PessoaReferencia;
            var pessoas = _pessoaRepositoryRead.GetById(pessoaReferenciaId);

            return AnimalProjection.ProjectedAsDto(objeto.SetarPessoa(pessoas));
        }

        protected override IEnumerable<AnimalDto> Projetar(IEnumerable<Animal> lista)
        {
            // Distinct owner ids give one batched GetIn for the whole list instead of one query
            // per animal.
            var pessoaReferenciaIds = lista.Select(x => x.PessoaReferencia).Distinct();
            var pessoas = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, pessoaReferenciaIds);

            return AnimalProjection.ProjectedAsCollectionDto(lista.Select(x => x.SetarPessoa(pessoas.ToArray())));
        }
        #endregion

        /// <summary>
        /// Blank DTO for a new-animal form, filled with the same lookup data as an existing one.
        /// </summary>
        public async Task<AnimalDto> ObterDto()
        {
            return await PreencherDto(new AnimalDto());
        }

        /// <summary>
        /// Fills the lookup lists the edit form needs and resolves veterinarians on the clinical
        /// lists. The DTO passed in is changed in place and also returned.
        /// </summary>
        public async Task<AnimalDto> PreencherDto(AnimalDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Personalizados
                if (dto.Personalizado is MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado.PersonalizadoDtoNull)
                {
                    dto.Personalizado = new MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado.PersonalizadoDto();
                }
                // Active custom types whose module code is 132 or 0.
                dto.Personalizado.Tipos = TipoPersonalizadoProjection
                    .ProjectedAsCollectionDto(_tipoPersonalizadoRepositoryRead
                        .Find(TipoPersonalizadoSpecification
                        .And(EntitySpecification<TipoPersonalizado>.Ativo(),
                            TipoPersonalizadoSpecification
                                .Or(TipoPersonalizadoSpecification.PorModulo(132),TipoPersonalizadoSpecification.PorModulo(0)))));

                // Only active species and breeds are offered; one that has been deactivated no
                // longer appears in these lists.
                var especies = _especieRepositoryRead.GetByFields(x => x.Ativo);
                dto.EspeciesAnimais = EspecieAnimalProjection.ProjectedAsCollectionDto(especies);

                var racas = _racaRepositoryRead.GetByFields(x => x.Ativo);
                dto.RacasAnimais = RacaAnimalProjection.ProjectedAsCollectionDto(racas);

                PreencherVacinasConsultas(dto);
                return dto;
            });
        }

        /// <summary>
        /// For each of the vaccination, consultation, prescription and printout lists, batch-loads
        /// their veterinarians with one GetIn and attaches the matching person by id. A reference
        /// with no match gives FirstOrDefault null, which is passed on to PessoaProjection. Empty
        /// lists are skipped without a query.
        /// </summary>
        public AnimalDto PreencherVacinasConsultas(AnimalDto dto)
        {
            if (dto.Vacinacoes.Any())
            {
                var veterinarioReferenciaIds = dto.Vacinacoes.Select(x => x.VeterinarioReferencia.TryParseReferencia()).Distinct();
                var veterinarios = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, veterinarioReferenciaIds);
                foreach (var vacinacaoDto in dto.Vacinacoes)
                {
                    // Mapeia campo de Veterinario da vacinacao em "Vacinacoes" da Projeção em DTO
                    vacinacaoDto.Veterinario = PessoaProjection.ProjectedAsDto(veterinarios.FirstOrDefault(x => x.Id.Equals(vacinacaoDto.VeterinarioReferencia.TryParseReferencia())));
                    // Each vaccination item is made to carry the animal's owner as the movement
                    // party, plus the operation and buyer-presence indicators whose Codigo is 1.
                    foreach (var item in vacinacaoDto.Itens)
                    {
                        item.PessoaMovimentacao = dto.Proprietario;
                        item.IndicadorOperacaoMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal
                            .Dados
                            .FirstOrDefault(x => x.Codigo == 1));
                        item.IndicadorPresencaCompradorMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresPresencaComprador
                            .Dados
                            .FirstOrDefault(x => x.Codigo == 1));
                    }
                }
            }
            if (dto.Consultas.Any())
            {
                var veterinarioReferenciaIds = dto.Consultas.Select(x => x.VeterinarioReferencia.TryParseReferencia()).Distinct();
                var veterinarios = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, veterinarioReferenciaIds);
                foreach (var consultaDto in dto.Consultas)
                {
                    // Mapeia campo de Veterinario da consulta em "Consultas" da Projeção em DTO
                    consultaDto.Veterinario = PessoaProjection.ProjectedAsDto(veterinarios.FirstOrDefault(x => x.Id.Equals(consultaDto.VeterinarioReferencia.TryParseReferencia())));
                    // Same defaults as for vaccination items: the owner, and the indicators whose
                    // Codigo is 1.
                    foreach (var item in consultaDto.Itens)
                    {
                        item.PessoaMovimentacao = dto.Proprietario;
                        item.IndicadorOperacaoMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresOperacaoConsumidorFinal
                            .Dados
                            .FirstOrDefault(x => x.Codigo == 1));
                        item.IndicadorPresencaCompradorMovimentacao = CodigoDescricaoProjection.ProjectedAsDto(IndicadoresPresencaComprador
                            .Dados
                            .FirstOrDefault(x => x.Codigo == 1));
                    }
                }
            }
            // Prescriptions and printouts only get their veterinarian; they have no items to fill.
            if (dto.Receituarios.Any())
            {
                var veterinarioReferenciaIds = dto.Receituarios.Select(x => x.VeterinarioReferencia.TryParseReferencia()).Distinct();
                var veterinarios = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, veterinarioReferenciaIds);
                foreach (var receituarioDto in dto.Receituarios)
                {
                    // Mapeia campo de Veterinario do receituario em "Receituarios" da Projeção em DTO
                    receituarioDto.Veterinario = PessoaProjection.ProjectedAsDto(veterinarios.FirstOrDefault(x => x.Id.Equals(receituarioDto.VeterinarioReferencia.TryParseReferencia())));
                }
            }
            if (dto.Impressos.Any())
            {
                var veterinarioReferenciaIds = dto.Impressos.Select(x => x.VeterinarioReferencia.TryParseReferencia()).Distinct();
                var veterinarios = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, veterinarioReferenciaIds);
                foreach (var atestadoDto in dto.Impressos)
                {
                    // Mapeia campo de Veterinario do impresso em "Impressos" da Projeção em DTO
                    atestadoDto.Veterinario = PessoaProjection.ProjectedAsDto(veterinarios.FirstOrDefault(x => x.Id.Equals(atestadoDto.VeterinarioReferencia.TryParseReferencia())));
                }
            }
            return dto;
        }

        /// <summary>
        /// Non-cancelled schedules of one animal, with the start filter applied to dataInicial and
        /// the end filter to dataFinal.
        /// </summary>
        public async Task<IEnumerable<AgendamentoDto>> PesquisarAgendamentoPorAnimal(DateTime dataInicial, DateTime dataFinal, string animalReferencia)
        {
            // Each specification wraps the previous one, so the conditions combine: animal, then
            // not cancelled, then start date, then end date.
            var specification = AgendamentoSpecification.PorDataHoraFinalMenorQue(
                                    AgendamentoSpecification.PorDataHoraInicialMaiorQue(
                                        AgendamentoSpecification.PorNaoCancelado(
                                            AgendamentoSpecification.PorAnimal(animalReferencia)), dataInicial), dataFinal);

            var agendamentos = await _agendamentoRepositoryRead.FindAsync(specification);

            return AgendamentoProjection.ProjectedAsCollectionDto(agendamentos);
        }

        /// <summary>
        /// Rewrites the animal's attachments on disk: makes sure both folders exist, removes the
        /// files the DTO marks as deleted, clears the sets about to be rewritten, then writes the
        /// current ones.
        /// </summary>
        private void SalvarAnexos(AnimalDto animalDto, string id)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            // Deletion has to run before CriarAnexos, or the new files would match the same
            // "{id}-*" patterns and be wiped.
            ExcluirImagens(animalDto);
            ExcluirArquivos(animalDto);
            CriarAnexos(animalDto, id);
        }

        private void ExcluirImagens(AnimalDto dto)
        {
            // Deletes only the listed images among "{id}-*.png".
            if (dto.AnexosExluidos.Any(x => x.IsImage))
            {
                var fileNames = dto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray();

                ExcluirAnexos(fileNames, $"{dto.Id}-*.png", PastaImagens);
            }

            // When the DTO carries any image, every stored image of the animal is removed, because
            // CriarImagensAnimal renumbers and rewrites the full set from 1.
            if (dto.Anexos.Any(x => x.IsImage))
            {
                ExcluirAnexos($"{dto.Id}-*.png", PastaImagens);
            }
        }

        private void ExcluirArquivos(AnimalDto dto)
        {
            // The deleted-name list is filtered to non-images, and only those names among "{id}-*"
            // are removed.
            if (dto.AnexosExluidos.Any())
            {
                var fileNames = dto.AnexosExluidos.Where(x => !x.IsImage).Select(x => x.FileName).ToArray();

                ExcluirAnexos(fileNames, $"{dto.Id}-*", PastaArquivos);
            }

            // As with images, any non-image attachment in the DTO clears all stored files of the
            // animal before they are rewritten.
            if (dto.Anexos.Any(x => !x.IsImage))
            {
                ExcluirAnexos($"{dto.Id}-*", PastaArquivos);
            }
        }

        /// <summary>
        /// Deletes files that match the pattern (searching subfolders too) and whose name is in
        /// fileNames. Errors are logged and swallowed, so a failed deletion does not stop the save.
        /// </summary>
        private void ExcluirAnexos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(pasta);
                foreach (var fileInfo in directoryInfo.GetFiles(pesquisa, SearchOption.AllDirectories))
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
        /// Deletes every file that matches the pattern, including in subfolders; errors are logged
        /// and swallowed.
        /// </summary>
        private void ExcluirAnexos(string pesquisa, string pasta)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(pasta);
                foreach (var fileInfo in directoryInfo.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    fileInfo.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, ex);
            }
        }

        private void CriarAnexos(AnimalDto animal, string id)
        {
            CriarImagensAnimal(animal, id);
            CriarArquivosAnimal(animal, id);
        }

        /// <summary>
        /// Images are decompressed, turned into an image and saved as PNG with sequential names.
        /// </summary>
        private void CriarImagensAnimal(AnimalDto animal, string id)
        {
            var cont = 1;
            foreach (var anexo in animal.Anexos.Where(x => x.IsImage))
            {
                var fileNameSave = $"{id}-{cont}.png";
                try
                {
                    HelperImage.ToImage(HelperImage.Decompress(anexo.Image)).Save(Path.Combine(PastaImagens, fileNameSave));
                    // The counter only advances after a successful save, so a failing image does
                    // not leave a gap; e.g. if the second of three fails, the files are
                    // "{id}-1.png" and "{id}-2.png".
                    cont++;
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {fileNameSave}", ex);
                }
            }
        }
			
        /// <summary>
        /// Files arrive as Base64 and are written under "{id}-{NomeArquivo}" after a
        /// folder-containment check.
        /// </summary>
        private void CriarArquivosAnimal(AnimalDto animal, string id)
        {
            foreach (var anexo in animal.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var blobArquivo = Convert.FromBase64String(anexo.Arquivo);
                    var nomeAquivo = $"{id}-{anexo.NomeArquivo}";
                    var caminhoArquivo = Path.GetFullPath(Path.Combine(PastaArquivos, nomeAquivo));
                    // NomeArquivo may contain path segments; the resolved full path has to stay
                    // under PastaArquivos. E.g. "../../x" resolves to "{id}-../../x" and lands in
                    // the Animal folder, so it is refused.
                    if (!EstaDentroDaPasta(caminhoArquivo, PastaArquivos))
                    {
                        // Thrown into the catch below, so the rejected file is only logged and the
                        // remaining attachments are still written.
                        throw new InvalidOperationException($"Nome de arquivo inválido: {anexo.NomeArquivo}");
                    }
                    File.WriteAllBytes(caminhoArquivo, blobArquivo);
                }
                catch (Exception ex)
                {
                    // Invalid Base64 and I/O failures are logged per file and do not reach the
                    // caller.
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, ex);
                }
            }
        }

        /// <summary>
        /// Prefix test on normalized paths. A trailing separator is added so that a sibling such as
        /// "Arquivos2" does not pass as inside "Arquivos". The comparison ignores case.
        /// </summary>
        private static bool EstaDentroDaPasta(string caminho, string pasta)
        {
            var pastaBase = Path.GetFullPath(pasta).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(caminho).StartsWith(pastaBase, StringComparison.OrdinalIgnoreCase);
        }

        public async Task<IEnumerable<AnexoAnimalDto>> ObterImagens(string animalReferencia)
        {
            // Creates the folder on first read so that GetFiles does not throw on a fresh install.
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            return await Task.Factory.StartNew(() =>
            {
                var directoryInfo = new DirectoryInfo(PastaImagens);
                // Only the top-level folder is searched here, unlike the deletions, which search
                // subfolders. Each image is read whole into memory.
                return directoryInfo.GetFiles($"{animalReferencia}-*.png")
                    .Select(fileInfo => new AnexoAnimalDto
                    {
                        FileName = fileInfo.Name,
                        Image = File.ReadAllBytes(fileInfo.FullName),
                        DataCriacao = fileInfo.CreationTime
                    })
                    .ToList();
            });
        }

        public async Task<IEnumerable<AnexoAnimalDto>> ObterArquivos(string animalReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            return await Task.Factory.StartNew(() =>
            {
                var directoryInfo = new DirectoryInfo(PastaArquivos);
                // The pattern also matches any id that is followed by a hyphen, because the prefix
                // is the only filter.
                return directoryInfo.GetFiles($"{animalReferencia}-*")
                    .Select(fileInfo => new AnexoAnimalDto
                    {
                        FileName = fileInfo.Name,
                        Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName)),
                        NomeArquivo = fileInfo.Name.Substring(fileInfo.Name.IndexOf('-') + 1),
                        DataCriacao = fileInfo.CreationTime
                    }).ToList();
            });
        }

        #region Buscas
        /// <summary>
        /// A single person query for all the animals, materialized once. The result is a lazy
        /// Select, so SetarPessoa runs each time it is enumerated.
        /// </summary>
        public IEnumerable<Animal> PreencherPessoas(IEnumerable<Animal> animais)
        {
            var pessoas = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, animais.Select(x => x.PessoaReferencia)).ToArray();
            return animais.Select(x => x.SetarPessoa(pessoas));
        }
        #endregion

        /// <summary>
        /// Lists all animals of a person, active or not, since it filters only on the owner
        /// reference. The owner is loaded once and shared.
        /// </summary>
        public async Task<IEnumerable<AnimalDto>> PesquisarPorPessoa(string pessoaReferencia)
        {
            var pessoa = _pessoaRepositoryRead.GetById(pessoaReferencia.TryParseReferencia());

            var animais = AnimalProjection.ProjectedAsCollectionDto(
                _animalRepositoryRead
                .GetByFields(x => x.PessoaReferencia.Equals(pessoaReferencia.TryParseReferencia()))
                .Select(x => x.SetarPessoa(pessoa)));
            var animaisDto = new List<AnimalDto>();

            // PreencherDto is awaited one animal at a time and fills each DTO in place, so every
            // animal repeats the lookup queries for species, breeds and custom types.
            foreach (var animal in animais)
            {
                await PreencherDto(animal);
                animaisDto.Add(animal);
            }

            return animaisDto;
        }

        public async Task<AnimalDto> ObterAnimal(string animalReferencia)
        {
            // FindOne by id with no Ativo filter, so inactive animals can be opened too.
            var animal = _animalRepositoryRead.FindOne(EntitySpecification<Animal>.PorId(animalReferencia.TryParseReferencia()));

            return await PreencherDto(Projetar(animal));
        }

        /// <summary>
        /// Report rows of active animals, optionally narrowed by breed and species. An empty
        /// reference skips its filter.
        /// </summary>
        public IEnumerable<AnimalRelatorioDto> ObterAnimais(string especieReferencia, string racaReferencia)
        {
            var specification = EntitySpecification<Animal>.Ativo();
            if (!racaReferencia.IsNullOrEmpty())
                specification = AnimalSpecifications.PorRacaReferencia(specification, racaReferencia.TryParseReferencia());

            if (!especieReferencia.IsNullOrEmpty())
                specification = AnimalSpecifications.PorEspecieReferencia(specification, especieReferencia.TryParseReferencia());

            var animais = _animalRepositoryRead.Find(specification).ToListEmptyWhenNull();

            var retorno = new List<AnimalRelatorioDto>();

            foreach (var animal in animais)
            {
                // One person query per animal; a missing owner makes pessoa null and the Id access
                // below throws.
                var pessoa = _pessoaRepositoryRead.GetById(animal.PessoaReferencia);

                var dto = new AnimalRelatorioDto
                {
                    NomeAnimal = animal.Nome.ToStringEmptyWhenNull(),
                    DataNascimento = animal.DataNascimento,
                    Especie = animal.EspecieAnimal?.Descricao?.ToStringEmptyWhenNull() ?? string.Empty,
                    Raca = animal.RacaAnimal?.Descricao?.ToStringEmptyWhenNull() ?? string.Empty,
                    Sexo = animal.Sexo.RetornarDescricao(),
                    Microchip = animal.Microchip.ToStringEmptyWhenNull(),
                    VivoToText = animal.Vivo ? "Sim" : "Não",
                    
                    IdProprietario = pessoa.Id.ToString(),
                    NomeProprietario = pessoa.Nome.ToStringEmptyWhenNull(),
                    EnderecoProprietario = pessoa.Carteira?.EnderecoPrincipal?.ToText.ToStringEmptyWhenNull(),
                    DocumentoProprietario = pessoa.CpfCnpjFormatado?.ToStringEmptyWhenNull(),
                    TelefoneProprietario = pessoa.Carteira?.TelefoneWhatsApp?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                };

                retorno.Add(dto);
            }

            return retorno;
        }

        /// <summary>
        /// Birthday list: the repository narrows by birth month, then periodo.Contem checks the
        /// exact dates in memory.
        /// </summary>
        public IEnumerable<AnimalAniversarianteDto> ObterAniversariantes(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto ordenacao)
        {
            var periodo = PeriodoAniversario.Criar(dataInicial, dataFinal);
            // PorMesesNascimento can only filter by month, so animals in the boundary months that
            // fall outside the day range are dropped by the Where below.
            var animais = _animalRepositoryRead.Find(AnimalSpecifications.PorMesesNascimento(EntitySpecification<Animal>.Ativo(), periodo.Meses))
                .Where(animal => periodo.Contem(animal.DataNascimento)).ToList();
            var retorno = PreencherPessoas(animais).ToList().Select(animal => new AnimalAniversarianteDto
            {
                Nome = animal.Nome.ToStringOrEmpty(),
                DataNascimento = animal.DataNascimento,
                NomeProprietario = animal.Pessoa?.Nome.ToStringOrEmpty(),
                Telefone = animal.Pessoa?.Carteira.TelefoneWhatsApp?.Numero.ToStringOrEmpty(),
            }).ToList();

            // Codigo 1 sorts by name; any other code sorts by periodo.Posicao of the birth date.
            if (ordenacao.Codigo == 1)
            {
                return retorno.OrderBy(x => x.Nome).ToList();
            }

            return retorno.OrderBy(x => periodo.Posicao(x.DataNascimento)).ToList();
        }

        /// <summary>
        /// Vaccination report rows. With an animal reference, that single active animal is used;
        /// otherwise the active animals the repository finds with a vaccination in the period.
        /// </summary>
        public IEnumerable<VacinacaoRelatorioDto> ObterVacinacoes(string animalReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto aplicada)
        {
            var animais = _animalRepositoryRead.Find(!string.IsNullOrEmpty(animalReferencia) ?
                AnimalSpecifications.PorId(EntitySpecification<Animal>.Ativo(), animalReferencia.TryParseReferencia()) :
                AnimalSpecifications.PorVacinacao(EntitySpecification<Animal>.Ativo(), dataInicial.Date, dataFinal.Date.ToFinalDia()));

            var animaisDto = AnimalProjection.ProjectedAsCollectionDto(PreencherPessoas(animais));

            var vacinacoes = new List<VacinacaoRelatorioDto>();

            foreach (var animal in animaisDto)
            {
                IEnumerable<VacinacaoDto> vacinacoesAnimal;
                // aplicada.Codigo 1 keeps applied doses, 2 keeps the ones not applied, and any
                // other value keeps both.
                switch (aplicada.Codigo)
                {
                    case 1:
                        vacinacoesAnimal = animal.Vacinacoes.Where(y => y.DataAplicacao >= dataInicial && y.DataAplicacao <= dataFinal && y.Aplicada);
                        break;
                    case 2:
                        vacinacoesAnimal = animal.Vacinacoes.Where(y => y.DataAplicacao >= dataInicial && y.DataAplicacao <= dataFinal && !y.Aplicada);
                        break;
                    default:
                        vacinacoesAnimal = animal.Vacinacoes.Where(y => y.DataAplicacao >= dataInicial && y.DataAplicacao <= dataFinal);
                        break;
                }

                // vacinacoesAnimal is lazy and is enumerated twice, once for the id list and once
                // for the loop; the Where returns the same DTO objects each time, so the
                // Veterinario set below stays on them.
                var veterinarioReferenciaIds = vacinacoesAnimal.Select(x => x.VeterinarioReferencia.TryParseReferencia()).Distinct();
                var veterinarios = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, veterinarioReferenciaIds);
                foreach (var vacina in vacinacoesAnimal)
                {
                    // Mapeia campo de Veterinario da vacinacao em "Vacinacoes" da Projeção em DTO
                    vacina.Veterinario = PessoaProjection.ProjectedAsDto(veterinarios.FirstOrDefault(x => x.Id.Equals(vacina.VeterinarioReferencia.TryParseReferencia())));

                    // Reads Proprietario.Nome and Veterinario.Nome directly, so a missing owner or
                    // an unmatched veterinarian throws here.
                    var vacinacao = new VacinacaoRelatorioDto
                    {
                        AnimalNome = animal.Nome,
                        AnimalReferencia = animal.Id,
                        ProprietarioNome = animal.Proprietario.Nome,
                        Observacao = vacina.Observacao,
                        VeterinarioNome = vacina.Veterinario.Nome,
                        DataAplicacao = vacina.DataAplicacao,
                        LaboratorioNome = vacina.LaboratorioNome,
                        Lote = vacina.Lote,
                        DoseAplicada = vacina.Aplicada,
                        Itens = vacina.Itens,
                    };

                    vacinacoes.Add(vacinacao);
                }
            }
            return vacinacoes;
        }
        /// <summary>
        /// Consultation report rows, built the same way as the vaccination report but without the
        /// applied filter.
        /// </summary>
        public IEnumerable<ConsultaRelatorioDto> ObterConsultas(string animalReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            IEnumerable<Animal> animais;
            if (!string.IsNullOrEmpty(animalReferencia))
            {
                animais = _animalRepositoryRead.Find(AnimalSpecifications.PorId(EntitySpecification<Animal>.Ativo(), animalReferencia.TryParseReferencia()));
            }
            else
            {
                animais = _animalRepositoryRead.Find(AnimalSpecifications.PorConsulta(EntitySpecification<Animal>.Ativo(), dataInicial.Date, dataFinal.Date.ToFinalDia()));
            }

            var animaisDto = AnimalProjection.ProjectedAsCollectionDto(PreencherPessoas(animais));

            var consultas = new List<ConsultaRelatorioDto>();

            foreach (var animal in animaisDto)
            {
                // Unlike the vaccination report, the in-memory filter uses the same whole-day
                // bounds that are passed to the repository.
                var consultaAnimal = animal.Consultas.Where(y => y.DataConsulta >= dataInicial.Date && y.DataConsulta <= dataFinal.Date.ToFinalDia());

                var veterinarioReferenciaIds = consultaAnimal.Select(x => x.VeterinarioReferencia.TryParseReferencia()).Distinct();
                var veterinarios = _pessoaRepositoryRead.GetIn<ObjectId>(x => x.Id, veterinarioReferenciaIds);
                foreach (var consulta in consultaAnimal)
                {
                    // Mapeia campo de Veterinario da consulta em "Consultas" da Projeção em DTO
                    consulta.Veterinario = PessoaProjection.ProjectedAsDto(veterinarios.FirstOrDefault(x => x.Id.Equals(consulta.VeterinarioReferencia.TryParseReferencia())));

                    var item = new ConsultaRelatorioDto
                    {
                        AnimalNome = animal.Nome,
                        AnimalReferencia = animal.Id,
                        ProprietarioNome = animal.Proprietario.Nome,
                        Observacao = consulta.Observacao,
                        Diagnostico = consulta.Diagnostico,
                        Anamnese = consulta.Anamnese,
                        DataConsulta = consulta.DataConsulta,
                        ExamesSolicitados = consulta.ExamesSolicitados,
                        SuspeitaClinica = consulta.SuspeitaClinica,
                        SinaisClinicos = consulta.SinaisClinicos,
                        Tratamento = consulta.Tratamento,
                        VeterinarioNome = consulta.Veterinario.Nome,
                    };

                    consultas.Add(item);
                }
            }
            return consultas;
        }

        /// <summary>
        /// Active animals of a person with owners attached and form data filled, one PreencherDto
        /// call per animal in turn.
        /// </summary>
        public async Task<IEnumerable<AnimalDto>> ObterAnimaisPorPessoa(string pessoaReferencia)
        {
            var animais = _animalRepositoryRead.Find(AnimalSpecifications.PorPessoa(EntitySpecification<Animal>.Ativo(), pessoaReferencia));
            var animaisDto = AnimalProjection.ProjectedAsCollectionDto(PreencherPessoas(animais));
            var animaisDtoRetorno = new List<AnimalDto>();

            foreach (var animal in animaisDto)
            {
                await PreencherDto(animal);
                animaisDtoRetorno.Add(animal);
            }

            return animaisDtoRetorno;
        }

        /// <summary>
        /// Marks the animal as being edited and stamps the local time, as two separate field
        /// updates that are not applied together.
        /// </summary>
        public void SetarAnimalEdicao(string animalReferencia)
        {
            _animalRepositoryWrite.AtualizarCampo<bool>(animalReferencia.TryParseReferencia(), x => x.Edicao, true);
            _animalRepositoryWrite.AtualizarCampo<DateTime>(animalReferencia.TryParseReferencia(), x => x.DataUltimaEdicao, DateTime.Now);
        }

        #endregion
    }
}
