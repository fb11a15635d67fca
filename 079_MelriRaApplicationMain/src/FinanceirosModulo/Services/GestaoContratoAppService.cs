/*
 * Manages contract records for the user's company: it turns incoming DTOs into entities, saves
 * them through the repositories, and keeps each contract's attachments, images and template
 * document as files under a folder beside the executable. Every stored file name starts with the
 * contract id and a hyphen, so deleting, listing and reading a contract's files all use a "{id}-*"
 * pattern. Adding and updating call Morfar first, then rewrite the files, then write the entity.
 * Adding also advances the configured contract-number sequence when the contract takes the next
 * number. Other methods fill DTOs with lookup lists and build chained specifications for searches,
 * report lists and status totals.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;


using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.TiposContrato;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.StatusContrato;

using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    /// <summary>
    /// Base CRUD behaviour comes from CrudEmpresaAppService. This class overrides the DTO-to-entity
    /// mapping, the projections, Adicionar and Atualizar, and adds the file handling, searches and
    /// report queries.
    /// </summary>
    public class GestaoContratoAppService : CrudEmpresaAppService<GestaoContrato,
                                                                  GestaoContratoDto>,
                                               IGestaoContratoAppService,
                                               IPesquisaAvancadaAppService,
                                               IAdicionarEmpresaAppService<GestaoContratoDto>,
                                               IAtualizarEmpresaAppService<GestaoContratoDto>,
                                               IReferenciaEmpresaAppService<GestaoContratoDto>,
                                               IReferenciaAtualizarEmpresaAppService<GestaoContratoDto>
    {
        #region Campos

        /// <summary>
        /// Plan-of-accounts repository used only by PreencherDto, which looks up the company's
        /// default outgoing plan by its unique code. The full tree of active plans comes from
        /// _planoContaRepositoryTreeRead.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        /// <summary>
        /// Cost-centre repository used only to look up the default cost centre by unique code. It
        /// is filled from the constructor parameter planoCustoRepositoryRead.
        /// </summary>
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        /// <summary>
        /// Accounts and contract types. PreencherDto reads only the active ones into the DTO's
        /// lookup lists.
        /// </summary>
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;
        private readonly IRepositoryRead<TipoContrato> _tipoContratoRepositoryRead;

        /// <summary>
        /// Same instance that the base class receives as repositoryRead. It is kept under the
        /// specific interface so the paged Find and the plain specification Find can be reached.
        /// </summary>
        private readonly IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        /// <summary>
        /// Write repository from its own constructor parameter. Adicionar adds through it, while
        /// Atualizar, Cancelar, GerouFaturaFiscal and Renovar write through the base
        /// RepositoryWrite.
        /// </summary>
        private readonly IRepositoryWrite<GestaoContrato> _gestaoContratoRepositoryWrite;        
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;
        /// <summary>
        /// Company configuration. It holds the contract-number sequence reference and the default
        /// plan and cost centre for new contracts.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        /// <summary>
        /// Person repository. PreencherDto queries it for active records registered as
        /// FuncionarioTecnico, which become the DTO's technician list.
        /// </summary>
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;

        /// <summary>
        /// Tree repositories that PreencherDto queries asynchronously for active plan and
        /// cost-centre trees, which it then flattens.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryTreeRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryTreeRead;

        /// <summary>
        /// Sequence read and write. ObterSequenciaContrato reads the current counter, and Adicionar
        /// advances it with Proximo.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        /// <summary>
        /// Directory of the current process's main module file. Every contract folder is built from
        /// it, so the files live beside the executable whatever the working directory is.
        /// </summary>
        private string PastaExecutavel
        {
            get
            {
                return Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            }
        }

        /// <summary>
        /// Contract images, written as "{id}-{n}.png".
        /// </summary>
        private string PastaImagens
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Contrato", "Imagens");
            }
        }

        /// <summary>
        /// Non-image attachments, written as "{id}-{original name}" from base64 content.
        /// </summary>
        private string PastaArquivos
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Contrato", "Arquivos");
            }
        }

        /// <summary>
        /// Contract template documents. SalvarModeloContrato keeps at most one per contract id.
        /// </summary>
        private string PastaModelos
        {
            get
            {
                return Path.Combine(PastaExecutavel, "Contrato", "Modelos");
            }
        }
        #endregion

        #region Construtor
        /// <summary>
        /// The contract read and write repositories go to the base class. The read one is also
        /// stored here, and every other dependency is only stored.
        /// </summary>
        public GestaoContratoAppService(IGestaoContratoRepositoryRead repositoryRead,
                                        IRepositoryWrite<GestaoContrato> repositoryWrite,
                                        IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
                                        IRepositoryTreeRead<CentroCusto> planoCustoRepositoryRead,
                                        IRepositoryRead<Conta> contaRepositoryRead,
                                        IRepositoryRead<TipoContrato> tipoContratoRepositoryRead,
                                        IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                        IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead,
                                        IRepositoryRead<Emitente> emitenteRepositoryRead,
                                        IRepositoryTreeRead<PlanoConta> planoContaRepositoryTreeRead,
                                        IRepositoryTreeRead<CentroCusto> centroCustoRepositoryTreeRead,
                                        IRepositoryRead<Pessoa> pessoaRepositoryRead,
        ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
        IRepositoryWrite<GestaoContrato> gestaoContratoRepositoryWrite,
                                        ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead
                                        )
            : base(repositoryRead, repositoryWrite)
        {
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = planoCustoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _tipoContratoRepositoryRead = tipoContratoRepositoryRead;

            _gestaoContratoRepositoryRead = repositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _planoContaRepositoryTreeRead = planoContaRepositoryTreeRead;
            _centroCustoRepositoryTreeRead = centroCustoRepositoryTreeRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _gestaoContratoRepositoryWrite = gestaoContratoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
        }
        #endregion

        #region Métodos Override
        /// <summary>
        /// Builds the entity from the DTO. Service ids are parsed with TryParseReferencia and
        /// fetched in one GetIn query for the user's identity. The company's Emitente and the user
        /// name are passed along so the projection can fill those parts of the contract.
        /// </summary>
        protected override GestaoContrato Morfar(GestaoContratoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var produtosServicoReferencia =
                _produtoServicoRepositoryRead.GetIn(x => x.Id,
                                                    dto.Servicos
                                                    .Select(x => x.ProdutoServicoEmpresa.Id
                                                    .TryParseReferencia()), usuarioIdentity);

            var emitente = ObterEmitente(usuarioIdentity);
            var contrato = GestaoContratoProjection.Morfar(dto, emitente, usuarioIdentity.NomeUsuario, produtosServicoReferencia);

            return contrato;
        }

        /// <summary>
        /// The company id from the identity is parsed with MongoDB's ObjectId.Parse, which throws a
        /// FormatException for a string that isn't a valid ObjectId.
        /// </summary>
        private Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            return _emitenteRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }

        /// <summary>
        /// Single and collection projections back to DTOs, used after every write and search.
        /// </summary>
        protected override GestaoContratoDto Projetar(GestaoContrato contrato)
        {
            return GestaoContratoProjection.ProjectedAsDto(contrato);
        }

        protected override IEnumerable<GestaoContratoDto> Projetar(IEnumerable<GestaoContrato> lista)
        {
            return GestaoContratoProjection.ProjectedAsCollectionDto(lista);
        }

        /// <summary>
        /// Adds a contract. The steps run in order: map, read the configuration, write the files,
        /// advance the sequence if needed, then add the entity. The files are named with the id of
        /// the entity Morfar produced. ToStringEmptyWhenDefault gives an empty prefix when that id
        /// still has its default value.
        /// </summary>
        public override async Task<GestaoContratoDto> Adicionar(GestaoContratoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var contrato = Morfar(dto, usuarioIdentity);
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            SalvarAnexos(dto, contrato.Id.ToStringEmptyWhenDefault());
            SalvarModeloContrato(dto, contrato, contrato.Id.ToStringEmptyWhenDefault());

            // The sequence is only touched when the configuration points at one. The contract must
            // carry exactly the next number. For example, counter 41 expects 42: a contract
            // numbered 42 advances the counter, while a hand-typed 50 leaves it at 41.
            if (!configuracao.Financeiro.SequenciaContrato.ReferenciaObjectId.IsDefaultOrEmpty())
            {
                // ObterSequenciaContrato takes a ConfiguracaoDto, so the configuration is
                // projected first. The counter is then incremented by one to get the expected
                // number.
                var ultimaSequencia = ObterSequenciaContrato(ConfiguracaoProjection.ProjectedAsDto(configuracao), usuarioIdentity) + 1;
                if (contrato.NumeroContrato == ultimaSequencia)
                    _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Financeiro.SequenciaContrato.ReferenciaObjectId);
            }

            _gestaoContratoRepositoryWrite.Add(contrato);

            // The projection runs on a task only so the method can return an awaited result. The
            // entity is already added at this point.
            var projecao = await Task.Factory.StartNew(() => Projetar(contrato));
            return projecao;
        }

        /// <summary>
        /// Reads the counter of the sequence named in the configuration. The reference is parsed
        /// from its string form with TryParseReferencia. When no sequence document matches, the
        /// result is 0, so Adicionar expects contract number 1.
        /// </summary>
        public int ObterSequenciaContrato(ConfiguracaoDto configuracao, IUsuarioIdentity usuarioIdentity)
        {
            var sequenciaMovimentacao = _sequenciaMovimentacaoRepositoryRead.GetOneBy(x => x.Id, configuracao.Financeiro.SequenciaContrato.Referencia.TryParseReferencia());

            if (sequenciaMovimentacao == null)
                return 0;

            return sequenciaMovimentacao.Contador.ToInt();
        }

        /// <summary>
        /// Both folders are created first so the deletes and writes below find them. Deletion must
        /// come before creation: the delete patterns match every file of the contract, so running
        /// them afterwards would remove the files just written.
        /// </summary>
        private void SalvarAnexos(GestaoContratoDto gestaoContratoDto, string id)
        {
            if (!Directory.Exists(PastaImagens))
                Directory.CreateDirectory(PastaImagens);

            if (!Directory.Exists(PastaArquivos))
                Directory.CreateDirectory(PastaArquivos);

            ExcluirImagens(gestaoContratoDto);
            ExcluirArquivos(gestaoContratoDto);

            CriarAnexos(gestaoContratoDto, id);
        }

        /// <summary>
        /// Files the client marked as removed are deleted by name among "{dto.Id}-*.png". If the
        /// DTO still carries any images, all of that contract's images are deleted.
        /// CriarImagensContrato then writes them again, numbered from 1.
        /// </summary>
        private void ExcluirImagens(GestaoContratoDto dto)
        {
            if (dto.AnexosExluidos.Any(x => x.IsImage))
                ExcluirAnexos(dto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray(), $"{dto.Id}-*.png", PastaImagens);

            if (dto.Anexos.Any(x => x.IsImage))
                ExcluirAnexos($"{dto.Id}-*.png", PastaImagens);
        }

        /// <summary>
        /// Removed attachments are deleted by name, but only names of non-image entries are passed
        /// in. If any non-image attachment remains in the DTO, every "{dto.Id}-*" file in the
        /// attachments folder is deleted before being rewritten from base64.
        /// </summary>
        private void ExcluirArquivos(GestaoContratoDto dto)
        {
            if (dto.AnexosExluidos.Any())
                ExcluirAnexos(dto.AnexosExluidos.Where(x => !x.IsImage).Select(x => x.FileName).ToArray(), $"{dto.Id}-*", PastaArquivos);

            if (dto.Anexos.Any(x => !x.IsImage))
                ExcluirAnexos($"{dto.Id}-*", PastaArquivos);
        }

        /// <summary>
        /// Walks the folder and its subfolders for files matching the pattern and deletes only
        /// those whose name is in fileNames. The try covers the whole loop, so one failing delete
        /// is logged and also skips any files after it.
        /// </summary>
        private void ExcluirAnexos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var pastaAnexos = new DirectoryInfo(pasta);
                foreach (var anexo in pastaAnexos.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    if (anexo.Name.In(fileNames))
                        anexo.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao excluir arquivos da pasta {pasta}", ex);
            }
        }
        /// <summary>
        /// Same search, but it deletes every match. An exception is logged and ends the loop
        /// without being rethrown.
        /// </summary>
        private void ExcluirAnexos(string pesquisa, string pasta)
        {
            try
            {
                var pastaAnexos = new DirectoryInfo(pasta);
                foreach (var anexo in pastaAnexos.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    anexo.Delete();
                }
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao excluir arquivos da pasta {pasta}", ex);
            }
        }

        /// <summary>
        /// Images are written first, then the other attachments. Both use the id that SalvarAnexos
        /// received.
        /// </summary>
        private void CriarAnexos(GestaoContratoDto gestaoContrato, string id)
        {
            CriarImagensContrato(gestaoContrato, id);
            CriarArquivosContrato(gestaoContrato, id);
        }

        /// <summary>
        /// rnd goes up only after a successful save, so a failed image gives its number to the next
        /// one. With three images where the second fails, the files are "{id}-1.png" and
        /// "{id}-2.png", and the second file holds the third image.
        /// </summary>
        private void CriarImagensContrato(GestaoContratoDto gestaoContrato, string id)
        {
            var rnd = 1;
            foreach (var anexoDto in gestaoContrato.Anexos.Where(x => x.IsImage))
            {
                var imageName = $"{id}-{rnd}.png";
                try
                {
                    var image = anexoDto.Image.Decompress().ToImage();

                    image.Save(Path.Combine(PastaImagens, imageName));
                    rnd++;
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {imageName}", ex);
                }
            }
        }

        /// <summary>
        /// Each non-image attachment is base64-decoded and written as "{id}-{NomeArquivo}". Bad
        /// base64 (FormatException), a name rejected by CaminhoNaPasta, or an I/O error is logged
        /// for that file only, and the loop goes on with the rest.
        /// </summary>
        private void CriarArquivosContrato(GestaoContratoDto gestaoContrato, string id)
        {
            foreach (var anexoDto in gestaoContrato.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var bytes = Convert.FromBase64String(anexoDto.Arquivo);
                    var nomeArquivo = $"{id}-{anexoDto.NomeArquivo}";

                    File.WriteAllBytes(CaminhoNaPasta(PastaArquivos, nomeArquivo), bytes);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, ex);
                }
            }
        }

        /// <summary>
        /// Resolves the combined path and requires it to stay inside the folder. The prefix always
        /// ends in a separator, so a sibling folder such as "Arquivos2" is not accepted as
        /// "Arquivos". For example, in C:\App\Contrato\Arquivos the name "5-\..\..\x.txt" resolves
        /// to C:\App\Contrato\x.txt, which lacks the prefix, so the method throws.
        /// </summary>
        private static string CaminhoNaPasta(string pasta, string nomeArquivo)
        {
            var pastaCompleta = Path.GetFullPath(pasta);
            var caminho = Path.GetFullPath(Path.Combine(pastaCompleta, nomeArquivo));
            var prefixo = pastaCompleta.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? pastaCompleta
                : pastaCompleta + Path.DirectorySeparatorChar;

            if (!caminho.StartsWith(prefixo, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"Nome de arquivo inválido: {nomeArquivo}");

            return caminho;
        }

        /// <summary>
        /// Handles three cases. With the remove flag, the template files are deleted and the fields
        /// cleared, and any uploaded content is ignored. With no base64 content, nothing changes
        /// and the entity keeps what Morfar mapped. Otherwise the old template is replaced and the
        /// fields are set.
        /// </summary>
        private void SalvarModeloContrato(GestaoContratoDto gestaoContratoDto, GestaoContrato contrato, string id)
        {
            if (gestaoContratoDto.RemoverModeloContrato)
            {
                // The folder is checked first because this branch, unlike the upload branch,
                // doesn't create it.
                if (Directory.Exists(PastaModelos))
                    ExcluirAnexos($"{id}-*", PastaModelos);

                contrato.CaminhoModeloContrato = string.Empty;
                contrato.NomeArquivoModeloContrato = string.Empty;
                // DateTime.MinValue marks that no template date is set, alongside the empty path
                // and name.
                contrato.DataModeloContrato = DateTime.MinValue;
                return;
            }
            if (gestaoContratoDto.ArquivoModeloContratoBase64.IsNullOrEmpty())
                return;

            if (!Directory.Exists(PastaModelos))
                Directory.CreateDirectory(PastaModelos);

            // exclui o anexo
            ExcluirAnexos($"{id}-*", PastaModelos);

            // When the client sends no file name, "modelo.docx" is used. The stored name still
            // gets the "{id}-" prefix that ObterModeloContrato searches for.
            var nomeModeloContrato = gestaoContratoDto.NomeArquivoModeloContrato.IsNullOrEmpty() ? "modelo.docx" : gestaoContratoDto.NomeArquivoModeloContrato;
            var nomeArquivo = $"{id}-{nomeModeloContrato}";

            try
            {
                var bytes = Convert.FromBase64String(gestaoContratoDto.ArquivoModeloContratoBase64);

                File.WriteAllBytes(CaminhoNaPasta(PastaModelos, nomeArquivo), bytes);

                // Only the path relative to the executable's folder is stored on the entity, not
                // the absolute PastaModelos.
                contrato.CaminhoModeloContrato = Path.Combine("Contrato", "Modelos");
                contrato.NomeArquivoModeloContrato = nomeArquivo;
                contrato.DataModeloContrato = DateTime.Now;

            }
            catch (Exception ex)
            {
                // The old template was already deleted before this attempt, so a failed write
                // leaves the contract with no template file. The entity fields then keep the
                // values from Morfar.
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar o modelo de contrato na pasta " + PastaModelos, ex);
            }
        }

        /// <summary>
        /// Updates an existing contract. It rejects a null DTO and one that IsTransient reports as
        /// not yet stored.
        /// </summary>
        public override async Task<GestaoContratoDto> Atualizar(GestaoContratoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(GestaoContratoDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, typeof(GestaoContratoDto).Name));

            // A new entity is built from the DTO, and the stored contract is loaded by the same
            // id. Atualizar on the new entity then receives both the user name and the stored
            // record.
            var objeto = Morfar(dto, usuarioIdentity);
            var contrato = RepositoryRead.Find(EntityBaseSpecification<GestaoContrato>.PorId(dto.Id.TryParseReferencia())).FirstOrDefault();

            // The files are rewritten before the update is written, in the same order as in
            // Adicionar.
            SalvarAnexos(dto, objeto.Id.ToStringEmptyWhenDefault());
            SalvarModeloContrato(dto, objeto, objeto.Id.ToStringEmptyWhenDefault());
            objeto.Atualizar(usuarioIdentity.NomeUsuario, contrato);

            RepositoryWrite.Update(objeto);

            var projecao = await Task.Factory.StartNew(() => Projetar(objeto));
            return projecao;
        }

        /// <summary>
        /// A new DTO is transient, so PreencherDto fills both the lookup lists and the company's
        /// default plan and cost centre.
        /// </summary>
        public async Task<GestaoContratoDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            var dto = await PreencherDto(new GestaoContratoDto(), usuarioIdentity.IdEmpresa);
            
            return dto;
        }

        /// <summary>
        /// For a stored contract, whatever the client sent is replaced by a fresh projection from
        /// the database before the lookups are added. ObjectId.Parse throws for an invalid id.
        /// </summary>
        public async Task<GestaoContratoDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, GestaoContratoDto dto)
        {
            if (!dto.IsTransient())
                dto = GestaoContratoProjection.ProjectedAsDto(_gestaoContratoRepositoryRead.Find(EntitySpecification<GestaoContrato>.PorId(ObjectId.Parse(dto.Id))).FirstOrDefault());

            var dtoAtualizado = await PreencherDto(dto, usuarioIdentity.IdEmpresa);

            return dtoAtualizado;
        }

        /// <summary>
        /// Loads the contract, sets Cancelado on it, and writes whatever Cancelar returns, with the
        /// user name and the observation. The DTO returned is projected from the loaded instance.
        /// </summary>
        public GestaoContratoDto Cancelar(GestaoContratoHistoricoDto contratoHistoricoDto, 
                                                 IUsuarioIdentity usuarioIdentity)
        {
            var contrato = RepositoryRead.GetById(contratoHistoricoDto.IdContrato.TryParseReferencia());
            contrato.Cancelado = true;

            RepositoryWrite.Update(contrato.Cancelar(usuarioIdentity.NomeUsuario, contratoHistoricoDto.Observacao));

            return GestaoContratoProjection.ProjectedAsDto(contrato);
        }

        /// <summary>
        /// Records a fiscal invoice on the contract. The history entry takes the receivable's
        /// emission date, its Documento converted with ToLong as the number, and its id as the
        /// parcel reference. The entry is then appended and the contract updated.
        /// </summary>
        public GestaoContratoDto GerouFaturaFiscal(RecebimentoDto parcelaCriada, string idContrato, IUsuarioIdentity usuarioIdentity)
        {
            var contrato = RepositoryRead.GetById(idContrato.TryParseReferencia());
            var historico = HistoricoFaturamento.Criar().ComDataEmissao(parcelaCriada.DataEmissao)
                            .ComNumero(parcelaCriada.Documento.ToLong())
                            .ComParcelaReferencia(parcelaCriada.Id.TryParseReferencia());
            
            contrato.AdicionarHistoricoFaturamento(historico.Build());
            RepositoryWrite.Update(contrato);

            return GestaoContratoProjection.ProjectedAsDto(contrato);
        }

        /// <summary>
        /// Writes the result of Renovar with the user name and returns the loaded contract's
        /// projection.
        /// </summary>
        public GestaoContratoDto Renovar(GestaoContratoHistoricoDto contratoHistoricoDto, IUsuarioIdentity usuarioIdentity)
        {
            var contrato = RepositoryRead.GetById(contratoHistoricoDto.IdContrato.TryParseReferencia());
            
            RepositoryWrite.Update(contrato.Renovar(usuarioIdentity.NomeUsuario));

            return GestaoContratoProjection.ProjectedAsDto(contrato);
        }

        /// <summary>
        /// Informacao is cast with "as", so any other type gives a null parametro and a
        /// NullReferenceException on the next line. The status code is turned into a status object
        /// before the specification is built.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var parametro = pesquisaDto.Informacao as PesquisaGestaoContratoDto;

            var statusContrato = StatusGestaoContratos.ObterPorCodigo(parametro.StatusContrato.Codigo);
            var pessoaReferencia = parametro.PessoaReferencia;
            var tipoFaturamento = parametro.TipoFaturamento;
            var tipoData = parametro.TipoData;

            var specification = GestaoContratoSpecification.ObterAvancadoSpecification(statusContrato,
                                                                                       parametro.DataHoraInicial,
                                                                                       parametro.DataHoraFinal,
                                                                                       usuarioIdentity.IdEmpresa, pessoaReferencia, tipoFaturamento, tipoData);

            // The text argument is null here, unlike Pesquisar, which forwards the user's text.
            string informacao = null;
            var resultado = await _gestaoContratoRepositoryRead.Find(specification, informacao, pesquisaDto.Pagina, pesquisaDto.Tamanho);

            return PaginaProjection.ProjectedAsDto(resultado, GestaoContratoProjection.ProjectedAsCollectionDto(resultado.Lista));
        }

        /// <summary>
        /// Active contracts of the company, filtered by billing type and status code, then searched
        /// by text and paged.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var parametro = pesquisa.Informacao as PesquisaGestaoContratoDto;

            var pagina = await Pesquisar(GestaoContratoSpecification.PorTipoESituacao(EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), parametro.TipoFaturamento, parametro.StatusContrato.Codigo),
                                         parametro.Informacao, usuarioIdentity, pesquisa.Pagina, pesquisa.Tamanho);

            return pagina;
        }

        /// <summary>
        /// Same as PesquisarAtivos, but starting from the company's inactive contracts.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var parametro = pesquisa.Informacao as PesquisaGestaoContratoDto;

            var pagina = await Pesquisar(GestaoContratoSpecification.PorTipoESituacao(EntityEmpresaSpecification<GestaoContrato>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), parametro.TipoFaturamento, parametro.StatusContrato.Codigo),
                                         parametro.Informacao, usuarioIdentity, pesquisa.Pagina, pesquisa.Tamanho);

            return pagina;
        }

        /// <summary>
        /// Shared paged search. It defaults to page 1 with 15 rows and projects the page's list
        /// into the page DTO.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<GestaoContrato> specification, string informacao, IUsuarioIdentity usuarioIdentity, short pagina = 1, short tamanho = 15)
        {
            var resultado = await _gestaoContratoRepositoryRead.Find(specification, informacao, pagina, tamanho);

            return PaginaProjection.ProjectedAsDto(resultado, GestaoContratoProjection.ProjectedAsCollectionDto(resultado.Lista));
        }

        /// <summary>
        /// Creating the folder avoids the DirectoryNotFoundException GetFiles would throw. The
        /// search covers only the top folder, unlike the deletes, which also go into subfolders.
        /// Each image's bytes are read into memory.
        /// </summary>
        public async Task<IEnumerable<AnexoContratoDto>> ObterImagens(string contratoEmpresaReferencia)
        {
            if (!Directory.Exists(PastaImagens))
                Directory.CreateDirectory(PastaImagens);

            var imagens = await Task.Factory.StartNew(() =>
            {
                var pastaImagens = new DirectoryInfo(PastaImagens);
                return pastaImagens.GetFiles($"{contratoEmpresaReferencia}-*.png")
                                   .Select(fileInfo => new AnexoContratoDto
                                   {
                                       FileName = fileInfo.Name,
                                       Image = File.ReadAllBytes(fileInfo.FullName),
                                       DataCriacao = fileInfo.CreationTime
                                   }).ToList();
            });

            return imagens;
        }

        /// <summary>
        /// Returns each attachment as base64, together with its stored name and creation time.
        /// </summary>
        public async Task<IEnumerable<AnexoContratoDto>> ObterArquivos(string contratoEmpresaReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
                Directory.CreateDirectory(PastaArquivos);

            var arquivos = await Task.Factory.StartNew(() =>
            {
                var pastaArquivos = new DirectoryInfo(PastaArquivos);
                return pastaArquivos.GetFiles($"{contratoEmpresaReferencia}-*")
                                    .Select(fileInfo =>
                                    {
                                        var anexo = new AnexoContratoDto();
                                        anexo.FileName = fileInfo.Name;
                                        anexo.Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName));
                                        // Splitting at the first hyphen only recovers the original
                                        // name even when it contains hyphens:
                                        // "abc-relatorio-final.pdf" gives "relatorio-final.pdf".
                                        // Names matched by the pattern contain a hyphen, so index
                                        // 1 exists.
                                        anexo.NomeArquivo = fileInfo.Name.Split(new[] { '-' }, 2)[1];
                                        anexo.DataCriacao = fileInfo.CreationTime;
                                        return anexo;
                                    }).ToList();
            });

            return arquivos;
        }

        /// <summary>
        /// Returns an empty array when the folder is missing or no file matches. Otherwise it
        /// returns the first match, and SalvarModeloContrato keeps only one file per contract.
        /// </summary>
        public async Task<byte[]> ObterModeloContrato(string contratoReferencia)
        {
            if (!Directory.Exists(PastaModelos))
                return new byte[0];

            var modelo = await Task.Factory.StartNew(() =>
            {
                var pastaModelos = new DirectoryInfo(PastaModelos);
                var arquivo = pastaModelos.GetFiles($"{contratoReferencia}-*").FirstOrDefault();

                if (arquivo != null)
                    return File.ReadAllBytes(arquivo.FullName);

                return new byte[0];
            });

            return modelo;
        }

        /// <summary>
        /// Runs on a task and blocks on .Result for the tree queries inside it. Plan and
        /// cost-centre trees are flattened with Obter and filtered again by Ativo, because a node
        /// inside an active tree may itself be inactive.
        /// </summary>
        private async Task<GestaoContratoDto> PreencherDto(GestaoContratoDto dto, string idEmpresa)
        {
            return await Task.Factory.StartNew(() =>
           {
               var planosConta = _planoContaRepositoryTreeRead.FindAsync(MelriRa.Domain.Core.EntitySpecification<PlanoConta>.Ativo()).Result;
               dto.PlanosConta = PlanoContaProjection.ProjectedAsCollectionDto(planosConta.SelectMany(x => x.Obter()).Where(x => x.Ativo));

               var centrosCusto = _centroCustoRepositoryTreeRead.FindAsync(EntitySpecification<CentroCusto>.Ativo()).Result;
               dto.CentrosCusto = CentroCustoProjection.ProjectedAsCollectionDto(centrosCusto.SelectMany(x => x.Obter()).Where(x => x.Ativo));

               var contas = _contaRepositoryRead.GetByFields(conta => conta.Ativo);
               dto.Contas = ContaProjection.ProjectedAsCollectionDto(contas);

               var tiposContrato = _tipoContratoRepositoryRead.GetByFields(x => x.Ativo);
               dto.TiposContrato = TipoContratoProjection.ProjectedAsCollectionDto(tiposContrato);

               var funcionarios = _pessoaRepositoryRead
                                .Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.FuncionarioTecnico)).ToListEmptyWhenNull();
               dto.Tecnicos = PessoaProjection.ProjectedAsCollectionDto(funcionarios);

               // A stored contract keeps its own plan and cost centre. Only new contracts get the
               // company defaults below.
               if (!dto.IsTransient())
                   return dto;

               var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
               // The null-conditionals give a null reference when the financial section or a
               // default is missing. What GetByCodigoUnico returns for null is up to the
               // repository.
               var planoContaReferencia = configuracao.Financeiro?.PlanoContaSaidaPadrao?.Referencia;
               var centroCustoReferencia = configuracao.Financeiro?.CentroCustoSaidaPadrao?.Referencia;

               var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(planoContaReferencia);
               var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(centroCustoReferencia);

               dto.CentroCusto = CentroCustoProjection.ProjectedAsDto(centroCusto);
               dto.PlanoConta = PlanoContaProjection.ProjectedAsDto(planoConta);

               return dto;
           });
        }


        #region Relatorios
        /// <summary>
        /// Report list. Consolidated starts from active contracts of every company, otherwise from
        /// those of the user's company. The date filter uses the date parts, with dataFinal passed
        /// through ToFinalDia, and tipoFiltroData.Codigo picks which date PorTipoData checks.
        /// </summary>
        public IEnumerable<GestaoContratoRelatorioDto> ObterListaContratos(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto tipoFiltroData, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string tipoContratoReferencia, string tecnicoReferencia)
        {
            var specification = consolidado ? EntitySpecification<GestaoContrato>.Ativo() : EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);
            specification = GestaoContratoSpecification.PorTipoData(specification, dataInicial.Date, dataFinal.Date.ToFinalDia(), tipoFiltroData.Codigo);

            // Person, contract type and technician filters are each added only when their
            // reference is non-empty.
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                specification = GestaoContratoSpecification.PorPesssoa(specification, pessoaReferencia);
            }
            if (!string.IsNullOrEmpty(tipoContratoReferencia))
            {
                specification = GestaoContratoSpecification.PorTipoContrato(specification, tipoContratoReferencia);
            }
            if (!string.IsNullOrEmpty(tecnicoReferencia))
            {
                specification = GestaoContratoSpecification.PorTecnico(specification, tecnicoReferencia);
            }
            // Billing codes 1 and 2 both filter on that exact code. Code 3 or any other value adds
            // no billing filter.
            switch (tipoFaturamento.Codigo)
            {
                case 1:
                    specification = GestaoContratoSpecification.PorTipoExato(specification, tipoFaturamento.Codigo);
                    break;
                case 2:
                    specification = GestaoContratoSpecification.PorTipoExato(specification, tipoFaturamento.Codigo);
                    break;
                case 3:
                default:
                    break;
            }
            // Situation codes 1 to 4 add Valido, VenceTrintaDias, Vencido or Cancelado. Code 5 or
            // any other value keeps every situation.
            switch (situacao.Codigo)
            {
                case 1:
                    specification = GestaoContratoSpecification.Valido(specification);
                    break;
                case 2:
                    specification = GestaoContratoSpecification.VenceTrintaDias(specification);
                    break;
                case 3:
                    specification = GestaoContratoSpecification.Vencido(specification);
                    break;
                case 4:
                    specification = GestaoContratoSpecification.Cancelado(specification);
                    break;
                case 5:
                default:
                    break;
            }

            return GestaoContratoProjection.ProjectedListaContratosRelatorioCollectionDto(_gestaoContratoRepositoryRead.Find(specification));
        }

        /// <summary>
        /// Active contracts of the company that pass DataInicialValida and NaoVencidosMensal. For
        /// fiscal invoicing, TipoFaturaFiscal narrows them further.
        /// </summary>
        public IEnumerable<ContratoValidoDto> ObterContratosValidos(bool isFaturaFiscal, IUsuarioIdentity usuarioIdentity)
        {
            var specification = GestaoContratoSpecification.NaoVencidosMensal(GestaoContratoSpecification.DataInicialValida(EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)));
            if (isFaturaFiscal)
                specification = GestaoContratoSpecification.TipoFaturaFiscal(specification);

            var contratosValidos = GestaoContratoProjection.ProjectedAsCollectionDto(_gestaoContratoRepositoryRead.Find(specification)).ToListEmptyWhenNull();
            // The fiscal case also copies the payment, account, plan, cost-centre, due-day and
            // number fields needed to raise a receivable. Both Selects are lazy over a list that
            // is already loaded.
            if (isFaturaFiscal)
                return contratosValidos.Select(x => new ContratoValidoDto {
                    Pessoa = x.Pessoa,
                    Tecnico = x.Tecnico,
                    ContratoReferencia = x.Id,
                    Servicos = x.Servicos,
                    EspeciePagamento = x.EspeciePagamento,
                    PlanoConta = x.PlanoConta,
                    CentroCusto = x.CentroCusto,
                    DiaVencimentoFinanceiro = x.DiaVencimentoFinanceiro,
                    Conta = x.Conta,
                    NumeroContrato = x.NumeroContrato
                });

            return contratosValidos.Select(x => new ContratoValidoDto
            {
                Pessoa = x.Pessoa,
                Tecnico = x.Tecnico,
                ContratoReferencia = x.Id,
                Servicos = x.Servicos
            });
        }

        /// <summary>
        /// Same report as ObterListaContratos, but filtered by a range of financial due days
        /// instead of dates. It has no person or technician filter.
        /// </summary>
        public IEnumerable<GestaoContratoRelatorioDto> ObterListaContratosPorVencimento(int diaInicialVencimento, int diaFinalVencimento, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string tipoContratoReferencia)
        {
            var specification = consolidado ? EntitySpecification<GestaoContrato>.Ativo() : EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);
            specification = GestaoContratoSpecification.PorDiaVencimentoFinanceiro(specification, diaInicialVencimento, diaFinalVencimento);
            if (!string.IsNullOrEmpty(tipoContratoReferencia))
            {
                specification = GestaoContratoSpecification.PorTipoContrato(specification, tipoContratoReferencia);
            }

            switch (tipoFaturamento.Codigo)
            {
                case 1:
                    specification = GestaoContratoSpecification.PorTipoExato(specification, tipoFaturamento.Codigo);
                    break;
                case 2:
                    specification = GestaoContratoSpecification.PorTipoExato(specification, tipoFaturamento.Codigo);
                    break;
                case 3:
                default:
                    break;
            }
            switch (situacao.Codigo)
            {
                case 1:
                    specification = GestaoContratoSpecification.Valido(specification);
                    break;
                case 2:
                    specification = GestaoContratoSpecification.VenceTrintaDias(specification);
                    break;
                case 3:
                    specification = GestaoContratoSpecification.Vencido(specification);
                    break;
                case 4:
                    specification = GestaoContratoSpecification.Cancelado(specification);
                    break;
                case 5:
                default:
                    break;
            }

            return GestaoContratoProjection.ProjectedListaContratosRelatorioCollectionDto(_gestaoContratoRepositoryRead.Find(specification));
        }

        public IEnumerable<GestaoContratoRelatorioDto> ObterListaContratosSintetico(CodigoDescricaoDto tipoFiltroData, DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto tipoFaturamento, CodigoDescricaoDto codigoDescricaoDto, CodigoDescricaoDto situacaoAtivosInativos, CodigoDescricaoDto situacao, IUsuarioIdentity usuarioIdentity, bool consolidado, string tipoContratoReferencia)
        {
            ISpecification<GestaoContrato> specification;
            // situacaoAtivosInativos code 1 selects active and 2 inactive; 3 or any other code
            // uses TrueSpecification. In the per-company branch, TrueSpecification carries no
            // company condition.
            if (!consolidado)
            {
                switch (situacaoAtivosInativos.Codigo)
                {
                    case 1:
                        specification = EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa);
                        break;
                    case 2:
                        specification = EntityEmpresaSpecification<GestaoContrato>.InativoPorEmpresa(usuarioIdentity.IdEmpresa);
                        break;
                    case 3:
                    default:
                        specification = new TrueSpecification<GestaoContrato>();
                        break;
                }
            }
            else
            {
                switch (situacaoAtivosInativos.Codigo)
                {
                    case 1:
                        specification = EntitySpecification<GestaoContrato>.Ativo();
                        break;
                    case 2:
                        specification = EntitySpecification<GestaoContrato>.Inativo();
                        break;
                    case 3:
                    default:
                        specification = new TrueSpecification<GestaoContrato>();
                        break;
                }
            }
            // The date, contract-type, billing and situation filters below follow the same code
            // rules as ObterListaContratos.
            specification = GestaoContratoSpecification.PorTipoData(specification, dataInicial.Date, dataFinal.Date.ToFinalDia(), tipoFiltroData.Codigo);

            if (!string.IsNullOrEmpty(tipoContratoReferencia))
            {
                specification = GestaoContratoSpecification.PorTipoContrato(specification, tipoContratoReferencia);
            }

            switch (tipoFaturamento.Codigo)
            {
                case 1:
                    specification = GestaoContratoSpecification.PorTipoExato(specification, tipoFaturamento.Codigo);
                    break;
                case 2:
                    specification = GestaoContratoSpecification.PorTipoExato(specification, tipoFaturamento.Codigo);
                    break;
                case 3:
                default:
                    break;
            }
            switch (situacao.Codigo)
            {
                case 1:
                    specification = GestaoContratoSpecification.Valido(specification);
                    break;
                case 2:
                    specification = GestaoContratoSpecification.VenceTrintaDias(specification);
                    break;
                case 3:
                    specification = GestaoContratoSpecification.Vencido(specification);
                    break;
                case 4:
                    specification = GestaoContratoSpecification.Cancelado(specification);
                    break;
                case 5:
                default:
                    break;
            }

            return GestaoContratoProjection.ProjectedListaContratosRelatorioCollectionDto(_gestaoContratoRepositoryRead.Find(specification));
        }

        /// <summary>
        /// Page 1 with int.MaxValue rows fetches every match, so the counts cover the whole result.
        /// For example, 3 Valido (2 monthly), 1 VenceTrintaDias (monthly) and 2 Vencido give valid
        /// 4, monthly 3, others 1, expired 2 and total 6.
        /// </summary>
        public async Task<TotalContratoDto> ObterTotais(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            ISpecification<GestaoContrato> specification;
            string informacao;
            RetornarFiltros(pesquisaDto, out specification, out informacao, usuarioIdentity);

            var resultado = await _gestaoContratoRepositoryRead.Find(specification, informacao, 1, int.MaxValue);
            var lista = GestaoContratoProjection.ProjectedAsCollectionDto(resultado.Lista);

            return new TotalContratoDto
            {
                TotalContratosCancelado = lista.Count(x => x.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.cancelado)),
                TotalContratosValido = lista.Count(x => x.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.valido)) + lista.Count(x => x.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.venceTrintaDias)),
                TotalContratosVencido = lista.Count(x => x.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.vencido)),
                TotalContratosMensais = lista.Where(y => y.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.valido) || y.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.venceTrintaDias)).Count(x => x.ContratoMensal),
                TotalContratosOutros = lista.Where(y => y.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.valido) || y.StatusContrato.TipoStatusContrato.Codigo.Equals(StatusGestaoContratos.venceTrintaDias)).Count(x => !x.ContratoMensal),
                TotalContratos = lista.Count(),

            };
        }

        /// <summary>
        /// ObjectId.Parse throws for an invalid id. When nothing matches, FirstOrDefault passes
        /// null to the projection.
        /// </summary>
        public GestaoContratoDto ObterContratoPorId(string contratoReferencia)
        {
            var contrato = _gestaoContratoRepositoryRead.Find(EntitySpecification<GestaoContrato>.
                                PorId(ObjectId.Parse(contratoReferencia)));

            return GestaoContratoProjection.ProjectedAsDto(contrato.FirstOrDefault());
        }

        /// <summary>
        /// A number of zero or less is never reported as taken. Among the company's active
        /// contracts with that number, the contract named by contratoReferencia is skipped, so
        /// saving a contract with its own number does not count as a clash.
        /// </summary>
        public bool ExisteContratoComNumero(long numeroContrato, string contratoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            if (numeroContrato <= 0)
                return false;

            var specification = GestaoContratoSpecification.PorNumeroContrato(GestaoContratoSpecification.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), numeroContrato);
            var contratoAtual = contratoReferencia.TryParseReferencia();
            var contratos = _gestaoContratoRepositoryRead.Find(specification).Any(contrato => !contrato.Id.Equals(contratoAtual));
            return contratos;
        }
        #endregion
        /// <summary>
        /// Advanced mode builds the same specification as PesquisarAvancado, with empty text.
        /// Otherwise, "??" binds tighter than "?:", so a missing Ativo counts as true and a missing
        /// billing type as 1. PorTipoExato is always applied here, even for code 3.
        /// </summary>
        private void RetornarFiltros(PesquisaDto pesquisaDto, out ISpecification<GestaoContrato> specification, out string informacao, IUsuarioIdentity usuarioIdentity)
        {
            var parametro = pesquisaDto.Informacao as PesquisaGestaoContratoDto;

            if (parametro.PesquisaAvancada)
            {
                var statusContrato = StatusGestaoContratos.ObterPorCodigo(parametro.StatusContrato.Codigo);
                var pessoaReferencia = parametro.PessoaReferencia;
                var tipoFaturamento = parametro.TipoFaturamento;
                var tipoData = parametro.TipoData;

                specification = GestaoContratoSpecification.ObterAvancadoSpecification(statusContrato,
               parametro.DataHoraInicial,
               parametro.DataHoraFinal,
               usuarioIdentity.IdEmpresa, pessoaReferencia, tipoFaturamento, tipoData);
                informacao = string.Empty;
                return;
            }

            specification = parametro?.Ativo ?? true ? 
                GestaoContratoSpecification.PorTipoExato(EntityEmpresaSpecification<GestaoContrato>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), parametro?.TipoFaturamento ?? 1) : 
                GestaoContratoSpecification.PorTipoExato(EntityEmpresaSpecification<GestaoContrato>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), parametro?.TipoFaturamento ?? 1);

            informacao = parametro?.Texto;
        }
        #endregion
    }
}
