using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.IsPI;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesMunicipal;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MongoDB.Bson;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoEntradaAppService : IMovimentacaoEntradaAppService
    {
        /// <summary>
        /// Changes the itemDto passed in, but the returned object comes from
        /// ItemProjection.ProjectedAsDto. Callers should therefore use the return value rather than
        /// their argument.
        /// </summary>
        private ItemDto PreencherItemDto(ItemDto itemDto, Configuracao configuracao, ProdutoServicoEmpresa produtoServicoEmpresa, IUsuarioIdentity usuarioIdentity)
        {
            // For a decomposition record, the component products named by the decomposition's
            // product references are loaded for the current user. They are then attached, so the
            // later projections can see the components.
            produtoServicoEmpresa.ToDo<DecomposicaoEmpresa>((decomposicao) =>
            {
                var componentesDecomposicao = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(x => x.Id, decomposicao.ProdutoServico.To<Decomposicao>().Componentes.Select(c => c.ProdutoReferencia), usuarioIdentity);

                decomposicao.SetarProdutoServicoEmpresa(componentesDecomposicao);
            });

            // Commission starts with the product's own percentage when it is positive, then the
            // seller's, then 0. For example, product 0 and seller 5 gives 5. The price table
            // checks below may then replace this value.
            itemDto.PercentualComissao = produtoServicoEmpresa.PercentualComissao > 0
                ? produtoServicoEmpresa.PercentualComissao
                : itemDto.VendedorResponsavel.Fisica.Vendedor?.PercentualComissao ?? 0;

            // For a table of selected items, the table's commission applies only when this
            // product's entry for that table lists the product's price reference.
            if (itemDto.TabelaPreco.TipoItensTabelaPreco == MelriRa.Infrastructure.Crosscutting.Enum.TipoItensTabelaPreco.Selecionados)
            {
                if (produtoServicoEmpresa.Preco.TabelaPreco.FirstOrDefault(y => y.Id.Equals(itemDto.TabelaPreco.Id.TryParseReferencia())).Itens.Any(z => z.PrecoReferencia.Equals(produtoServicoEmpresa.PrecoReferencia)))
                {
                    itemDto.PercentualComissao = itemDto.TabelaPreco.PercentualComissao;
                }
            }
            else if (itemDto.TabelaPreco.PercentualComissao > 0)
            {
                itemDto.PercentualComissao = itemDto.TabelaPreco.PercentualComissao;
            }
            itemDto.ProdutoServico = ProdutoServicoProjection.ProjectedAsDto(produtoServicoEmpresa.ProdutoServico);
            itemDto.ProdutoServicoEmpresaReferencia = produtoServicoEmpresa.Id.ToString();
            // The timestamp is the server's local time, not UTC.
            itemDto.DataHora = System.DateTime.Now;
            itemDto.NcmNbs = NCMNBSProjection.ProjectedAsDto(produtoServicoEmpresa.NcmNbs);
            // The entry IPI depends on the base type of the item's nature of operation, and PIS
            // and COFINS always use their entry variants.
            itemDto.Ipi = IPIProjection.ProjectedAsDto(produtoServicoEmpresa.TributacaoFederal.TributacaoIpi.ObterIpiEntrada(itemDto.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao));
            itemDto.Pis = PISCOFINSProjection.ProjectedAsDto(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.PISEntrada);
            itemDto.Cofins = PISCOFINSProjection.ProjectedAsDto(produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.COFINSEntrada);

            // A fiscal operation is set only when the item has none or holds the null-object DTO.
            // The configured default entry CFOP reference is used first, and otherwise the
            // operation whose CFOP code is 1102.
            if (itemDto.OperacaoFiscal.IsNull() || itemDto.OperacaoFiscal.Is<OperacaoFiscalDtoNull>())
            {
                itemDto.OperacaoFiscal = !string.IsNullOrEmpty(configuracao.Entrada.CfopPadraoEntrada.Referencia)
                    ? OperacaoFiscalProjection.ProjectedAsDto(_operacaoFiscalRepositoryRead.GetById(configuracao.Entrada.CfopPadraoEntrada.Referencia.TryParseReferencia()))
                    : OperacaoFiscalProjection.ProjectedAsDto(_operacaoFiscalRepositoryRead.GetOneBy(x => x.Cfop.Codigo, 1102));
            }

            var classificacao = Classificacoes.ObterClassificacaoPorCodigo(itemDto.PessoaMovimentacao.Classificacao.Codigo);
            // uf stays null when the partner has no main address. That null is passed on to the
            // tax lookups below.
            var uf = itemDto.PessoaMovimentacao.EnderecoPrincipal == null ? null : UFProjection.Morfar(itemDto.PessoaMovimentacao.EnderecoPrincipal.Municipio.UF);
            // The partner counts as foreign when it carries non-null foreign data or its main
            // address is abroad.
            var isEstrangeiro = itemDto.PessoaMovimentacao.Estrangeiro.IsNot<EstrangeiroDtoNull>() || itemDto.PessoaMovimentacao.EnderecoPrincipal.IsExterior;

            // The tax-reform percentage is computed only when the item holds exactly the
            // null-object type, so a value already on the item is kept. The null-conditional makes
            // the value null when the product has no IBS/CBS taxation.
            if (itemDto.PercentualReformaTributaria.IsExactlyObject<PercentualReformaTributariaDtoNull>())
            {
                // With presence indicator 1, operation indicator 1 and a classification other than
                // 7 or 8, the non-contributor percentage is used. Otherwise the percentage comes
                // from the UF, foreign flag and classification.
                var percentualReformaTributaria = itemDto.IndicadorPresencaCompradorMovimentacao.Codigo == 1 && itemDto.IndicadorOperacaoMovimentacao.Codigo == 1 && classificacao.Codigo != 7 && classificacao.Codigo != 8
                    ? produtoServicoEmpresa.TributacaoIbsCbs?.ObterPercentualNaoContribuinte()
                    : produtoServicoEmpresa.TributacaoIbsCbs?.ObterPercentual(uf, isEstrangeiro, classificacao, itemDto.CalculadoPeloSistema);

                itemDto.PercentualReformaTributaria = PercentualReformaTributariaProjection.ProjectedAsDto(percentualReformaTributaria);
            }

            produtoServicoEmpresa.ToDo<ProdutoEmpresa>((ProdutoEmpresa produtoEmpresa) =>
            {
                // The state percentage is filled only when the item still holds exactly the
                // null-object type.
                if (itemDto.Percentual.IsExactlyObject<PercentualDtoNull>())
                    itemDto.Percentual = PercentualProjection.ProjectedAsDto(produtoEmpresa.TributacaoEstadual.ObterPercentual(uf, isEstrangeiro, classificacao, itemDto.CalculadoPeloSistema));

                itemDto.CodigoEspecificadorSubstituicaoTributaria = produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                itemDto.CodigoBeneficioFiscalUf = produtoEmpresa.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull();
                itemDto.NumeroControleFichaConteudoImportacao = produtoEmpresa.NumeroFichaConteudoImportacao.ToStringEmptyWhenNull();
                itemDto.PesoBruto = produtoEmpresa.Produto.PesoBruto;
                itemDto.PesoLiquido = produtoEmpresa.Produto.PesoLiquido;
                itemDto.Localizacao = LocalizacaoProjection.ProjectedAsDto(produtoEmpresa.Localizacao);
                itemDto.VasilhameReferencia = produtoEmpresa.VasilhameReferencia.ToStringEmptyWhenNull();

                // For indirect export of own production, when the product's state taxation has a
                // UF entry with sigla EX, the fiscal operation is replaced. The new one is the
                // operation linked to the item's state percentage, overriding any default chosen
                // above.
                if (itemDto.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao == MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao.TipoBaseNaturezaOperacao.ExportacaoIndiretaProducaoPropria)
                {
                    if (produtoEmpresa.TributacaoEstadual.UfsTributacao.Any(x => x.Uf.Sigla == "EX"))
                    {
                        itemDto.OperacaoFiscal = OperacaoFiscalProjection.ProjectedAsDto(_operacaoFiscalRepositoryRead.GetById(itemDto.Percentual.OperacaoFiscal.Id.TryParseReferencia()));
                    }
                }
            });

            // Service records get the municipal ISS and tax code.
            produtoServicoEmpresa.ToDo<ServicoEmpresa>((servicoEmpresa) =>
            {
                itemDto.Iss = ISSProjection.ProjectedAsDto(servicoEmpresa.TributacaoMunicipal.Iss);

                itemDto.CodigoTributacaoMunicipio = servicoEmpresa.CodigoTributacaoMunicipio.ToStringEmptyWhenNull();
                // Both the occurrence and incidence municipalities are set to the IBGE code of the
                // company's main address.
                itemDto.CodigoIbgeMunicipioOcorrencia = itemDto.EmpresaMovimentacao.EnderecoPrincipal.Municipio.CodigoIbge;
                itemDto.CodigoIbgeMunicipioIncidencia = itemDto.EmpresaMovimentacao.EnderecoPrincipal.Municipio.CodigoIbge;
                itemDto.CodigoTributacaoMunicipio = servicoEmpresa.CodigoTributacaoMunicipio.ToStringEmptyWhenNull();
            });

            itemDto.CasasDecimaisValorUnitario = configuracao.Geral.CasasDecimaisValorUnitario.Valor;
            itemDto.CasasDecimaisQuantidade = configuracao.Geral.CasasDecimaisQuantidade.Valor;
            // The DIFAL formula is built from the outbound (Saida) configuration value, even for
            // an entry item.
            itemDto.FormulaDifal = CodigoDescricaoProjection.ProjectedAsDto(
                FluentFactory<FormulaDifalFactory>.Init().Criar(configuracao.Saida.FormulaDifal.Valor));

            // The product or service observation is copied into the item only when the entry
            // configuration asks for it. It replaces any observation already typed.
            if (configuracao.Entrada.AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada.Valor)
            {
                itemDto.ObservacaoDigitada = produtoServicoEmpresa.ProdutoServico.Observacao.ToStringEmptyWhenNull();
            }
            
            // CalculadoPeloSistema is forced to true only while the item passes through Morfar and
            // back. The caller's original value is then restored on the returned DTO.
            var calculadoPeloSistema = itemDto.CalculadoPeloSistema;
            itemDto.CalculadoPeloSistema = true;

            var itemDtoToReturn = ItemProjection.ProjectedAsDto(ItemProjection.Morfar(itemDto));
            itemDtoToReturn.CalculadoPeloSistema = calculadoPeloSistema;

            return itemDtoToReturn;
        }

        /// <summary>
        /// Builds a fresh MovimentacaoDto and lets AtualizarDto fill it for the given user.
        /// </summary>
        public async Task<MovimentacaoBaseDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await AtualizarDto(usuarioIdentity, new MovimentacaoDto());
        }

        public async Task<System.Collections.Generic.IEnumerable<ProdutoServicoEmpresa>> ObterProdutosServicosReferenciadosNosItens(MovimentacaoDto dto)
        {
            // ObjectId.Parse throws on any item whose reference is not a valid ObjectId string, so
            // every item must already hold a product reference. An empty item list yields an empty
            // id array.
            var produtoServicoEmpresaIds = dto.Itens.Select(x => ObjectId.Parse(x.ProdutoServicoEmpresaReferencia)).ToArray();
            var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, produtoServicoEmpresaIds);

            // The repository call is made before the task starts. The task only hands back that
            // already obtained result.
            return await Task.Factory.StartNew(() => produtosServicosEmpresa);
        }
    }
}
