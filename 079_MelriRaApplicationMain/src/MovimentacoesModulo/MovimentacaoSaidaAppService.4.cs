/*
 * Part of the sale-output application service. It builds the item dto for a product or service
 * sold, from the company's catalogue record and the configuration. PreencherItemDto fills the item
 * in a fixed order: commission, catalogue data, federal taxes, CBS/IBS and ICMS percentages,
 * product- or service-specific fields, configuration values, observation and the foreign-trade
 * unit. It then converts the item with Morfar and returns a fresh projection.
 * PreencherDecomposicao loads the company records of a decomposition's components. ObterDto passes
 * an empty MovimentacaoDto through AtualizarDto.
 */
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
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasCreditoPresumido;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.FormulasDifal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UnidadesMedidaOperacaoExterior;
using MongoDB.Bson;
using System;
using System.Linq;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        /// <summary>
        /// Loads the company-level records for every component of a decomposition and stores them
        /// on the decomposition via SetarProdutoServicoEmpresa, so later steps can work with the
        /// components' company data.
        /// </summary>
        private void PreencherDecomposicao(ProdutoServicoEmpresa produtoServicoEmpresa, IUsuarioIdentity usuarioIdentity)
        {
            produtoServicoEmpresa.ToDo<DecomposicaoEmpresa>(decomposicao =>
            {
                // The lookup key is each component's ProdutoReferencia, read from the
                // ProdutoServico cast to Decomposicao, and matching is done on the record's Id
                // within the user's scope. A decomposition with no components passes an empty
                // sequence.
                var resultadoComponentePercentual = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(y => y.Id,
                    decomposicao.ProdutoServico.To<Decomposicao>().Componentes.Select(c => c.ProdutoReferencia),
                    usuarioIdentity);

                decomposicao.SetarProdutoServicoEmpresa(resultadoComponentePercentual);
            });
        }

        /// <summary>
        /// Fills the item from the company catalogue record and the configuration, and returns a
        /// new dto rather than the one passed in. The passed-in itemDto is changed along the way,
        /// including CalculadoPeloSistema, which is left true.
        /// </summary>
        private ItemDto PreencherItemDto(ItemDto itemDto, ProdutoServicoEmpresa produtoServicoEmpresa, Configuracao configuracao)
        {
            // Base commission, in order of precedence: the record's own percentage when above
            // zero; otherwise the responsible seller's percentage for goods, or the responsible
            // technician's for services. A missing Vendedor or Tecnico gives 0.
            itemDto.PercentualComissao =
                produtoServicoEmpresa.PercentualComissao > 0
                    ? produtoServicoEmpresa.PercentualComissao
                    : !produtoServicoEmpresa.ProdutoServico.Is<Servico>()
                        ? itemDto.VendedorResponsavel.Fisica.Vendedor?.PercentualComissao ?? 0
                        : itemDto.TecnicoResponsavel.Fisica.Tecnico?.PercentualComissao ?? 0;

            // Finds the record's price table whose Id matches the item's table reference. It is
            // null when the reference does not parse to a listed table.
            var tabelaPreco =
                produtoServicoEmpresa.Preco.TabelaPreco.FirstOrDefault(
                    y => y.Id.Equals(HelperObjectId.TryParseReferencia(itemDto.TabelaPreco.Id)));

            // A positive commission on the matching table item overrides the base. For example,
            // with base 3 and table item 5, the result is 5. A zero item commission falls through
            // to the table-level rules below.
            if (tabelaPreco?.Itens.FirstOrDefault(z => z.PrecoReferencia.Equals(produtoServicoEmpresa.PrecoReferencia))?.PercentualComissaoItem > 0)
            {
                itemDto.PercentualComissao =
                    produtoServicoEmpresa.Preco.TabelaPreco.FirstOrDefault(
                        y => y.Id.Equals(HelperObjectId.TryParseReferencia(itemDto.TabelaPreco.Id)))
                        ?.Itens.FirstOrDefault(z => z.PrecoReferencia.Equals(produtoServicoEmpresa.PrecoReferencia))
                        .PercentualComissaoItem ?? 0;
            }
            else if (itemDto.TabelaPreco.TipoItensTabelaPreco == TipoItensTabelaPreco.TabelaPreco)
            {
                // For tables of type TabelaPreco, the table's own commission applies only when the
                // record's PrecoReferencia appears among the table's items.
                if (produtoServicoEmpresa.Preco.TabelaPreco.FirstOrDefault(
                         y => y.Id.Equals(HelperObjectId.TryParseReferencia(itemDto.TabelaPreco.Id))).Itens.Any(z => z.PrecoReferencia.Equals(produtoServicoEmpresa.PrecoReferencia)))
                {
                    itemDto.PercentualComissao = itemDto.TabelaPreco.PercentualComissao;
                }
            }
            else if (itemDto.TabelaPreco.PercentualComissao > 0)
            {
                itemDto.PercentualComissao = itemDto.TabelaPreco.PercentualComissao;
            }

            itemDto.ProdutoServicoEmpresaReferencia = produtoServicoEmpresa.Id.ToString();
            itemDto.ProdutoServico = produtoServicoEmpresa.ProdutoServico.ProjectedAsDto();
            // The item timestamp is the server's local time at the moment of filling.
            itemDto.DataHora = DateTime.Now;
            itemDto.NcmNbs = produtoServicoEmpresa.NcmNbs.ProjectedAsDto();

            // IPI, PIS and COFINS are chosen by the base type of the operation's nature, so the
            // same product yields different rates for different natures.
            itemDto.Ipi =
                produtoServicoEmpresa.TributacaoFederal.TributacaoIpi.ObterIpiSaida(
                    itemDto.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao).ProjectedAsDto();
            itemDto.Pis =
                produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.ObterPISSaida(
                    itemDto.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao).ProjectedAsDto();
            itemDto.Cofins =
                produtoServicoEmpresa.TributacaoFederal.TributacaoPisCofins.ObterCOFINSSaida(
                    itemDto.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao).ProjectedAsDto();
            itemDto.CondicaoEspecial = produtoServicoEmpresa.CondicaoEspecial.ProjectedAsDto();

            itemDto.LimiteDesconto = produtoServicoEmpresa.LimiteDesconto;

            // Classification, state and foreign status together select the CBS/IBS and ICMS
            // percentages below.
            var classificacao = Classificacoes.ObterClassificacaoPorCodigo(itemDto.PessoaMovimentacao.Classificacao.Codigo);

            // The UF is null when the counterparty has no main address.
            var uf = itemDto.PessoaMovimentacao.EnderecoPrincipal?.Municipio.UF.Morfar();
            // The counterparty counts as foreign when it has a non-null Estrangeiro or its main
            // address is abroad.
            bool estrangeiro = itemDto.PessoaMovimentacao.Estrangeiro.IsNot<EstrangeiroDtoNull>() || itemDto.PessoaMovimentacao.EnderecoPrincipal.IsExterior;

            // reforma tributária - percentuais
            if (itemDto.PercentualReformaTributaria.IsExactlyObject<PercentualReformaTributariaDtoNull>())
            {
                IPercentualReformaTributaria porcentagem;

                // Only an item without a percentage yet is recalculated, so values already on the
                // item are kept. When presence indicator code 1 and operation indicator code 1
                // occur together and the classification is neither 7 nor 8, the non-contributor
                // percentage is used. Otherwise the percentage is looked up by UF, foreign status,
                // classification and CalculadoPeloSistema.
                if (itemDto.IndicadorPresencaCompradorMovimentacao.Codigo == 1
                    && itemDto.IndicadorOperacaoMovimentacao.Codigo == 1
                    && classificacao.Codigo != 7
                    && classificacao.Codigo != 8)
                {
                    porcentagem = produtoServicoEmpresa.TributacaoIbsCbs?.ObterPercentualNaoContribuinte();
                }
                else
                {
                    porcentagem = produtoServicoEmpresa.TributacaoIbsCbs?.ObterPercentual(uf, estrangeiro, classificacao, itemDto.CalculadoPeloSistema);
                }

                itemDto.PercentualReformaTributaria = porcentagem.ProjectedAsDto();
            }

            produtoServicoEmpresa.ToDo<ProdutoEmpresa>(produtoEmpresa =>
            {
                IPercentual percentual;
                
                // The ICMS percentage follows the same selection rule as the CBS/IBS one, and
                // again only when the item has none yet.
                if (itemDto.Percentual.IsExactlyObject<PercentualDtoNull>())
                {
                    if (itemDto.IndicadorPresencaCompradorMovimentacao.Codigo == 1
                        && itemDto.IndicadorOperacaoMovimentacao.Codigo == 1
                        && classificacao.Codigo != 7
                        && classificacao.Codigo != 8)
                    {
                        percentual = produtoEmpresa.TributacaoEstadual.ObterPercentualNaoContribuinte();
                    }
                    else
                    {
                        percentual = produtoEmpresa.TributacaoEstadual.ObterPercentual(uf, estrangeiro, classificacao, itemDto.CalculadoPeloSistema);
                    }

                    // The retained ICMS-ST is calculated from the domain percentage before it is
                    // projected, and is skipped for auxiliary documents.
                    if (!itemDto.IsDocumentoAuxiliar)
                    {
                        CalcularIcmsStRetido(itemDto, percentual, null);
                    }

                    itemDto.Percentual = percentual.ProjectedAsDto();
                }

                // The exemption indicator is set even on a percentage that was already present. It
                // is 1 only when the configuration flag is true, and 0 when it is false or
                // missing.
                itemDto.Percentual.IndicadorDesoneracao = configuracao.Saida?.DescontarValorIcmsDesonerado?.Valor == true ? 1 : 0;

                // With no fiscal operation on the item, the one referenced by the ICMS percentage
                // is loaded. ObjectId.Parse throws if that Id is not a valid ObjectId string.
                if (itemDto.OperacaoFiscal.IsNull() || itemDto.OperacaoFiscal.Is<OperacaoFiscalDtoNull>())
                {
                    var operacaoFiscal = _operacaoFiscalRepositoryRead.GetById(ObjectId.Parse(itemDto.Percentual.OperacaoFiscal.Id));
                    itemDto.OperacaoFiscal = operacaoFiscal.ProjectedAsDto();
                }
                itemDto.CodigoEspecificadorSubstituicaoTributaria = produtoEmpresa.CodigoEspecificadorSubstituicaoTributaria.ToStringEmptyWhenNull();
                // Fiscal-benefit codes are sent only when the percentage enables them. The UF code
                // prefers the percentage's own code and falls back to the product's when that is
                // empty. When disabled, the codes are empty and the presumed-credit percentage is
                // 0.
                itemDto.CodigoBeneficioFiscalUf = itemDto.Percentual.EnviarCodigoBeneficioFiscal ? string.IsNullOrEmpty(itemDto.Percentual.CodigoBeneficioFiscalUf) ? produtoEmpresa.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : itemDto.Percentual.CodigoBeneficioFiscalUf.ToStringEmptyWhenNull() : string.Empty;
                itemDto.CodigoBeneficioFiscalCreditoPresumido = itemDto.Percentual.EnviarCodigoBeneficioFiscal ? produtoEmpresa.CodigoBeneficioFiscalCreditoPresumido.ToStringEmptyWhenNull() : string.Empty;
                itemDto.PercentualCreditoPresumido = itemDto.Percentual.EnviarCodigoBeneficioFiscal ?
                    produtoEmpresa.PercentualCreditoPresumido :
                      0;
                itemDto.ChaveAcessoDfeReferenciado = itemDto.ChaveAcessoDfeReferenciado;
                itemDto.NumeroItemDfeReferenciado = itemDto.NumeroItemDfeReferenciado;
                itemDto.Localizacao = produtoEmpresa.Localizacao.ProjectedAsDto();
                itemDto.VasilhameReferencia = produtoEmpresa.VasilhameReferencia.ToStringEmptyWhenNull();
                itemDto.PesoBruto = produtoEmpresa.Produto.PesoBruto;
                itemDto.PesoLiquido = produtoEmpresa.Produto.PesoLiquido;
                itemDto.NumeroControleFichaConteudoImportacao = produtoEmpresa.NumeroFichaConteudoImportacao.ToStringEmptyWhenNull();
            });

            // For services the fiscal operation always comes from the ISS setup, replacing any
            // value already on the item.
            produtoServicoEmpresa.ToDo<ServicoEmpresa>(servicoEmpresa =>
            {
                itemDto.Iss = servicoEmpresa.TributacaoMunicipal.Iss.ProjectedAsDto();
                itemDto.OperacaoFiscal = servicoEmpresa.TributacaoMunicipal.Iss.OperacaoFiscal.ProjectedAsDto();
                // Under ISS tax substitution, both the occurrence and the incidence municipality
                // are the counterparty's. Otherwise both are the issuing company's.
                itemDto.CodigoIbgeMunicipioOcorrencia = servicoEmpresa.TributacaoMunicipal.Iss.TipoTributacaoIss == TipoTributacaoIss.SubstituicaoTributariaIss ? itemDto.PessoaMovimentacao.EnderecoPrincipal.Municipio.CodigoIbge : itemDto.EmpresaMovimentacao.EnderecoPrincipal.Municipio.CodigoIbge;
                itemDto.CodigoIbgeMunicipioIncidencia = servicoEmpresa.TributacaoMunicipal.Iss.TipoTributacaoIss == TipoTributacaoIss.SubstituicaoTributariaIss ? itemDto.PessoaMovimentacao.EnderecoPrincipal.Municipio.CodigoIbge : itemDto.EmpresaMovimentacao.EnderecoPrincipal.Municipio.CodigoIbge;
                itemDto.CodigoTributacaoMunicipio = servicoEmpresa.CodigoTributacaoMunicipio.ToStringEmptyWhenNull();
            });

            itemDto.CasasDecimaisValorUnitario = configuracao.Geral.CasasDecimaisValorUnitario.Valor;
            itemDto.CasasDecimaisQuantidade = configuracao.Geral.CasasDecimaisQuantidade.Valor;
            itemDto.DescontarValorIcmsDesonerado = configuracao.Saida.DescontarValorIcmsDesonerado.Valor;
            // The DIFAL and presumed-credit formulas are built by factories from the stored
            // configuration values and attached to each item.
            itemDto.FormulaDifal = FluentFactory<FormulaDifalFactory>.Init().Criar(configuracao.Saida.FormulaDifal.Valor).ProjectedAsDto();
            itemDto.FormulaCreditoPresumido = FluentFactory<FormulaCreditoPresumidoFactory>.Init().Criar(configuracao.Saida.FormulaCreditoPresumido.Valor).ProjectedAsDto();

            // An empty typed observation is filled from the catalogue observation, but only when
            // the configuration asks for it.
            if (string.IsNullOrEmpty(itemDto.ObservacaoDigitada))
            {
                itemDto.ObservacaoDigitada = configuracao.Saida.AdicionarObservacaoProdutoServicoNaObservacaoDoItemSaida.Valor ?
                    produtoServicoEmpresa.ProdutoServico.Observacao.ToStringEmptyWhenNull() : string.Empty;
            }
            else
            {
                // A typed observation is prefixed with the catalogue observation when this flag is
                // on. For example, "Fragile" and "Box of 12" give "Fragile - Box of 12".
                if (configuracao.Saida.ImprimirDadosFatorConversaoSaida.Valor)
                    itemDto.ObservacaoDigitada = $"{produtoServicoEmpresa.ProdutoServico.Observacao.ToStringEmptyWhenNull()} - {itemDto.ObservacaoDigitada}";
            }

            // For operations abroad, the taxable unit is replaced by the registered unit whose
            // abbreviation matches the foreign-trade unit for the item's NCM code. If either
            // lookup finds nothing, the unit is left unchanged.
            if (itemDto.NaturezaOperacaoMovimentacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.Exterior)
            {
                var unidadeMedidaOperacaoExterior = UnidadeMedidaOperacaoExteriorValueObjectRepository.ObterPorCodigo(itemDto.NcmNbs.Codigo);

                if (unidadeMedidaOperacaoExterior.IsNotNull())
                {
                    var unidadeMedida = _unidadeMedidaRepositoryRead.GetByFields(a => a.Sigla.Equals(unidadeMedidaOperacaoExterior.Sigla)).FirstOrDefault();

                    if (unidadeMedida.IsNotNull())
                    {
                        itemDto.ProdutoServico.UnidadeMedidaTributavel = unidadeMedida.ProjectedAsDto();
                    }
                }
            }

            // These two values are saved because CalculadoPeloSistema is forced to true for the
            // conversion below.
            var auxCalculadoPelosistema = itemDto.CalculadoPeloSistema;
            var auxItemMesaContaReferencia = itemDto.ItemMesaContaReferencia;

            itemDto.CalculadoPeloSistema = true;

            // The item is converted with Morfar and projected again, so the returned object is a
            // new dto built with CalculadoPeloSistema true.
            var itemVenda = itemDto.Morfar().ProjectedAsDto();
            // The caller's original CalculadoPeloSistema and table-item reference are copied back
            // onto the new dto.
            itemVenda.CalculadoPeloSistema = auxCalculadoPelosistema; 
            itemVenda.ItemMesaContaReferencia = auxItemMesaContaReferencia;  

            return itemVenda;
        }

        /// <summary>
        /// Starts from an empty MovimentacaoDto and returns whatever AtualizarDto produces for this
        /// user.
        /// </summary>
        public async System.Threading.Tasks.Task<MovimentacaoBaseDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await AtualizarDto(usuarioIdentity, new MovimentacaoDto());
        }
    }
}
