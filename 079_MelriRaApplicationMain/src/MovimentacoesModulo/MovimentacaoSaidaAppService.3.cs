/*
 * Searches electronic receipts for a company and turns sale-movement items into fully populated
 * item DTOs. Kit expansion builds one ItemDto per kit component, then applies the
 * special-condition and agreement discounts, drops components short on stock, copies any tax
 * overrides and finishes each item through PreencherItemDto. CriarItemMovimentacao loads the
 * product, copies fuel-dispensing data when the item carries an abastecimento reference, sets the
 * composition-assembly quantity and then delegates to the same PreencherItemDto.
 * CalcularIcmsStRetido totals retained ICMS-ST values by consuming open purchase balances oldest
 * first. All lookups go through the read repositories held by the partial class.
 */
using MelriRa.Application.Core.Contracts;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.EcfModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Contracts.OfflineModulo;
using MelriRa.Application.Core.Contracts.ParametrizacoesModulo;
using MelriRa.Application.Main.Dto.Cadastros.Bens;
using MelriRa.Application.Main.Dto.Cadastros.ParametrizacoesPdv;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros.Transportes;
using MelriRa.Application.Main.Dto.EcfModulo;
using MelriRa.Application.Main.Dto.EcfModulo.QueryResults;
using MelriRa.Application.Main.Dto.Fiscal.Envio;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.QueryResults;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.Reducao;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal;
using MelriRa.Application.Core.Projections.CadastrosProjection.Transportes;
using MelriRa.Application.Core.Projections.CaixasModulo;
using MelriRa.Application.Core.Projections.CartoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.ChequesModulo;
using MelriRa.Application.Core.Validations.MovimentacoesModulo;
using MelriRa.Distributed.Wcf.Core.Service;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Venda;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Bens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ParametrizacoesPdv;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.OperacoesFiscais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ReformasTributarias;
using MelriRa.Domain.Main.Aggregates.CupomFiscalEletronicoAgg;
using MelriRa.Domain.Main.Aggregates.CupomFiscalEletronicoAgg.Venda;
using MelriRa.Domain.Main.Aggregates.ImportarXmlNfeModulo;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido;
using MelriRa.Domain.Main.Aggregates.PessoasAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.DomainServices.CalculadoraTributosPafEcfDomainServiceAgg;
using MelriRa.Domain.Main.DomainServices.ImportarXmlNfe.Converters;
using MelriRa.Infrastructure.Crosscutting.Enum.TributosFederais;
using System.ServiceModel.Web;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf;
using MoreLinq;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Farmacia;
using MelriRa.Domain.Main.DomainServices.CalculadoraTributosDomainServiceAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.DomainServices.DuplicarChequeServiceAgg;
using MelriRa.Infrastructure.Crosscutting.Attributes;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class MovimentacaoSaidaAppService : IMovimentacaoSaidaAppService
    {
        public async Task<IEnumerable<MovimentacaoDto>> PesquisarCupomFiscalEletronico(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            // Filters to active movements of the user's company matching informacao as a receipt,
            // sorts by DataHoraEmissao descending so the newest come first, and projects the Lista
            // of the paged result (requested with 1 and 100) to DTOs.
            return (await _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorCupomFiscalEletronico(EntityEmpresaSpecification<Domain.Main.Aggregates.MovimentacoesAgg.Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa)), informacao, 1, 100, Infrastructure.Crosscutting.Enum.SortType.Descending, movimentacao => movimentacao.DataHoraEmissao)).Lista.ProjectedAsCollectionDto();
        }

        /// <summary>
        /// Expands a kit into item DTOs scaled by quantidade; the optional tax, vendor and
        /// technician arguments override the movement's own values per item.
        /// </summary>
        public async Task<IEnumerable<ItemDto>> CriarItensKitMovimentacao(MovimentacaoDto movimentacaoDto, string kitReferencia, decimal quantidade, OperacaoFiscalDto operacaoFiscal, bool podeImportarServico, PercentualDto percentual, TributacaoFederalDto tributacaoFederal, PessoaDto vendedor, PessoaDto tecnico, PercentualReformaTributariaDto percentualReformaTributaria, IUsuarioIdentity usuarioIdentity)
        {
            // The reference must match a kit of the user's company, because kit.Itens is read
            // below without a null check.
            var kit = _kitRepositoryRead.Find(EntitySpecification<Domain.Main.Aggregates.CadastrosAgg.Kits.Kit>.PorId(kitReferencia), string.Empty, usuarioIdentity.IdEmpresa).FirstOrDefault();
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var itensMovimentacao = new List<ItemDto>();
            IEnumerable<ItemKit> itens = kit.Itens;
            // When services may not be imported, only components whose product-service is a
            // Produto are kept.
            if (!podeImportarServico)
            {
                itens = itens.Where(x => x.ProdutoServicoEmpresa.ProdutoServico.Is<Produto>());
            }
            foreach (var itemKit in itens)
            {
                var produtoEmpresa = itemKit.ProdutoServicoEmpresa.To<ProdutoServicoEmpresa>();
                // Price is the kit's own item price when the kit says so, otherwise the current
                // price of the movement's price table. Quantities scale by the kit count: 2 per
                // kit times 3 kits gives 6. QuantidadeVendidaMovimentacao sums what the movement
                // already holds for the same product, for example existing lines of 4 and 1 give
                // 5. Vendor and technician fall back to the movement's when the null-object is
                // passed.
                var itemDto = new ItemDto
                {
                    PrecoUnitarioInformado = kit.UtilizarPrecoDosItensAoVender
                        ? itemKit.PrecoVenda
                        : produtoEmpresa.Preco.SetarTabelaPreco(movimentacaoDto.TabelaPreco.Id).PrecoVendaVigente,
                    QuantidadeInformada = itemKit.Quantidade * quantidade,
                    Estoque = new EstoqueDto { Quantidade = itemKit.Quantidade * quantidade, Id = produtoEmpresa.To<ProdutoEmpresa>()?.Estoque?.Id.ToStringEmptyWhenDefault() ?? string.Empty },
                    VendedorResponsavel = vendedor.Is<PessoaDtoNull>() ? movimentacaoDto.VendedorResponsavel : vendedor,
                    MovimentacaoObjeto = movimentacaoDto.Objetos.FirstOrDefault() ?? new MovimentacaoObjetoDtoNull(),
                    MovimentacaoAnimal = movimentacaoDto.Animais.FirstOrDefault() ?? new MovimentacaoAnimalDtoNull(),
                    TecnicoResponsavel = tecnico.Is<PessoaDtoNull>() ? movimentacaoDto.TecnicoResponsavel : tecnico,
                    TabelaPreco = movimentacaoDto.TabelaPreco,
                    CalculadoPeloSistema = movimentacaoDto.CalculadoPeloSistema,
                    PessoaMovimentacao = movimentacaoDto.Pessoa,
                    EmpresaMovimentacao = movimentacaoDto.Empresa,
                    IndicadorOperacaoMovimentacao = movimentacaoDto.IndicadorOperacao,
                    IndicadorPresencaCompradorMovimentacao = movimentacaoDto.IndicadorPresencaComprador,
                    NaturezaOperacaoMovimentacao = movimentacaoDto.NaturezaOperacao,
                    TipoMovimentacao = movimentacaoDto.Tipo,
                    CondicaoEspecial = produtoEmpresa.CondicaoEspecial.ProjectedAsDto(),
                    QuantidadeVendidaMovimentacao = movimentacaoDto.Itens
                        .Where(x => x.ProdutoServicoEmpresaReferencia.Equals(produtoEmpresa.Id.ToString()))
                        .Sum(x => x.QuantidadeInformada)
                };

                // A null operacaoFiscal leaves whatever fiscal operation the new ItemDto has by
                // default.
                if (operacaoFiscal.IsNotNull())
                {
                    itemDto.OperacaoFiscal = operacaoFiscal;
                }

                // Must run before VerificarDescontoConvenio: the special condition assigns
                // DescontoDigitado while the agreement adds to it, so the reverse order would
                // erase the agreement discount.
                VerificarCondicaoEspecial(itemDto);

                VerificarDescontoConvenio(movimentacaoDto, itemDto);

                // True only when a real fiscal operation is given and that operation does not move
                // stock.
                var isMovEstoque = operacaoFiscal.IsNotNull() && operacaoFiscal.IsNot<OperacaoFiscalDtoNull>() && !operacaoFiscal.MovimentaEstoque;
                // When negative stock is not allowed for this movement type, a component whose
                // balance is below the needed quantity is silently left out, unless isMovEstoque
                // is true or the movement is a Devolucao. Balance 5 against 6 needed skips the
                // item; a missing stock gives a null balance, the comparison is false and the item
                // is kept.
                if (!configuracao.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(movimentacaoDto.Tipo))
                {
                    var qtdEstoque = produtoEmpresa.To<ProdutoEmpresa>()?.Estoque?.QuantidadeSaldo;
                    var qtdItem = itemDto.Estoque.Quantidade;
                    if (qtdEstoque < qtdItem && !isMovEstoque && movimentacaoDto.Tipo != TipoMovimentacao.Devolucao)
                    {
                        continue;
                    }
                }

                // Each tax override below applies only when IsExactlyObject holds for it;
                // otherwise the item keeps what PreencherItemDto and the defaults give it.
                if (percentual.IsExactlyObject())
                {
                    itemDto.Percentual = percentual;
                }

                if (percentualReformaTributaria.IsExactlyObject())
                {
                    itemDto.PercentualReformaTributaria = percentualReformaTributaria;
                }

                // Federal taxes use the outbound (Saida) settings of IPI, PIS and COFINS.
                if (tributacaoFederal.IsExactlyObject())
                {
                    itemDto.Ipi = tributacaoFederal.TributacaoIpi.IPISaida;
                    itemDto.Pis = tributacaoFederal.TributacaoPisCofins.PISSaida;
                    itemDto.Cofins = tributacaoFederal.TributacaoPisCofins.COFINSSaida;
                }

                var preencherItemDto = PreencherItemDto(itemDto, produtoEmpresa, configuracao);
                itensMovimentacao.Add(preencherItemDto);
            }

            // The list is already complete; the task only wraps it to match the async signature.
            return await Task.Factory.StartNew(() => itensMovimentacao);
        }

        /// <summary>
        /// Adds the agreement discount as a percentage of the line total. With 10% off, price 20
        /// and quantity 3: 10 / 100 × 20 × 3 = 6 is added to DescontoDigitado. Agreements of type
        /// ApenasCobranca and non-positive percentages add nothing.
        /// </summary>
        private void VerificarDescontoConvenio(MovimentacaoDto movimentacaoDto, ItemDto itemDto)
        {
            if (movimentacaoDto.Convenio.Juridica.Convenio.TipoDesconto == TipoDescontoConvenio.ApenasCobranca)
            {
                return;
            }

            var percentualDescontoConvenio = movimentacaoDto.Convenio.Juridica.Convenio.Desconto;
            if (percentualDescontoConvenio <= decimal.Zero)
            {
                return;
            }

            decimal valorDesconto = (percentualDescontoConvenio / 100) * itemDto.PrecoUnitarioInformado * itemDto.Estoque.Quantidade;
            itemDto.DescontoDigitado += valorDesconto;
        }

        /// <summary>
        /// With PrecoDiferenciadoUltimoItem, every full group of CondicaoEspecial.Quantidade units
        /// earns one unit at the special price. Quantity 7, group size 3, unit price 10 and special
        /// price 8 give 2 groups (the int cast truncates 2.33) and a discount of (10 − 8) × 2 = 4.
        /// The discount is assigned, replacing any earlier value; fewer units than one group leave
        /// it untouched.
        /// </summary>
        private void VerificarCondicaoEspecial(ItemDto item)
        {
            if (item.CondicaoEspecial.Is<CondicaoEspecialDtoNull>())
            {
                return;
            }

            if (item.Estoque.Quantidade == decimal.Zero)
            {
                return;
            }

            if (item.CondicaoEspecial.PrecoDiferenciadoUltimoItem)
            {
                int quantidade = (int)(item.Estoque.Quantidade / item.CondicaoEspecial.Quantidade);

                if (quantidade > 0)
                {
                    item.DescontoDigitado = (item.PrecoUnitarioInformado - item.CondicaoEspecial.Preco) * quantidade;
                }
            }
        }

        /// <summary>
        /// Fills retained ICMS-ST totals on either a domain percentual or its DTO. Nothing is done
        /// unless the movement's IndicadorOperacao code is 0, at least one percentual is given, and
        /// each given one is of the ICMS-previously-charged-by-substitution kind. Balances are only
        /// read here, not reduced.
        /// </summary>
        private void CalcularIcmsStRetido(ItemDto itemDto, IPercentual percentual = null, PercentualDto percentualDto = null)
        {
            if (itemDto.IndicadorOperacaoMovimentacao.Codigo != 0 ||
                (percentual == null &&
                 percentualDto == null))
            {
                return;
            }

            if (percentual != null)
            {
                if (percentual.IsNot<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>())
                {
                    return;
                }
            }

            if (percentualDto != null)
            {
                if (!percentualDto.SituacaoTributaria.IsIcmsCobradoAnteriormentePorSubstituicaoTributaria)
                {
                    return;
                }
            }

            decimal valorStRetido = default;
            decimal baseCalculoStRetido = default;
            decimal valorIcmsStRetido = default;


            decimal quantidade = itemDto.QuantidadeInformada;

            // Open balances of the same product, not cancelled and with stock left, ordered by
            // DataMovimentacao so the oldest purchases are consumed first.
            var saldos = _saldoIcmsStRetidoRepositoryRead
                .GetByFields(y => y.ProdutoEmpresaReferencia.Equals(itemDto.ProdutoServicoEmpresaReferencia.TryParseReferencia()),
                    y => !y.Cancelado,
                    y => y.SaldoRestante > 0)
                .OrderBy(x => x.DataMovimentacao);

            // Each balance covers as much of the remaining quantity as it can. Selling 10 against
            // balances of 4 (retained 1.5 each) and 20 (retained 2.0 each) gives 4 × 1.5 = 6, then
            // the remaining 6 × 2.0 = 12, total 18. If the balances run out first, only the
            // covered quantity is counted.
            foreach (var saldo in saldos)
            {
                if (saldo.SaldoRestante < quantidade)
                {
                    valorStRetido += (saldo.SaldoRestante * saldo.ValorRetidoCompra);
                    baseCalculoStRetido += (saldo.SaldoRestante * saldo.BaseCalculoRetidoCompra);
                    valorIcmsStRetido += (saldo.ValorIcmsUnitario * saldo.SaldoRestante);
                    quantidade -= saldo.SaldoRestante;
                    continue;
                }

                valorStRetido += (quantidade * saldo.ValorRetidoCompra);
                baseCalculoStRetido += (quantidade * saldo.BaseCalculoRetidoCompra);
                valorIcmsStRetido += (quantidade * saldo.ValorIcmsUnitario);
                break;
            }

            // The domain object receives base, retained value and substitute ICMS through its
            // setters; the DTO gets the same three totals, with valorStRetido stored in
            // ValorIcmsStRetido and valorIcmsStRetido in ValorIcmsSubstituto.
            if (percentual != null)
            {
                percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().SetarBaseCalculoStRetido(baseCalculoStRetido);
                percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().SetarValorStRetido(valorStRetido);
                percentual.To<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>().SetarValorIcmsSubstituto(valorIcmsStRetido);
            }

            if (percentualDto != null)
            {
                percentualDto.BaseCalculoStRetido = baseCalculoStRetido;
                percentualDto.ValorIcmsStRetido = valorStRetido;
                percentualDto.ValorIcmsSubstituto = valorIcmsStRetido;
            }
        }


        /// <summary>
        /// Completes a single item typed on the movement. Fuel data is filled first because it
        /// replaces the quantities and the Estoque that ValidarComposicao reads next.
        /// </summary>
        public async Task<ItemDto> CriarItemMovimentacao(ItemDto itemDto, IUsuarioIdentity usuarioIdentity)
        {
            var produtoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.FindOne(EntityBaseSpecification<Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa>.PorId(itemDto.ProdutoServicoEmpresaReferencia));
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            await PreencherInformacoesAbastecimento(itemDto, usuarioIdentity, produtoServicoEmpresa);

            // The as cast yields null for products that are not compositions, which makes
            // ValidarComposicao return at once.
            ValidarComposicao(itemDto, produtoServicoEmpresa as ComposicaoEmpresa, configuracao);

            PreencherDecomposicao(produtoServicoEmpresa, usuarioIdentity);

            return PreencherItemDto(itemDto, produtoServicoEmpresa, configuracao);
        }

        /// <summary>
        /// Runs only for items tied to a fuel-dispensing record. The price-table price wins when
        /// positive; otherwise the pump's unit price is used. Quantity, informed quantity and stock
        /// quantity all become the dispensed litres.
        /// </summary>
        private async Task PreencherInformacoesAbastecimento(ItemDto itemDto, IUsuarioIdentity usuarioIdentity, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            if (!string.IsNullOrWhiteSpace(itemDto.AbastecimentoReferencia))
            {
                var precoTabelaPreco = default(decimal);

                if (itemDto.TabelaPreco.IsExactlyObject())
                {
                    precoTabelaPreco = produtoServicoEmpresa.Preco.SetarTabelaPreco(itemDto.TabelaPreco.Id).PrecoVendaVigente;
                }

                // The record is looked up by the user's company and the item's reference and is
                // then used without a null check, so the reference must exist.
                var abastecimento = (await _abastecimentoRepositoryRead.FindAsync(
                        AbastecimentoSpecifications.PorAbastecimento(
                            EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(usuarioIdentity.IdEmpresa),
                            itemDto.AbastecimentoReferencia)))
                        .FirstOrDefault();

                itemDto.NumeroBico = abastecimento.Abastecimento.NumeroDoBicoNoSoftware;
                itemDto.NumeroBomba = abastecimento.Abastecimento.NumeroDaBomba;
                itemDto.NumeroTanque = abastecimento.Abastecimento.NumeroDoTanque;
                itemDto.EncerranteInicial = abastecimento.Abastecimento.EncerranteInicial;
                itemDto.EncerranteFinal = abastecimento.Abastecimento.EncerranteFinal;
                itemDto.PrecoUnitarioInformado = precoTabelaPreco > decimal.Zero ? precoTabelaPreco : abastecimento.Abastecimento.PrecoUnitario;
                itemDto.PrecoUnitario = precoTabelaPreco > decimal.Zero ? precoTabelaPreco : abastecimento.Abastecimento.PrecoUnitario;
                itemDto.QuantidadeInformada = abastecimento.Abastecimento.Litros;
                itemDto.Quantidade = abastecimento.Abastecimento.Litros;
                itemDto.ValorAbastecimento = abastecimento.Abastecimento.ValorTotal;
                // Estoque is replaced as a whole, which requires the product to be a
                // ProdutoEmpresa with a stock reference.
                itemDto.Estoque = new EstoqueDto
                {
                    Id = produtoServicoEmpresa.To<ProdutoEmpresa>().EstoqueReferencia.ToString(),
                    Quantidade = abastecimento.Abastecimento.Litros
                };
            }
        }

        /// <summary>
        /// Only for compositions with normal stock and automatic assembly switched on in the
        /// outbound settings. QuantidadeParaMontarComposicao comes from checking the assembly
        /// against the quantity already on the movement, the newly informed quantity and whether
        /// this movement type may leave stock negative.
        /// </summary>
        private void ValidarComposicao(ItemDto itemDto, ComposicaoEmpresa composicaoEmpresa, Configuracao configuracao)
        {
            if (composicaoEmpresa.IsNull() ||
                !composicaoEmpresa.Estoque.IsNormal ||
                !configuracao.Saida.MontarComposicaoAutomaticamente.Valor)
            {
                return;
            }

            itemDto.Estoque.QuantidadeParaMontarComposicao = _produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(composicaoEmpresa.Id.ToString(), Enumerable.Empty<ComponenteBase>())
                .ValidarQuantidadeVendida(itemDto.QuantidadeVendidaMovimentacao, itemDto.QuantidadeInformada,
                    configuracao.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(itemDto.TipoMovimentacao));
        }
    }
}
