/*
 * Application service for kits, built on the generic CRUD base. Before add and update it checks
 * the kit's internal code: once against other identifiers through the product repository, and once
 * against the scale digit setting when the kit goes to the scale. KitProjection converts in both
 * directions between Kit entities and KitDto. Most reads pass the user's company id to the
 * repository. ObterKitsParaBalanca turns active kits flagged for the scale into export rows,
 * pricing each one as the sum over its items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Kits;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.TiposInformacaoCodigoBarra;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class KitAppService : CrudAppService<Kit, KitDto>, IKitAppService
    {
        /// <summary>
        /// These fixed values fill the unit and the subgroup description of every kit row in
        /// ObterKitsParaBalanca, whatever the kit's items are.
        /// </summary>
        private const string SiglaUnidadeMedidaKit = "UN";
        private const string DescricaoDepartamentoKit = "KITS";

        private readonly IKitRepositoryRead _kitRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public KitAppService(IKitRepositoryRead kitRepositoryRead,
                             IKitRepositoryWrite kitRepositoryWrite,
                             IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                             IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                             IUsuarioIdentity usuarioIdentity)
            : base(kitRepositoryRead, kitRepositoryWrite)
        {
            _kitRepositoryRead = kitRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// A null, empty or whitespace identifier returns at once, so a kit without an internal
        /// code is never checked. Otherwise the kit id and code go to the product repository.
        /// Adicionar and Atualizar call this with dto.Id and dto.CodigoInterno.
        /// </summary>
        public void ValidarIdentificador(string idKit, string identificador)
        {
            if (string.IsNullOrWhiteSpace(identificador))
                return;

            _produtoServicoEmpresaRepositoryRead.ValidarIdentificadoresKit(idKit, identificador);
        }

        /// <summary>
        /// Runs only when the kit is flagged for the scale and has a code. The digit count comes
        /// from the current user's configuration, in its Saida.DigitosCodigoInformacaoCodigoBarras
        /// value. The assertion message states the rule: digits only, and no more than that count.
        /// </summary>
        private void ValidarCodigoParaBalanca(KitDto dto)
        {
            if (!dto.EnviarParaBalanca || string.IsNullOrWhiteSpace(dto.CodigoInterno))
                return;

            var configuracao = _configuracaoRepositoryRead.Get(_usuarioIdentity);
            var digitos = TiposDigitosCodigoInformacaoCodigoBarras.ObterQuantidadeDigitos(configuracao.Saida.DigitosCodigoInformacaoCodigoBarras.Valor);

            AssertionConcern.AssertArgumentTrue(
                TiposDigitosCodigoInformacaoCodigoBarras.CodigoValidoParaBalanca(dto.CodigoInterno, digitos),
                $"O código do kit enviado para a balança deve conter apenas números e ter no máximo {digitos} dígitos, conforme a configuração 'Quantidade de dígitos do código configurados na balança'.");
        }

        /// <summary>
        /// The null assertion comes first so the two validators never read a null dto. Both
        /// validations run before base.Adicionar, so a rejected code stops the add.
        /// </summary>
        public override async Task<KitDto> Adicionar(KitDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(KitDto).Name);

            ValidarIdentificador(dto.Id, dto.CodigoInterno);
            ValidarCodigoParaBalanca(dto);

            return await base.Adicionar(dto);
        }

        /// <summary>
        /// Reloads the kit by id within the given user's company and projects it. When nothing
        /// matches, FirstOrDefault yields null and that null is passed to the projection. StartNew
        /// only wraps the synchronous projection in a task.
        /// </summary>
        public async Task<KitDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, KitDto dto)
        {
            var kit = _kitRepositoryRead.Find(EntitySpecification<Kit>.PorId(dto.Id), string.Empty, usuarioIdentity.IdEmpresa).FirstOrDefault();
            return await Task.Factory.StartNew(() => KitProjection.ProjectedAsDto(kit));
        }

        /// <summary>
        /// The dto must already be persisted (not transient). It is validated in the same order as
        /// in Adicionar, mapped to an entity and updated through the write repository.
        /// </summary>
        public override async Task<KitDto> Atualizar(KitDto dto)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(GestaoContratoDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(KitDto).Name));

            ValidarIdentificador(dto.Id, dto.CodigoInterno);
            ValidarCodigoParaBalanca(dto);

            var objeto = Morfar(dto);
            _repositoryWrite.Update(objeto);

            // After the update the kit is read back by id with an empty company argument, and the
            // projection of that stored entity is returned rather than the mapped input.
            var gestaoContrato = _kitRepositoryRead.Find(EntitySpecification<Kit>.PorId(objeto.Id), string.Empty, string.Empty).FirstOrDefault();
            return await Task.Factory.StartNew(() => Projetar(gestaoContrato));
        }

        protected override Kit Morfar(KitDto dto)
        {
            return KitProjection.Morfar(dto);
        }

        protected override KitDto Projetar(Kit objeto)
        {
            return KitProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<KitDto> Projetar(IEnumerable<Kit> lista)
        {
            return KitProjection.ProjectedAsCollectionDto(lista);
        }

        public IEnumerable<ProdutoServicoGeradorArquivoBalancaDto> ObterKitsParaBalanca(IUsuarioIdentity usuarioIdentity, string idTabelaPreco)
        {
            // Only active kits whose EnviarParaBalanca flag is set, from the user's company, are
            // considered.
            var especificacoes = new AndSpecification<Kit>(EntitySpecification<Kit>.Ativo(), new DirectSpecification<Kit>(x => x.EnviarParaBalanca));
            var kits = _kitRepositoryRead.Find(especificacoes, string.Empty, usuarioIdentity.IdEmpresa).ToListEmptyWhenNull();
            var dto = new List<ProdutoServicoGeradorArquivoBalancaDto>();

            foreach (var kit in kits)
            {
                // A kit without an internal code cannot be identified in the export, so it is left
                // out.
                if (string.IsNullOrWhiteSpace(kit.CodigoInterno))
                    continue;

                // If even one item has no ProdutoServicoEmpresa, the whole kit is skipped.
                // ObterPrecoVendaKit reads that product's price when the kit does not use item
                // prices.
                var temProdutoServicoEmpresaNulo = kit.Itens.ToListEmptyWhenNull().Any(x => x.ProdutoServicoEmpresa.IsNull());
                if (!temProdutoServicoEmpresaNulo)
                {
                    dto.Add(new ProdutoServicoGeradorArquivoBalancaDto()
                    {
                        CodigoInterno = kit.CodigoInterno,
                        Descricao = kit.Descricao.ToStringEmptyWhenNull(),
                        SiglaUnidadeMedida = SiglaUnidadeMedidaKit,
                        PrecoVendaVigente = ObterPrecoVendaKit(kit, idTabelaPreco),
                        SubGrupo = new SubGrupoDto() { Descricao = DescricaoDepartamentoKit, DataInclusao = System.DateTime.MaxValue}
                    });
                }
            }

            return dto;
        }

        /// <summary>
        /// Sums quantity times unit price over all items. The unit price is the item's PrecoVenda
        /// when UtilizarPrecoDosItensAoVender is set; otherwise it is the product's
        /// PrecoVendaVigente after SetarTabelaPreco(idTabelaPreco). Example: items 2 × 3.50 and 1 ×
        /// 4.00 give 11.00. Null Itens become an empty list, which sums to 0.
        /// </summary>
        private static decimal ObterPrecoVendaKit(Kit kit, string idTabelaPreco)
        {
            return kit.Itens.ToListEmptyWhenNull().Sum(item => item.Quantidade * (kit.UtilizarPrecoDosItensAoVender ? item.PrecoVenda : item.ProdutoServicoEmpresa.Preco.SetarTabelaPreco(idTabelaPreco).PrecoVendaVigente));
        }

        /// <summary>
        /// Looks the kit up by its internal code within the user's company. Whatever the repository
        /// returns, including no match, goes straight to the projection.
        /// </summary>
        public KitDto ObterPorCodigoInterno(string codigoInterno, IUsuarioIdentity usuarioIdentity)
        {
            var kit = _kitRepositoryRead.ObterPorCodigoInterno(codigoInterno, usuarioIdentity.IdEmpresa);
            return KitProjection.ProjectedAsDto(kit);
        }

        public IEnumerable<KitDto> ObterKit(string kitReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // A null or empty reference lists every active kit of the company. Any other value is
            // treated as a kit id.
            var specification = string.IsNullOrEmpty(kitReferencia) ? EntitySpecification<Kit>.Ativo() : EntitySpecification<Kit>.PorId(kitReferencia);
            var kit = _kitRepositoryRead.Find(specification, string.Empty, usuarioIdentity.IdEmpresa);
            return KitProjection.ProjectedAsCollectionDto(kit);
        }

        /// <summary>
        /// Paged search that uses the injected identity's company, not a caller-supplied one. Only
        /// the page's Lista is projected, and PaginaProjection combines it with the page data from
        /// the repository result.
        /// </summary>
        protected override async Task<PaginaEntityDto> Pesquisar(ISpecification<Kit> specification, string informacao, short pagina, short tamanho)
        {
            var result = await _kitRepositoryRead.Find(specification, informacao, _usuarioIdentity.IdEmpresa, pagina, tamanho);

            return Application.Core.Projections.PaginaProjection.ProjectedAsDto(result, Projetar(result.Lista));
        }
    }
}
