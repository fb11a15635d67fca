/*
 * Handles a company's pre-sales: it creates, updates, numbers, looks up, lists and merges them,
 * using the movement repositories it inherits from the base service. Adding and updating both turn
 * the DTO into an entity through Morfar. Morfar reads the company configuration and, for a record
 * that already exists, applies the incoming data to the stored entity. The entity is then written,
 * and CriarArquivoCatraca may write a turnstile file if the server configuration enables it. New
 * numbers come from a per-company sequence that skips any number still held by a waiting pre-sale.
 * Merging loads waiting pre-sales by number, may combine them into a new pre-sale, and hands the
 * result to SetarImportadoDocumentoFiscal, which changes the situation of those still waiting.
 */
#region Using References

using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi.Types;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OrigemPreVenda = MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao.PreVenda;

#endregion

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Pre-sale version of the movement service. The base class supplies the repositories used
    /// below as MovimentacaoRepositoryRead, MovimentacaoRepositoryWrite and
    /// SequenciaMovimentacaoRepositoryWrite, and the helper ObterMovimentacoesAguardandoPorNumero.
    /// </summary>
    public class PreVendaAppService : MovimentacaoAppServiceBase, IPreVendaAppService
    {
        #region Attributes

        /// <summary>
        /// Company configuration that Morfar reads for each conversion and passes to
        /// PreVendaProjection.MorfarPreVenda.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;
        /// <summary>
        /// PAF-ECF register source, read only by the day-closing expiry lookup to compare R01 and
        /// R02 fabrication numbers.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        /// <summary>
        /// Server configuration; CriarArquivoCatraca reads its turnstile settings through
        /// GetConfiguracaoCatracaMatriz.
        /// </summary>
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        /// <summary>
        /// Account source; only the lookup by number uses it, to attach the active accounts to the
        /// returned DTO.
        /// </summary>
        private readonly IContaRepositoryRead _contaRepositoryRead;

        #endregion

        #region Constructors

        public PreVendaAppService(
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            IConfiguracaoRepositoryRead configuracaoRepository,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IContaRepositoryRead contaRepositoryRead)
            : base(
                produtoServicoEmpresaRepositoryRead,
                movimentacaoRepositoryRead,
                movimentacaoRepositoryWrite,
                sequenciaMovimentacaoRepositoryWrite)
        {
            _configuracaoRepository = configuracaoRepository;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new pre-sale. The DTO must not be null, must have no id yet and must carry a
        /// positive number. For example, number 0 fails the third assertion before any query runs.
        /// No pre-sale of the company may be waiting under that number. After the insert, a
        /// turnstile file with the Inserido event is written for the number.
        /// </summary>
        public override MovimentacaoDto Adicionar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");

            AssertionConcern.AssertArgumentTrue(
                dto.IsTransient(),
                string.Format(Messages.exception_Invalido, "dto"));

            AssertionConcern.AssertArgumentTrue(
                dto.Numero > 0,
                string.Format(Messages.exception_Invalido, "Numero"));

            // Finds movements with the same number in the caller's company. The next assertion
            // rejects the add if any of them has situation Aguardando.
            var preVendasAguardando = ObterMovimentacoesAguardandoPorNumero(
                dto.Numero,
                new OrigemPreVenda(),
                usuarioIdentity.IdEmpresa);

            // Validador que verifica se a pré-venda já é uma transiente, caso sim não se pode ter duas aguardando com o mesmo número. (pois é gerado o próximo "seguinte" número)
            AssertionConcern.AssertArgumentFalse(
                dto.IsTransient() && preVendasAguardando.Any(x => x.Situacao.Codigo == (int)EnSituacaoMovimentacao.Aguardando),
                string.Format("Número do documento '{0}' não disponível!", dto.Numero));

            // The DTO is transient at this point, so Morfar returns the freshly projected entity
            // and never reads a stored one.
            var movimentacaoEntity = Morfar(dto, usuarioIdentity);

            MovimentacaoRepositoryWrite.Add(movimentacaoEntity);

            // Runs only after Add returns. It writes nothing unless the server configuration asks
            // for pre-sale files and gives a directory.
            CriarArquivoCatraca(dto.Numero.ToString(), Evento.Inserido);

            return MovimentacaoProjection.ProjectedAsDto(movimentacaoEntity);
        }

        /// <summary>
        /// Updates an existing pre-sale. The turnstile event depends on the items: Excluido when
        /// every item is cancelled, Inserido otherwise. An empty item list also gives Excluido,
        /// because All is true for an empty sequence.
        /// </summary>
        public override MovimentacaoDto Atualizar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            CriarArquivoCatraca(dto.Numero.ToString(), dto.Itens.All(x => x.Cancelado) ? Evento.Excluido : Evento.Inserido);

            AssertionConcern.AssertArgumentNotNull(dto, "MovimentacaoDto");
            
            // For a DTO with an id, Morfar loads the stored movement by that id and applies the
            // projected data to it.
            var movimentacaoEntity = Morfar(dto, usuarioIdentity);

            MovimentacaoRepositoryWrite.Update(movimentacaoEntity);

            var movimentacaoDto = MovimentacaoProjection.ProjectedAsDto(movimentacaoEntity);
            // The returned DTO carries an empty null-object item list, not the projected items.
            movimentacaoDto.Itens = Enumerable.Empty<ItemDtoNull>();

            return movimentacaoDto;
        }

        /// <summary>
        /// Writes a turnstile file for one pre-sale number. It returns without writing when
        /// GerarArquivosPreVenda is off or Diretorio is null or empty. The file gets the directory,
        /// the number, the event and the StatusComanda value as access control.
        /// </summary>
        private void CriarArquivoCatraca(string numero, Evento evento)
        {
            var configuracaoCatraca = _configuracaoServidorRepositoryRead.GetConfiguracaoCatracaMatriz();

            if (!configuracaoCatraca.GerarArquivosPreVenda)
                return;

            var diretorio = configuracaoCatraca.Diretorio;

            if (string.IsNullOrEmpty(diretorio))
                return;

            ArquivoCatracaFactorySi.Criar()
                .ComCaminhoDoArquivo(diretorio)
                .ComNumero(numero)
                .ComEvento(evento)
                .ComControleAcesso(configuracaoCatraca.StatusComanda.Valor)
                .Salvar();
        }

        /// <summary>
        /// Projects the DTO into a pre-sale entity using the user's configuration and user name. A
        /// transient DTO gets the new entity as is. Otherwise the stored movement with the DTO's id
        /// is updated from that entity; if none is stored, the new entity is returned.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {   
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);

            var entity = PreVendaProjection.MorfarPreVenda(dto, usuarioIdentity.NomeUsuario, configuracao);

            if (dto.IsTransient())
                return entity;

            // ObjectId.Parse throws a FormatException when dto.Id is not a valid ObjectId string.
            var preVendaEntity = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            return preVendaEntity != null ? preVendaEntity.Atualizar(entity, usuarioIdentity.NomeUsuario) : entity;
        }
        
        #region Esse método está chamando ao DAL, pois o numero para pré-venda nunca é duplicado no sistema.

        /// <summary>
        ///   ***Método para pegar o próximo número de pré venda
        /// </summary>
        /// <param name = "usuarioIdentity">Usuario identity.</param>
        /// <returns>Número da próxima movimentação.</returns>
        public long ProximoNumeroPreVenda(IUsuarioIdentity usuarioIdentity)
        {
            // Zero means that no free number has been found yet. Each pass takes the next company
            // sequence value and keeps it only if no movement is returned as waiting under it. For
            // example, if the sequence yields 41 while pre-sale 41 is still waiting, 41 is dropped
            // and the next value, say 42, is tried.
            var numero = 0L;

            while (numero == 0)
            {
                var novoNumero = SequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaPreVenda>(ObjectId.Parse(usuarioIdentity.IdEmpresa));

                // When the number is taken, the previous value (still 0) is kept, so the loop asks
                // the sequence again.
                numero = !ObterMovimentacoesAguardandoPorNumero(novoNumero, new OrigemPreVenda(), usuarioIdentity.IdEmpresa).Any() ? novoNumero : numero;
            }

            return numero;
        }
        #endregion

        #region PesquisarPreVendaAguardandoPorNumero

        /// <summary>
        ///   Pesquisa a pré-venda com situação Aguardando com o número e recupera suas contas.
        /// </summary>
        /// <param name = "numero">Número da pré-venda</param>
        /// <param name = "usuarioIdentity">Usuario indentificado</param>
        /// <returns>MovimentacaoDto</returns>
        public async Task<MovimentacaoDto> PesquisarPreVendaAguardandoPorNumero(long numero, IUsuarioIdentity usuarioIdentity)
        {
            // Takes the first waiting movement with this number for the company. It then throws if
            // the projected situation is ImportadoDocumentoFiscal, and otherwise attaches every
            // active account before returning.
            var preVenda =
                ObterMovimentacoesAguardandoPorNumero(numero, new OrigemPreVenda(), usuarioIdentity.IdEmpresa).FirstOrDefault();

            var preVendaDto = MovimentacaoProjection.ProjectedAsDto(preVenda);

            if (preVendaDto.Situacao.Codigo == (int)EnSituacaoMovimentacao.ImportadoDocumentoFiscal)
                throw new Exception("Movimentação já foi importada para um documento fiscal.");

            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());

            preVendaDto.Contas = ContaProjection.ProjectedAsCollectionDto(contas); ;

            // The DTO is already complete here; the task only wraps it to fit the async signature.
            var task = await Task.Factory.StartNew(() => preVendaDto);

            return task;
        }
        #endregion
        #region Obter pré-vendas expiradas

        /// <summary>
        /// Obtém as prevendas expiradas no fechamento do dia
        /// </summary>
        public Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNoFechamentoDoDia(IUsuarioIdentity usuarioIdentity, DateTime dataMovimento)
        {
            // Runs on a task. It reads the company's R01 fabrication numbers and the R02
            // fabrication numbers for the movement date. Pre-sales are queried only when exactly
            // one R01 number has no R02 that day. For example, with R01 numbers A and B and an R02
            // only for A, Except gives {B}, so the count is 1 and the query runs. With R02 for
            // both, or for neither, the count is 0 or 2 and an empty list is returned. Except also
            // drops duplicates.
            return Task.Factory.StartNew(() =>
            {
                var numerosFabricacaoCaixa =
                        _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR01>(EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(usuarioIdentity.IdEmpresa)))
                                               .OfType<RegistroR>()
                                               .Select(x => x.NumeroFabricacao);

                var numerosFabricacaoDia =
                    _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(RegistroPafEcfSpecifications.PorDataMovimento(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(EntityBaseEmpresaSpecification<RegistroPafEcf>.PorEmpresa(usuarioIdentity.IdEmpresa)), dataMovimento.Date))
                                                     .OfType<RegistroR>()
                                                     .Select(x => x.NumeroFabricacao);

                if (numerosFabricacaoCaixa.Except(numerosFabricacaoDia).Count() != 1)
                    return Enumerable.Empty<MovimentacaoDtoNull>();

                // Active, waiting pre-sales of the company that PorPreVendaExpirada selects as
                // expired for the movement date, with the time part removed.
                var preVendas =
                MovimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.PorSituacaoAguardando(
                        MovimentacaoSpecification.PorPreVendaExpirada(
                            movimentacaoSpecification: EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                                usuarioIdentity.IdEmpresa), dataMovimento: dataMovimento.Date)));

                return MovimentacaoProjection.ProjectedAsCollectionDto(preVendas);
            });
        }

        /// <summary>
        /// Obtém as prevendas expiradas na abertura do dia
        /// </summary>
        public Task<IEnumerable<MovimentacaoDto>> ObterPrevendasExpiradasNaAberturaDia(IUsuarioIdentity usuarioIdentity, DateTime dataMovimento)
        {
            // Same query as the closing lookup, but for the day before the movement date, with no
            // PAF-ECF check. An opening on the 10th looks at pre-sales expired as of the 9th.
            return Task.Factory.StartNew(() =>
            {
                var preVendas =
                MovimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorSituacaoAguardando(
                    MovimentacaoSpecification.PorPreVendaExpirada(movimentacaoSpecification: EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(
                        usuarioIdentity.IdEmpresa), dataMovimento: dataMovimento.Date.AddDays(-1))));

                return MovimentacaoProjection.ProjectedAsCollectionDto(preVendas);
            });
        }
        #endregion
        #region ObterPreVendasPorNumero
        /// <summary>
        /// Obtém pré-vendas pelos ids
        /// </summary>
        /// <param name="idsPreVendasMescladas">Ids das pré-vendas que serão obtidas</param>
        /// <returns>Pré-vendas com os ids informados</returns>
        public IEnumerable<MovimentacaoDto> ObterPreVendasPorNumero(IEnumerable<string> idsPreVendasMescladas, IUsuarioIdentity usuarioIdentity)
        {
            // Each id is parsed as an ObjectId, so a malformed id throws before the query runs.
            // Lookup is by id only.
            var preVendas = MovimentacaoRepositoryRead.GetIn(x => x.Id, idsPreVendasMescladas.Select(ObjectId.Parse)).ToList();

            return MovimentacaoProjection.ProjectedAsCollectionDto(preVendas);
        }
        #endregion

        #region MesclarPreVendas
        /// <summary>
        /// Loads active waiting pre-sales whose number is in the list and returns an empty list if
        /// none match. With a single match, or when isPaf is false, they are only marked through
        /// SetarImportadoDocumentoFiscal. Otherwise their items are combined into a new pre-sale
        /// with a fresh number, and the originals are effected and saved. The new pre-sale and the
        /// originals are then passed to SetarImportadoDocumentoFiscal together.
        /// </summary>
        public IEnumerable<MovimentacaoDto> MesclarPreVendas(bool isPaf, IEnumerable<long> numeroPreVendas, IUsuarioIdentity usuarioIdentity)
        {
            var preVendas = MovimentacaoRepositoryRead.GetIn(MovimentacaoSpecification.PorSituacaoAguardando(MovimentacaoSpecification.PorPreVenda(EntitySpecification<Movimentacao>.Ativo())),
                                                            movimentacao => movimentacao.Numero, numeroPreVendas, usuarioIdentity).ToList();

            if (preVendas.IsNull() || !preVendas.Any())
                return Enumerable.Empty<MovimentacaoDtoNull>();

            if (preVendas.Count() == 1 || !isPaf)
                return SetarImportadoDocumentoFiscal(preVendas, usuarioIdentity.NomeUsuario);

            // Company and customer both come from the first pre-sale in the loaded order; the
            // other pre-sales' customers are not carried over.
            var empresa = preVendas.FirstOrDefault()?.Empresa;
            var pessoaHistorico = preVendas.FirstOrDefault()?.Pessoa;

            // Uses the same loop as for fresh pre-sales, so the merged number is not held by any
            // waiting pre-sale when it is checked.
            var proxNumeroPreVenda = ProximoNumeroPreVenda(usuarioIdentity);

            var items = preVendas.SelectMany(a => a.Itens).ToArray();

            // Copies each item's TotalDesconto into its typed discount before the items move into
            // the merged pre-sale.
            foreach (var item in items)
            {
                item.SetarDescontoDigitado(item.TotalDesconto);
            }

            var preVendaMesclada = FluentFactory<MovimentacaoFactory>.Init()
                      .AdicionarItens(items)
                      .SetarTipo(TipoMovimentacao.PreVenda)
                      .SetarNumero(proxNumeroPreVenda)
                      .SetarDataHoraEmissao(DateTime.Now)
                      .SetarEmpresa(empresa)
                      .SetarPessoa(pessoaHistorico)
                      .SetarPagamentoRecebimento(new Recebimento(new List<ParcelaRecebimento>()))
                      .SetarObservacao(string.Join(Environment.NewLine, preVendas.Select(x => HelperObject.To<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.PreVenda>(x)?.Observacao)))
                      .SetarTelefoneConsumidor(pessoaHistorico.TelefonePrincipal)
                      .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                      .Criar();

            // Adds a history entry listing the merged numbers, for example "pré-vendas: 12; 15",
            // without changing the new pre-sale's situation.
            preVendaMesclada.AdicionarHistoricoSemAlterarSituacao(FluentFactory<HistoricoFactory>.Init()
                                                                                                 .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                                                                 .SetarObservacao(string.Format("Originada da mesclagem das pré-vendas: {0}", string.Join("; ", preVendas.Select(x => x.Numero))))
                                                                                                 .SetarSituacaoMovimentacao(preVendaMesclada.Situacao)
                                                                                                 .Criar());

            var preVendasAtualizadas = new List<Movimentacao> { preVendaMesclada };

            // Each original is effected, reported to the turnstile as Excluido, and added to the
            // list after the merged pre-sale.
            foreach (var preVenda in preVendas)
            {
                preVenda.Efetivar(usuarioIdentity.NomeUsuario);

                CriarArquivoCatraca(preVenda.Numero.ToString(), Evento.Excluido);

                preVendasAtualizadas.Add(preVenda);
            }

            // The originals are saved before the merged pre-sale is inserted.
            // SetarImportadoDocumentoFiscal then saves the whole list once more.
            MovimentacaoRepositoryWrite.Update(preVendas);
            MovimentacaoRepositoryWrite.Add(preVendaMesclada);

            return SetarImportadoDocumentoFiscal(preVendasAtualizadas, usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Changes only PreVenda instances whose situation passes IsExactlyObject for Aguardando.
        /// Those with every item cancelled become Inutilizada; the rest become
        /// ImportadoDocumentoFiscal. Every movement passed in is then saved and projected,
        /// including those left unchanged.
        /// </summary>
        private IEnumerable<MovimentacaoDto> SetarImportadoDocumentoFiscal(IEnumerable<Movimentacao> preVendas, string nomeUsuario)
        {
            foreach (var preVenda in preVendas.OfType<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.PreVenda>().Where(x => x.Situacao.IsExactlyObject<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Aguardando>()))
            {
                if (preVenda.Itens.All(x => x.Cancelado)) // Caso todos os itens estejam cancelados, ele será salvo como Inutilizada
                {
                    preVenda.SetarInutilizada(nomeUsuario);
                    continue;
                }

                preVenda.SetarImportadoDocumentoFiscal(nomeUsuario);
            }

            MovimentacaoRepositoryWrite.Update(preVendas);

            return MovimentacaoProjection.ProjectedAsCollectionDto(preVendas);
        }

        /// <summary>
        /// True when at least one active waiting pre-sale has one of the given numbers. It uses the
        /// same query as MesclarPreVendas.
        /// </summary>
        public bool VerificarExistenciaPreVendaAguardando(IEnumerable<long> numeroPreVendas, IUsuarioIdentity usuarioIdentity)
        {
            return MovimentacaoRepositoryRead.GetIn(MovimentacaoSpecification.PorSituacaoAguardando(MovimentacaoSpecification.PorPreVenda(EntitySpecification<Movimentacao>.Ativo())),
                                                            movimentacao => movimentacao.Numero, numeroPreVendas, usuarioIdentity)
                                                            .ToList()
                                                            .Any();
        }

        public IEnumerable<ItemPreVendaDto> ObterPreVendasAguardando(IUsuarioIdentity usuarioIdentity)
        {
            // Lists the company's active waiting pre-sales as summary rows. If Pessoa is null, ?.
            // skips the whole chain, so the customer fields are null rather than empty;
            // ToStringEmptyWhenNull applies only when there is a customer.
            var preVendas = MovimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorSituacaoAguardando(MovimentacaoSpecification.PorPreVenda(MovimentacaoSpecification.PorEmpresa(EntitySpecification<Movimentacao>.Ativo(), usuarioIdentity.IdEmpresa))))
                                                         .ToList();

            return preVendas.Select(arg => new ItemPreVendaDto
            {
                Numero = arg.Numero,
                DataHora = arg.DataHoraEmissao,
                PessoaNome = arg.Pessoa?.Nome.ToStringEmptyWhenNull(),
                PessoaCelular = arg.Pessoa?.TelefonePrincipal.ToStringEmptyWhenNull(),
                PessoaCpf = arg.Pessoa?.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                Total = arg.Total
            }).ToListEmptyWhenNull();
        }

        #endregion
        #endregion

    }}
