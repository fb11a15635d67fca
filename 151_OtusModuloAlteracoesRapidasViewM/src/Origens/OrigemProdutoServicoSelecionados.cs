/*
 * Builds the source view model with code 4, which has no filter fields and a long list of fields
 * that can be changed. The constructor adds every field, adds one more only when the logged
 * company's state code is 26, then orders the list by description, moves to its first entry and
 * re-raises the list's change on each new selection. Option lists for the item-type,
 * reference-price and IAT fields are built by private helpers from an enum, a value-object
 * repository and a static table, while unit-of-measure data comes from the caller. The visibility
 * overrides hide the filter area and show the item count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Origens
{
    public class OrigemProdutoServicoSelecionados : OrigemViewModel
    {
        /// <summary>
        /// The same unidadesMedida sequence feeds both CampoUnidadeMedida and
        /// CampoUnidadeMedidaTributavel; Codigo 4 and the Descricao are fixed by the base
        /// constructor call.
        /// </summary>
        public OrigemProdutoServicoSelecionados(IEnumerable<UnidadeMedidaDto> unidadesMedida) : base(4, "Selecionar Produtos/Serviços")
        {
            // An empty list rather than null, so CamposFiltro is never null for this source even
            // though CamposFiltroVisivel keeps the filter area collapsed.
            CamposFiltro = new Lista<CampoViewModel>();

            CamposAlterar = new Lista<CampoViewModel>();
            CamposAlterar.Adicionar(new CampoCest());
            CamposAlterar.Adicionar(new CampoMarca());
            CamposAlterar.Adicionar(new CampoNcm());
            CamposAlterar.Adicionar(new CampoNbs());
            CamposAlterar.Adicionar(new CampoTributacaoEstadual());
            CamposAlterar.Adicionar(new CampoTributacaoIbsCbs());
            CamposAlterar.Adicionar(new CampoTributacaoMunicipal());
            CamposAlterar.Adicionar(new CampoTributacaoFederal());
            CamposAlterar.Adicionar(new CampoSubgrupo());
            CamposAlterar.Adicionar(new CampoUnidadeMedida(unidadesMedida));
            CamposAlterar.Adicionar(new CampoCodigoContabilEntrada());
            CamposAlterar.Adicionar(new CampoCodigoContabilSaida());
            // ObterTiposItem runs once here, and ToListEmptyWhenNull materializes it, so the field
            // receives a snapshot of the repository data taken at construction.
            CamposAlterar.Adicionar(new CampoTipoItem(ObterTiposItem()));
            CamposAlterar.Adicionar(new CampoGeneroItem());
            CamposAlterar.Adicionar(new CampoIndiceCalculoPrecoCusto());
            CamposAlterar.Adicionar(new CampoIndiceCalculoPrecoVenda());
            // ObterOpcoesReferenciaPrecoEtiqueta returns an unmaterialized Select, so each
            // enumeration by the field re-reads Dados and creates new CodigoDescricaoDto objects.
            CamposAlterar.Adicionar(new CampoReferenciaPrecoEtiqueta(ObterOpcoesReferenciaPrecoEtiqueta()));
            CamposAlterar.Adicionar(new CampoPrecoCusto());
            CamposAlterar.Adicionar(new CampoPrecoVenda());
            CamposAlterar.Adicionar(new CampoBaseCalculoReferenciaPrecoEtiqueta());
            CamposAlterar.Adicionar(new CampoPercentualLimiteDesconto());
            CamposAlterar.Adicionar(new CampoUnidadeMedidaTributavel(unidadesMedida));
            CamposAlterar.Adicionar(new CampoCodigoBeneficioFiscalUf());
            CamposAlterar.Adicionar(new CampoAmbienteProducao());
            CamposAlterar.Adicionar(new CampoComissao());
            CamposAlterar.Adicionar(new CampoPercentualCashback());
            CamposAlterar.Adicionar(new CampoDiasContatoPosVenda());
            CamposAlterar.Adicionar(new CampoCodigoIMendes());
            CamposAlterar.Adicionar(new CampoDescricaoIMendes());
            CamposAlterar.Adicionar(new CampoPermiteVendaFracionada());
            CamposAlterar.Adicionar(new CampoQuantidadeMinima());
            CamposAlterar.Adicionar(new CampoQuantidadeMaxima());
            CamposAlterar.Adicionar(new CampoLocalizacao());
            CamposAlterar.Adicionar(new CampoPesavel());
            CamposAlterar.Adicionar(new CampoVendavel());
            CamposAlterar.Adicionar(new CampoDisponivelApp());
            CamposAlterar.Adicionar(new CampoCaracteristica());
            CamposAlterar.Adicionar(new CampoCodigoBeneficioCreditoPresumido());
            CamposAlterar.Adicionar(new CampoPercentualCreditoPresumido());

            // Reads the logged company's state IBGE code during construction;
            // CampoCodigoInformacaoFiscal is added only when it equals 26, and EmpresaLogada,
            // Municipio and Uf must already be loaded or the member chain throws.
            if (DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge == 26)
            {
                CamposAlterar.Adicionar(new CampoCodigoInformacaoFiscal());
            }

            CamposAlterar.Adicionar(new CampoIat(ObterOpcoesIat()));
            CamposAlterar.Adicionar(new CampoAjusteEInformacaoValorProvenienteDocumentoFiscal());
            // Ordering runs after every Adicionar, including the conditional one, so the display
            // order follows the Descricao text rather than the order of the calls above.
            CamposAlterar.Ordenar(x => x.Descricao);
            // Comes after Ordenar so the first position is the first field in sorted order.
            CamposAlterar.PosicionarNoPrimeiro();
            // Each change of the selected field raises PropertyChanged for CamposAlterar itself,
            // so bindings on the list re-read it and pick up the current field.
            CamposAlterar.WhenAlterouItemSelecionado.Subscribe(item => RaisePropertyChanged(() => CamposAlterar));
        }

        /// <summary>
        /// Projects each pair from HelperEnum.ObterParDeValores for Iat: the pair's Value cast to
        /// int becomes Codigo and its Key becomes Descricao, so a member with value 1 yields Codigo
        /// 1.
        /// </summary>
        private IEnumerable<CodigoDescricaoDto> ObterOpcoesIat()
        {
            return HelperEnum.ObterParDeValores<MelriRa.Infrastructure.Crosscutting.Enum.Iat>()
                                                                                              .Select(tipo => new CodigoDescricaoDto
                                                                                                              {
                                                                                                                  Codigo = (int)tipo.Value,
                                                                                                                  Descricao = tipo.Key
                                                                                                              })
                                                                                              .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Copies item types from the TipoItem value-object repository, dropping the entry whose
        /// Codigo is 9, so that type is not offered through this list.
        /// </summary>
        private IEnumerable<CodigoDescricaoDto> ObterTiposItem()
        {
            return ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ValueObjectRepository.Dados
                                                         .Where(x => x.Codigo != 9)
                                                         .Select(item => new CodigoDescricaoDto { Codigo = item.Codigo, Descricao = item.Descricao })
                                                         .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Maps each ReferenciasPrecoEtiqueta entry to a CodigoDescricaoDto with the same Codigo
        /// and Descricao; unlike the other two builders it does not call ToListEmptyWhenNull.
        /// </summary>
        private IEnumerable<CodigoDescricaoDto> ObterOpcoesReferenciaPrecoEtiqueta()
        {
            return MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta.ReferenciasPrecoEtiqueta.Dados.Select(x=> new CodigoDescricaoDto { Codigo = x.Codigo, Descricao = x.Descricao});
        }

        /// <summary>
        /// Collapsed because this source's CamposFiltro list stays empty.
        /// </summary>
        public override Visibility CamposFiltroVisivel => Visibility.Collapsed;

        /// <summary>
        /// The item-count field is shown for this source, whereas OrigemRecebimento collapses it.
        /// </summary>
        public override Visibility CampoNumeroItensVisivel => Visibility.Visible;

        /// <summary>
        /// Returns a fixed enum value for this source that is independent of the Codigo 4 passed to
        /// the base.
        /// </summary>
        public override OpcaoOrigemDadosAlteracaoRapida ObterOrigem()
        {
            return OpcaoOrigemDadosAlteracaoRapida.SelecionarProdutosServicos;
        }
    }
}
