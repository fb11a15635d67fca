/*
 * Builds the quick-edit data source for products and services by filling two field lists: one to
 * filter which items are picked and one for the values to change. The constructor adds every field
 * view model, some with option lists built by the private helper methods, then sorts each list by
 * description, positions it on its first entry and forwards selection changes as a property-change
 * notification. Both lists hold separate field instances, so a value typed in a filter field does
 * not show up in the matching alteration field. The overrides keep the filter panel visible,
 * collapse the item-count field and report the product origin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ReferenciasPrecoEtiqueta;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using Otus.Infraestrutura.Models;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.ProdutosServicos;

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Origens
{
    /// <summary>
    /// Origin view model passed to the quick-edit screen; the base class receives the fixed
    /// identifier and caption given in the constructor.
    /// </summary>
    public class OrigemProdutoServico : OrigemViewModel
    {
        #region Constructors
        /// <summary>
        /// The same unit-of-measure collection feeds four fields across both lists: unit and
        /// taxable unit, in filter and in alteration.
        /// </summary>
        public OrigemProdutoServico(IEnumerable<UnidadeMedidaDto> unidadesMedida)
            : base(1, "Produtos/Serviços")
        {            
            // The order of these additions does not decide the displayed order, because the list
            // is sorted by description once filled.
            CamposFiltro = new Lista<CampoViewModel>();
            CamposFiltro.Adicionar(new CampoCest());
            CamposFiltro.Adicionar(new CampoMarca());
            CamposFiltro.Adicionar(new CampoNcm());
            CamposFiltro.Adicionar(new CampoNbs());            
            CamposFiltro.Adicionar(new CampoTributacaoEstadual());
            CamposFiltro.Adicionar(new CampoTributacaoIbsCbs());
            CamposFiltro.Adicionar(new CampoTributacaoMunicipal());
            CamposFiltro.Adicionar(new CampoTributacaoFederal());
            CamposFiltro.Adicionar(new CampoSubgrupo());
            CamposFiltro.Adicionar(new CampoUnidadeMedida(unidadesMedida));
            CamposFiltro.Adicionar(new CampoCodigoContabilEntrada());
            CamposFiltro.Adicionar(new CampoCodigoContabilSaida());
            CamposFiltro.Adicionar(new CampoTipoItem(ObterTiposItem()));
            CamposFiltro.Adicionar(new CampoGeneroItem());
            CamposFiltro.Adicionar(new CampoIndiceCalculoPrecoCusto());
            CamposFiltro.Adicionar(new CampoIndiceCalculoPrecoVenda());
            CamposFiltro.Adicionar(new CampoReferenciaPrecoEtiqueta(ObterOpcoesReferenciaPrecoEtiqueta()));            
            // Only the filter list gets this field; the alteration list instead has fields such as
            // the description code, fractional sale and sellable flags, while only the filter list
            // offers the active flag.
            CamposFiltro.Adicionar(new CampoProdutoServico());
            CamposFiltro.Adicionar(new CampoPrecoCusto());
            CamposFiltro.Adicionar(new CampoPrecoVenda());
            CamposFiltro.Adicionar(new CampoBaseCalculoReferenciaPrecoEtiqueta());            
            CamposFiltro.Adicionar(new CampoPercentualLimiteDesconto());
            CamposFiltro.Adicionar(new CampoUnidadeMedidaTributavel(unidadesMedida));
            CamposFiltro.Adicionar(new CampoCodigoBeneficioFiscalUf());
            CamposFiltro.Adicionar(new CampoSistematicaAtacadista());
            CamposFiltro.Adicionar(new CampoAmbienteProducao());
            CamposFiltro.Adicionar(new CampoComissao());
            CamposFiltro.Adicionar(new CampoPercentualCashback());
            CamposFiltro.Adicionar(new CampoDiasContatoPosVenda());
            CamposFiltro.Adicionar(new CampoCodigoIMendes());            
            CamposFiltro.Adicionar(new CampoQuantidadeMinima());
            CamposFiltro.Adicionar(new CampoQuantidadeMaxima());
            CamposFiltro.Adicionar(new CampoLocalizacao());
            CamposFiltro.Adicionar(new CampoPesavel());
            CamposFiltro.Adicionar(new CampoDisponivelApp());
            CamposFiltro.Adicionar(new CampoCaracteristica());
            CamposFiltro.Adicionar(new CampoDesdobroNacional());
            CamposFiltro.Adicionar(new CampoAtivo());
            CamposFiltro.Adicionar(new CampoCodigoBeneficioCreditoPresumido());
            CamposFiltro.Adicionar(new CampoPercentualCreditoPresumido());

            // Reads the logged company's state code at construction, so the extra field appears
            // only when that code equals 26; the same check is repeated for the alteration list.
            if (DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge == 26)
            {
                CamposFiltro.Adicionar(new CampoCodigoInformacaoFiscal());
            }

            CamposFiltro.Adicionar(new CampoIat(ObterOpcoesIat()));
            CamposFiltro.Adicionar(new CampoAjusteEInformacaoValorProvenienteDocumentoFiscal());            
            CamposFiltro.Adicionar(new CampoIndicadorOperacaoIbsCbs());
            CamposFiltro.Adicionar(new CampoCodigoTributacaoMunicipio());

			// Sorts by each field's description, so a new field lands in alphabetical position
			// wherever its line is added.
			CamposFiltro.Ordenar(x => x.Descricao);
            // Runs after sorting so the starting position is the first field in sorted order, not
            // the first one added.
            CamposFiltro.PosicionarNoPrimeiro();

            // When the selected field changes, notification is raised for the whole list property
            // so bindings that read through the list refresh.
            CamposFiltro.WhenAlterouItemSelecionado.Subscribe(item =>
            {
                RaisePropertyChanged(() => CamposFiltro);
            });
            
            // Built with new instances, including new option lists from the helper methods, rather
            // than reusing the filter fields.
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
            CamposAlterar.Adicionar(new CampoTipoItem(ObterTiposItem()));
            CamposAlterar.Adicionar(new CampoGeneroItem());
            CamposAlterar.Adicionar(new CampoIndiceCalculoPrecoCusto());
            CamposAlterar.Adicionar(new CampoIndiceCalculoPrecoVenda());
            CamposAlterar.Adicionar(new CampoReferenciaPrecoEtiqueta(ObterOpcoesReferenciaPrecoEtiqueta()));
            CamposAlterar.Adicionar(new CampoPrecoCusto());
            CamposAlterar.Adicionar(new CampoPrecoVenda());
            CamposAlterar.Adicionar(new CampoBaseCalculoReferenciaPrecoEtiqueta());
            CamposAlterar.Adicionar(new CampoPercentualLimiteDesconto());
            CamposAlterar.Adicionar(new CampoUnidadeMedidaTributavel(unidadesMedida));
            CamposAlterar.Adicionar(new CampoCodigoBeneficioFiscalUf());
            CamposAlterar.Adicionar(new CampoSistematicaAtacadista());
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

            if (DadosSistema.EmpresaLogada.Municipio.Uf.CodigoIbge == 26)
            {
                CamposAlterar.Adicionar(new CampoCodigoInformacaoFiscal());
            }

            CamposAlterar.Adicionar(new CampoIat(ObterOpcoesIat()));
            CamposAlterar.Adicionar(new CampoAjusteEInformacaoValorProvenienteDocumentoFiscal());            
            // Added later than in the filter list, but the sort below gives both lists the same
            // relative order.
            CamposAlterar.Adicionar(new CampoDesdobroNacional());
            CamposAlterar.Adicionar(new CampoIndicadorOperacaoIbsCbs());
            CamposAlterar.Adicionar(new CampoCodigoTributacaoMunicipio());

			CamposAlterar.Ordenar(x => x.Descricao);
            CamposAlterar.PosicionarNoPrimeiro();

            CamposAlterar.WhenAlterouItemSelecionado.Subscribe(item =>
            {
                // Same forwarding as for the filter list, raised for this list's own property.
                RaisePropertyChanged(() => CamposAlterar);
            });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Turns every pair of the enum into a code and description option: the pair's key becomes
        /// the description and its value, cast to int, becomes the code.
        /// </summary>
        private IEnumerable<CodigoDescricaoDto> ObterOpcoesIat()
        {
            return HelperEnum
                .ObterParDeValores<Iat>()
                .Select(tipo =>
                    new CodigoDescricaoDto
                    {
                        Codigo = (int)tipo.Value,
                        Descricao = tipo.Key
                    })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Called once per list, so each item-type field receives its own materialized option list.
        /// </summary>
        private IEnumerable<CodigoDescricaoDto> ObterTiposItem()
        {            
            // Reads every item type held by the value-object repository, drops the one whose code
            // is 9, and copies code and description into options.
            return ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ValueObjectRepository.Dados.Where(x => x.Codigo != 9).Select(item => new CodigoDescricaoDto
            {
                Codigo = item.Codigo,
                Descricao = item.Descricao
            }).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Unlike the other helpers, returns the projection without materializing it, so each
        /// enumeration runs the Select again and builds new option objects.
        /// </summary>
        private IEnumerable<CodigoDescricaoDto> ObterOpcoesReferenciaPrecoEtiqueta()
        {
            return ReferenciasPrecoEtiqueta.Dados.Select(x => new CodigoDescricaoDto
            {
                Codigo = x.Codigo, 
                Descricao = x.Descricao
            });
        }
        #endregion

        #region Properties
        /// <summary>
        /// The filter field list is shown for this origin.
        /// </summary>
        public override Visibility CamposFiltroVisivel => Visibility.Visible;

        /// <summary>
        /// The item-count field is hidden for this origin.
        /// </summary>
        public override Visibility CampoNumeroItensVisivel => Visibility.Collapsed;
        #endregion

        #region Implementation
        /// <summary>
        /// Identifies this origin as products to callers that branch on the origin option.
        /// </summary>
        public override OpcaoOrigemDadosAlteracaoRapida ObterOrigem()
        {
            return OpcaoOrigemDadosAlteracaoRapida.Produtos;
        }
        #endregion
    }
}
