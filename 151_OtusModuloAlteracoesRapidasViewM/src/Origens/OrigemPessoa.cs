/*
 * Builds the "Pessoa" origin for quick changes by passing the enum value as an int and the title
 * "Pessoas" to the base, then filling two field lists: CamposFiltro for filtering people and
 * CamposAlterar for the fields to change. Fields that need code lists get them from private
 * helpers, which project an enum, static data sets or a payment-species repository into
 * CodigoDescricaoDto pairs. After filling, each list is ordered by Descricao and set to its first
 * item. Each list also raises a property change for itself when its selected item changes.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using MelriRa.Application.Main.Dtos.Cliente;
using MelriRa.Application.Main.Dtos.Fornecedor;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.OrigensAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.Model.PersonSegmenter;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos;
using Otus.Modulo.AlteracoesRapidas.ViewModels.Campos.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;

#endregion

namespace Otus.Modulo.AlteracoesRapidas.ViewModels.Origens
{
    public class OrigemPessoa : OrigemViewModel
    {
        /// <summary>
        /// contas reaches only the CampoConta of the change list.
        /// </summary>
        public OrigemPessoa(IEnumerable<ContaDto> contas)
            : base((int)OpcaoOrigemDadosAlteracaoRapida.Pessoa, "Pessoas")
        {
            // Only the filter list has the cashback-possession, registration-type and
            // classification fields; each list gets its own new field instances.
            CamposFiltro = new Lista<CampoViewModel>();
            CamposFiltro.Adicionar(new CampoDeveGerarCashback());
            CamposFiltro.Adicionar(new CampoLimiteCredito());
            CamposFiltro.Adicionar(new CampoPossuiCashback());
            CamposFiltro.Adicionar(new CampoDiaAcerto());
            CamposFiltro.Adicionar(new CampoTipoSegmentacao());
            CamposFiltro.Adicionar(new CampoVendedor());
            CamposFiltro.Adicionar(new CampoTipoCadastro(ObterTipoCadastro()));
            CamposFiltro.Adicionar(new CampoClassificacao(ObterClassificacao()));

            // Ordering runs after every Adicionar, so all fields are sorted before the first one
            // is positioned.
            CamposFiltro.Ordenar(x => x.Descricao);
            CamposFiltro.PosicionarNoPrimeiro();

            // Raising PropertyChanged for the whole list makes bindings on CamposFiltro re-read it
            // whenever the selected field changes.
            CamposFiltro.WhenAlterouItemSelecionado.Subscribe(item => RaisePropertyChanged(() => CamposFiltro));

            CamposAlterar = new Lista<CampoViewModel>();
            CamposAlterar.Adicionar(new CampoDeveGerarCashback());
            CamposAlterar.Adicionar(new CampoLimiteCredito());
            CamposAlterar.Adicionar(new CampoZerarCashback());
            CamposAlterar.Adicionar(new CampoDiaAcerto());
            CamposAlterar.Adicionar(new CampoTipoSegmentacao());
            CamposAlterar.Adicionar(new CampoVendedor());
            CamposAlterar.Adicionar(new CampoIndicadorOperacao(ObterIndicadoresOperacao()));
            CamposAlterar.Adicionar(new CampoConta(contas));
            // Only the change list has zeroing cashback, operation indicator, account and payment
            // species.
            CamposAlterar.Adicionar(new CampoEspeciePagamento(ObterEspeciesPagamento()));

            CamposAlterar.Ordenar(x => x.Descricao);
            CamposAlterar.PosicionarNoPrimeiro();
            CamposAlterar.WhenAlterouItemSelecionado.Subscribe(item => RaisePropertyChanged(() => CamposAlterar));
        }

        /// <summary>
        /// Shows the filter area for this origin.
        /// </summary>
        public override Visibility CamposFiltroVisivel => Visibility.Visible;

        /// <summary>
        /// Hides the item-count field for this origin.
        /// </summary>
        public override Visibility CampoNumeroItensVisivel => Visibility.Collapsed;

        /// <summary>
        /// Matches the value cast to int for the base constructor.
        /// </summary>
        public override OpcaoOrigemDadosAlteracaoRapida ObterOrigem()
        {
            return OpcaoOrigemDadosAlteracaoRapida.Pessoa;
        }

        private IEnumerable<CodigoDescricaoDto> ObterTipoCadastro()
        {
            // Each enum pair's Key becomes the description and its Value, cast to int, becomes the
            // code.
            return HelperIEnumerable.ToListEmptyWhenNull(HelperEnum.ObterParDeValores<TipoPessoaCadastro>().Select(tipo => new CodigoDescricaoDto { Codigo = (int)tipo.Value, Descricao = tipo.Key }));
        }

        private IEnumerable<CodigoDescricaoDto> ObterClassificacao()
        {
            // Copies Codigo and Descricao from each entry in Classificacoes.Dados.
            return HelperIEnumerable.ToListEmptyWhenNull(Classificacoes.Dados.Select(classificacao => new CodigoDescricaoDto { Codigo = classificacao.Codigo, Descricao = classificacao.Descricao }));
        }

        private IEnumerable<CodigoDescricaoDto> ObterIndicadoresOperacao()
        {
            // Same projection as the classifications, over
            // IndicadoresOperacaoConsumidorFinal.Dados.
            return HelperIEnumerable.ToListEmptyWhenNull(IndicadoresOperacaoConsumidorFinal.Dados.Select(classificacao => new CodigoDescricaoDto { Codigo = classificacao.Codigo, Descricao = classificacao.Descricao }));
        }
        private IEnumerable<CodigoDescricaoDto> ObterEspeciesPagamento()
        {
            // Creates a new repository on each call and uses only its default client payment
            // species.
            return HelperIEnumerable.ToListEmptyWhenNull(new EspeciePagamentoValueObjectRepository().EspeciesPagamentoPadraoCliente.Select(especie => new CodigoDescricaoDto { Codigo = especie.Codigo, Descricao = especie.Descricao }));
        }
    }
}
