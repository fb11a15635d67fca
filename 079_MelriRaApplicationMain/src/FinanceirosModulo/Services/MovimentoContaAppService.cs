/*
 * Application service for account movements (MovimentoConta). It adds and updates movements,
 * reports account balances, imports bank-statement entries and settles their open instalments,
 * reverses and reconciles entries, and loads movements into DTOs. Writes go through the base
 * class's RepositoryWrite, and reads go through the injected read repositories. Attachments live
 * on disk, not in the repository: images and other files are kept under an "Anexos/Movimento da
 * conta" folder next to the running executable. Each attachment file is named after its movement
 * id followed by a hyphen, and every lookup and deletion depends on that prefix.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.FinanceirosProjection.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Repositories;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Specifications;
using MelriRa.Infrastructure.Crosscutting.Contracts.Services;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System.IO;
using MelriRa.Application.Main.Resources;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    /// <summary>
    /// Gets its generic add/update plumbing and the RepositoryWrite instance from
    /// AdicionarAtualizarEmpresaAppService.
    /// </summary>
    public class MovimentoContaAppService : AdicionarAtualizarEmpresaAppService<MovimentoConta, MovimentoContaDto>,
        IMovimentoContaAppService
    {
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRecebimentoAppService _recebimentoAppService;
        private readonly IPagamentoAppService _pagamentoAppService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Re-evaluated on every access from the current process's main module path, so the
        /// attachment folders follow wherever the executable runs from.
        /// </summary>
        private string PastaExecutavel =>
            Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);

        /// <summary>
        /// Images and other files sit in sibling folders, so the "{id}-*" search used for files
        /// never touches the PNG images.
        /// </summary>
        private string PastaImagens => Path.Combine(PastaExecutavel, "Anexos", "Movimento da conta", "Imagens");
        private string PastaArquivos => Path.Combine(PastaExecutavel, "Anexos", "Movimento da conta", "Arquivos");

        /// <summary>
        /// The write repository goes to the base class, which exposes it as RepositoryWrite. The
        /// read repositories and the payment and receipt services are kept for lookups and
        /// settlement.
        /// </summary>
        public MovimentoContaAppService(IMovimentoContaRepositoryRead movimentoContaRepository,
            IMovimentoContaRepositoryWrite movimentoContaRepositoryWrite,
            IContaRepositoryRead contaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRecebimentoAppService recebimentoAppService,
            IPagamentoAppService pagamentoAppService,
            IPessoaRepositoryRead pessoaRepositoryRead)
            : base(movimentoContaRepositoryWrite)
        {
            _movimentoContaRepositoryRead = movimentoContaRepository;
            _contaRepositoryRead = contaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _recebimentoAppService = recebimentoAppService;
            _pagamentoAppService = pagamentoAppService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }


        /// <summary>
        /// Rejects null DTOs and any DTO that already has an identity. Adding is only for new
        /// movements.
        /// </summary>
        public override async Task<MovimentoContaDto> Adicionar(MovimentoContaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(MovimentoContaDto).Name);
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(),
                string.Format(Messages.exception_Invalido, typeof(MovimentoContaDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);

            // Attachments are written before the entity is added, using the id that Morfar
            // produced. A default id becomes an empty file-name prefix.
            SalvarAnexos(dto, objeto.Id.ToStringEmptyWhenDefault());

            RepositoryWrite.Add(objeto);
            objeto.Adicionar();

            // The projection runs on a task-factory thread only to return a Task. The entity was
            // already added synchronously.
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        /// <summary>
        /// Only accepts DTOs that already carry an id. Transient ones must go through Adicionar.
        /// </summary>
        public override async Task<MovimentoContaDto> Atualizar(MovimentoContaDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(MovimentoContaDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(),
                string.Format(Messages.exception_Invalido, typeof(MovimentoContaDto).Name));

            // The stored movement is read first so that its Historicos can be set on the freshly
            // morphed entity. The update then writes back the stored histories rather than
            // whatever Morfar built from the DTO.
            var historicos = _movimentoContaRepositoryRead.GetById(dto.Id.TryParseReferencia()).Historicos;
            var objeto = Morfar(dto, usuarioIdentity);
            objeto.SetarHistoricos(historicos);

            SalvarAnexos(dto, objeto.Id.ToStringEmptyWhenDefault());

            RepositoryWrite.Update(objeto);
            objeto.Atualizar();

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        /// <summary>
        /// Stamps the new entity with the caller's company id and user name.
        /// </summary>
        protected override MovimentoConta Morfar(MovimentoContaDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return MovimentoContaProjection.Morfar(dto, usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario);
        }

        protected override MovimentoContaDto Projetar(MovimentoConta internacao)
        {
            return MovimentoContaProjection.ProjectedAsDto(internacao);
        }

        /// <summary>
        /// Gets per-account movement totals for the period and the caller's company. For each
        /// account, it then overwrites SaldoDataFinal with the balance at the end of dataFinal's
        /// day (non-consolidated flag false).
        /// </summary>
        public async Task<IEnumerable<ContaMovimentacaoDto>> ObterSaldo(DateTime dataInicial, DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity)
        {
            var movimentacaoConta = await _movimentoContaRepositoryRead.ObterSaldo(dataInicial, dataFinal, usuarioIdentity.IdEmpresa);

            var results = ContaMovimentacaoProjection.ProjectedAsCollectionDto(movimentacaoConta);

            var resultados = new List<ContaMovimentacaoDto>();

            foreach (var result in results)
            {
                // One repository call is made per account, so the number of calls grows with the
                // number of accounts returned.
                var saldoDia = _movimentoContaRepositoryRead.ObterSaldoDia(dataFinal.ToFinalDia(), false, usuarioIdentity.IdEmpresa, result.Id);

                result.SaldoDataFinal = saldoDia.Valor;

                resultados.Add(result);
            }

            return resultados;

        }

        /// <summary>
        /// Same flow as ObterSaldo. The period query receives only the dates, and the end-of-day
        /// balance is requested with the consolidated flag set to true.
        /// </summary>
        public async Task<IEnumerable<ContaMovimentacaoDto>> ObterSaldoConsolidado(DateTime dataInicial, DateTime dataFinal,
            IUsuarioIdentity usuarioIdentity)
        {
            var movimentacaoConta =
                await _movimentoContaRepositoryRead.ObterSaldoConsolidado(dataInicial, dataFinal);

            var results = ContaMovimentacaoProjection.ProjectedAsCollectionDto(movimentacaoConta);

            var resultados = new List<ContaMovimentacaoDto>();

            foreach (var result in results)
            {
                var saldoDia = _movimentoContaRepositoryRead.ObterSaldoDia(dataFinal.ToFinalDia(), true, usuarioIdentity.IdEmpresa, result.Id);

                result.SaldoDataFinal = saldoDia.Valor;

                resultados.Add(result);
            }

            return resultados;
        }

        /// <summary>
        /// Imports statement lines in three steps. First it keeps the lines to persist and morphs
        /// them into entities. Then it settles open instalments through the receipt or payment
        /// service. Finally it upserts each entity by id.
        /// </summary>
        public async Task<IEnumerable<MovimentoContaDto>> SalvarMovimentosContaExtrato(
            IEnumerable<MovimentoContaDto> movimentosConta,
            IUsuarioIdentity usuarioIdentity)
        {
            // A line is kept if it has no instalments, or if at least one instalment's situation
            // is not "Quitada". Example: a line with instalments [Quitada, Quitada] is dropped
            // entirely, and a line with none is saved but never settled.
            var movimentos =
                movimentosConta.Where(x => !x.Parcelas.Any() || x.Parcelas.Any(y => !y.Situacao.Descricao.Equals("Quitada")))
                    .MorfarCollectionExtrato(usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario)
                    .ToListEmptyWhenNull();

            // Only lines with at least one non-"Quitada" instalment are settled. This guarantees
            // Parcelas is non-empty, so FirstOrDefault below yields the first instalment rather
            // than null.
            foreach (var movimentoContaDto in movimentosConta.Where(x =>
                x.Parcelas.Any(y => !y.Situacao.Descricao.Equals("Quitada"))))
            {
                // The whole line value is applied as the settled amount on the competence date,
                // with no surcharge or discount. The due date for any remaining instalment is also
                // set to the competence date.
                var quitationDto = new QuitacaoDto()
                {
                    Parcelas = movimentoContaDto.Parcelas,
                    DataHora = movimentoContaDto.DataHoraCompetencia,
                    Conta = movimentoContaDto.Conta,
                    ValorQuitado = movimentoContaDto.Valor,
                    DataVencimentoNovaParcela = movimentoContaDto.DataHoraCompetencia,
                    EspeciePagamento = movimentoContaDto.Parcelas.FirstOrDefault().EspeciePagamento,
                    Acrescimo = 0m,
                    Desconto = 0m
                };

                // Credit lines are settled as receipts and debit lines as payments. A line with
                // any other value is saved but not settled.
                if (movimentoContaDto.CreditoDebitoItemSelecionado == (int)CreditoDebitoEnum.C) //RECEBIMENTO
                {
                    _recebimentoAppService.QuitarComExtratoBancario(quitationDto, usuarioIdentity);
                }

                if (movimentoContaDto.CreditoDebitoItemSelecionado == (int)CreditoDebitoEnum.D) //PAGAMENTO
                {
                    _pagamentoAppService.QuitarComExtratoBancario(quitationDto, usuarioIdentity);
                }
            }

            // Upsert: a movement whose id is not yet stored is added, and any other is updated.
            // Settlement above has already run before this loop.
            foreach (var movimento in movimentos)
            {
                if (_movimentoContaRepositoryRead.GetById(movimento.Id).IsNull())
                {
                    RepositoryWrite.Add(movimento);
                }
                else
                {
                    RepositoryWrite.Update(movimento);
                }
            }

            return await Task<IEnumerable<MovimentoContaDto>>.Factory.StartNew(
                () => MovimentoContaProjection.ProjectedAsCollectionDto(movimentos));
        }

        /// <summary>
        /// Finds a single movement of the caller's company where document, account, editable
        /// credit/debit value and competence date all match exactly. ObjectId.Parse throws if the
        /// company id or contaReferencia is not a valid ObjectId string.
        /// </summary>
        public async Task<MovimentoContaDto> ObterPorDocumentoContaReferenciaData(string documento,
            string contaReferencia, decimal valor, DateTime data, IUsuarioIdentity usuarioIdentity)
        {
            var resultado =
                _movimentoContaRepositoryRead.FindOne(
                    new DirectSpecification<MovimentoConta>(
                            x => x.EmpresaReferencia.Equals(ObjectId.Parse(usuarioIdentity.IdEmpresa)))
                        .And(new DirectSpecification<MovimentoConta>(x => x.Documento.Equals(documento)))
                        .And(new DirectSpecification<MovimentoConta>(x =>
                            x.ContaReferencia.Equals(ObjectId.Parse(contaReferencia))))
                        .And(new DirectSpecification<MovimentoConta>(x =>
                            x.CreditoDebito.ValorEditavel == valor))
                        .And(new DirectSpecification<MovimentoConta>(x =>
                            x.DataHoraCompetencia == data)));

            // When nothing matches, the projection of the null result is returned without loading
            // account, chart-of-accounts or cost-centre data.
            if (resultado.IsNull())
            {
                return await Task<MovimentoContaDto>.Factory.StartNew(() => MovimentoContaProjection.ProjectedAsDto(resultado));
            }

            var dto = MovimentoContaProjection.ProjectedAsDto(resultado);

            var conta = _contaRepositoryRead.GetById(resultado.ContaReferencia);
            // The plan and the cost centre are looked up by code through their tree repositories.
            // Obter then picks the node with that code.
            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(resultado.PlanoContaCodigo)
                .Obter(resultado.PlanoContaCodigo);
            var centroCusto = _centroCustoRepositoryRead.GetByCodigoUnico(resultado.CentroCustoCodigo)
                .Obter(resultado.CentroCustoCodigo);

            dto.Conta = ContaProjection.ProjectedAsDto(conta);
            dto.PlanoConta = PlanoContaProjection.ProjectedAsDto(planoConta);
            dto.CentroCusto = CentroCustoProjection.ProjectedAsDto(centroCusto);

            return await Task<MovimentoContaDto>.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Reverses an entry. The movement is viewed as a LancamentoManual, its Estornar result is
        /// stored as a new movement, and the original gets a note appended to its history. It is
        /// then updated.
        /// </summary>
        public void EstornarLancamento(string id, IUsuarioIdentity usuarioIdentity)
        {
            var movimentoConta = _movimentoContaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(id));

            RepositoryWrite.Add(movimentoConta.To<LancamentoManual>().Estornar(usuarioIdentity));

            // The suffix is appended to the existing Historico text. Reversing the same entry
            // twice appends it twice.
            movimentoConta.SetarHistorico(movimentoConta.Historico +
                                          $" estornado pelo usuário: {usuarioIdentity.NomeUsuario}");
            RepositoryWrite.Update(movimentoConta);
        }

        /// <summary>
        /// Builds an empty DTO for a new movement. It lists the active accounts and preselects the
        /// first one, or null when no account is active.
        /// </summary>
        public async Task<MovimentoContaDto> ObterDto()
        {
            var dto = new MovimentoContaDto();

            var contas = ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()));

            dto.Contas = contas;
            dto.Conta = contas.FirstOrDefault();

            return await Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Rejects both null and the MovimentoContaDtoNull placeholder before parsing dto.Id as an
        /// ObjectId.
        /// </summary>
        public async Task<MovimentoContaDto> PreencherDto(MovimentoContaDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "MovimentoContaDto");
            AssertionConcern.AssertArgumentFalse(dto is MovimentoContaDtoNull, string.Format(Messages.exception_Invalido, "MovimentoContaDto"));

            var movimentoConta = _movimentoContaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            // The movement is passed to the lambda as IMovimentoContaPessoaEspecie. The lambda
            // loads the referenced person and fills it in, so the projection below can carry that
            // person's data.
            movimentoConta.ToDo<IMovimentoContaPessoaEspecie>(
                x =>
                {
                    var pessoa = _pessoaRepositoryRead.GetById(x.PessoaReferencia);

                    x.PreencherPessoa(pessoa);
                });

            var movimentoContaDto = MovimentoContaProjection.ProjectedAsDto(movimentoConta);
            movimentoContaDto.CentroCusto = CentroCustoProjection.ProjectedAsDto(_centroCustoRepositoryRead.GetByCodigoUnico(movimentoConta.CentroCustoCodigo).Obter(movimentoConta.CentroCustoCodigo));
            movimentoContaDto.PlanoConta = PlanoContaProjection.ProjectedAsDto(_planoContaRepositoryRead.GetByCodigoUnico(movimentoConta.PlanoContaCodigo).Obter(movimentoConta.PlanoContaCodigo));
            movimentoContaDto.Contas = ContaProjection.ProjectedAsCollectionDto(_contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo()));
            // The selected account is matched by string id among active accounts only. If the
            // movement's account is inactive, Conta ends up null while Contas is still filled.
            movimentoContaDto.Conta = movimentoContaDto.Contas.FirstOrDefault(x => x.Id == movimentoConta.ContaReferencia.ToString());

            return await Task.Factory.StartNew(() => movimentoContaDto);
        }

        #region Anexos

        /// <summary>
        /// Creates the images folder on demand so GetFiles does not fail on a fresh install. It
        /// then returns every "{ref}-*.png" file with its raw bytes. Example: ref "abc" matches
        /// "abc-1.png" and "abc-2.png".
        /// </summary>
        public async Task<IEnumerable<AnexoMovimentoContaDto>> ObterImagens(string movimentoReferencia)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            return await Task<List<AnexoMovimentoContaDto>>.Factory.StartNew(() =>
            {
                var directory = new DirectoryInfo(PastaImagens);
                return directory.GetFiles($@"{movimentoReferencia}-*.png")
                    .Select(fileInfo => new AnexoMovimentoContaDto()
                    {
                        FileName = fileInfo.Name,
                        Image = File.ReadAllBytes(fileInfo.FullName)
                    }).ToList();
            });
        }

        /// <summary>
        /// Returns every file starting with "{ref}-", Base64-encoded. NomeArquivo is the part after
        /// the first hyphen only. Example: "abc-nota-fiscal.pdf" gives "nota-fiscal.pdf", because
        /// Split with count 2 keeps later hyphens.
        /// </summary>
        public async Task<IEnumerable<AnexoMovimentoContaDto>> ObterArquivos(string movimentoReferencia)
        {
            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            return await Task<List<AnexoMovimentoContaDto>>.Factory.StartNew(() =>
            {
                var directory = new DirectoryInfo(PastaArquivos);
                return directory.GetFiles($@"{movimentoReferencia}-*")
                    .Select(fileInfo => new AnexoMovimentoContaDto
                    {
                        FileName = fileInfo.Name,
                        Arquivo = Convert.ToBase64String(File.ReadAllBytes(fileInfo.FullName)),
                        NomeArquivo = fileInfo.Name.Split(new[] { '-' }, 2)[1]
                    }).ToList();
            });
        }

        #endregion

        #region Conciliação

        /// <summary>
        /// Loads the movement by id, lets the entity record reconciliation with the user name and
        /// optional note, and persists it. ObjectId.Parse throws on a malformed id.
        /// </summary>
        public void Conciliar(string id, IUsuarioIdentity usuarioIdentity, string observacao = null)
        {
            var movimentoConta = _movimentoContaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(id));
            movimentoConta.Conciliar(usuarioIdentity.NomeUsuario, observacao);
            RepositoryWrite.Update(movimentoConta);
        }

        /// <summary>
        /// Mirror of Conciliar: the entity clears its reconciliation, and the change is persisted.
        /// </summary>
        public void Desconciliar(string id, IUsuarioIdentity usuarioIdentity, string observacao = null)
        {
            var movimentoConta = _movimentoContaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(id));
            movimentoConta.Desconciliar(usuarioIdentity.NomeUsuario, observacao);
            RepositoryWrite.Update(movimentoConta);
        }

        #endregion
        
        /// <summary>
        /// Ensures both folders exist, removes attachments, and then writes the DTO's current
        /// attachments. The deletions must run first, because new images reuse the numbered names
        /// "{id}-1.png", "{id}-2.png" and so on.
        /// </summary>
        private void SalvarAnexos(MovimentoContaDto movimentoContaDto, string id)
        {
            if (!Directory.Exists(PastaImagens))
            {
                Directory.CreateDirectory(PastaImagens);
            }

            if (!Directory.Exists(PastaArquivos))
            {
                Directory.CreateDirectory(PastaArquivos);
            }

            // Deletion patterns are built from dto.Id, while CriarAnexos names new files from the
            // id argument.
            ExcluirImagens(movimentoContaDto);
            ExcluirArquivos(movimentoContaDto);

            CriarAnexos(movimentoContaDto, id);
        }

        /// <summary>
        /// Deletes the images listed as removed. Then, if the DTO carries any image, it wipes every
        /// "{dto.Id}-*.png" file, so CriarImagens can renumber the full set from 1.
        /// </summary>
        private void ExcluirImagens(MovimentoContaDto dto)
        {
            if (dto.AnexosExluidos.Any(x => x.IsImage))
            {
                ExcluirAnexos(
                    dto.AnexosExluidos.Where(x => x.IsImage).Select(anexo => anexo.FileName).ToArray(),
                    $@"{dto.Id}-*.png", PastaImagens);
            }

            if (dto.Anexos.Any(x => x.IsImage))
            {
                ExcluirAnexos($@"{dto.Id}-*.png", PastaImagens);
            }
        }

        /// <summary>
        /// Deletes the removed non-image files by name. If any file attachment is present, it wipes
        /// every "{dto.Id}-*" file in the files folder, so CriarArquivos can rewrite them.
        /// </summary>
        private void ExcluirArquivos(MovimentoContaDto dto)
        {
            if (dto.AnexosExluidos.Any())
            {
                ExcluirAnexos(dto.AnexosExluidos.Where(x => !x.IsImage).Select(x => x.FileName).ToArray(),
                    $@"{dto.Id}-*", PastaArquivos);
            }

            if (dto.Anexos.Any(x => !x.IsImage))
            {
                ExcluirAnexos($@"{dto.Id}-*", PastaArquivos);
            }
        }

        /// <summary>
        /// Deletes only matches whose name appears in fileNames. Errors are logged and swallowed,
        /// so a failure can leave the remaining matches in place without stopping the save.
        /// </summary>
        private void ExcluirAnexos(string[] fileNames, string pesquisa, string pasta)
        {
            try
            {
                var directory = new DirectoryInfo(pasta);

                // AllDirectories also scans subfolders of the attachment folder.
                foreach (var fileInfo in directory.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    if (fileInfo.Name.In(fileNames))
                    {
                        fileInfo.Delete();
                    }
                }
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, e);
            }
        }

        /// <summary>
        /// Deletes every file matching the pattern. As in the other overload, the first exception
        /// stops the loop and is only logged.
        /// </summary>
        private void ExcluirAnexos(string pesquisa, string pasta)
        {
            try
            {
                var directory = new DirectoryInfo(pasta);

                foreach (var fileInfo in directory.GetFiles(pesquisa, SearchOption.AllDirectories))
                {
                    fileInfo.Delete();
                }
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao excluir arquivos da pasta " + pasta, e);
            }
        }

        /// <summary>
        /// Images are written before files. Each kind handles its own failures per attachment.
        /// </summary>
        private void CriarAnexos(MovimentoContaDto movimentoContaDto, string id)
        {
            CriarImagens(movimentoContaDto, id);
            CriarArquivos(movimentoContaDto, id);
        }

        /// <summary>
        /// Decompresses each image payload, converts it to an image, and saves it as "{id}-{n}.png"
        /// with n starting at 1.
        /// </summary>
        private void CriarImagens(MovimentoContaDto movimentoContaDto, string id)
        {
            var index = 1;

            foreach (var anexo in movimentoContaDto.Anexos.Where(x => x.IsImage))
            {
                var fileName = $@"{id}-{index}.png";

                try
                {
                    anexo.Image.Decompress().ToImage().Save(Path.Combine(PastaImagens, fileName));
                    // The counter advances only after a successful save. Example: if the second of
                    // three images fails, the third is saved as "{id}-2.png" and no number is
                    // skipped.
                    index++;
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError($"Ocorreu um erro ao criar imagem {fileName}", e);
                }
            }
        }

        /// <summary>
        /// Writes each non-image attachment as "{id}-{NomeArquivo}" after decoding its Base64
        /// content. A bad Base64 string or rejected name is logged, and that attachment is skipped.
        /// </summary>
        private void CriarArquivos(MovimentoContaDto movimentoContaDto, string id)
        {
            foreach (var anexo in movimentoContaDto.Anexos.Where(x => !x.IsImage))
            {
                try
                {
                    var arquivo = Convert.FromBase64String(anexo.Arquivo);
                    var fileName = $@"{id}-{anexo.NomeArquivo}";
                    // GetFullPath resolves the combined path so its parent folder can be compared
                    // with the attachment folder. Example: NomeArquivo "a/b.txt" resolves under
                    // "{id}-a", whose parent is not PastaArquivos, so the file is refused.
                    var caminho = Path.GetFullPath(Path.Combine(PastaArquivos, fileName));

                    // The comparison ignores case, and the throw is caught just below. A refused
                    // name is therefore logged rather than sent back to the caller.
                    if (!string.Equals(Path.GetDirectoryName(caminho), Path.GetFullPath(PastaArquivos),
                        StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException(string.Format(Messages.exception_Invalido, "NomeArquivo"));
                    }

                    File.WriteAllBytes(caminho, arquivo);
                }
                catch (Exception e)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao salvar arquivo na pasta " + PastaArquivos, e);
                }
            }
        }
    }
}
