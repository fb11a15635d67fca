/*
 * Base for the editors of one IBS/CBS tax-situation item: it holds the chosen situation, the
 * classification list and the logic that zeroes values no longer shown. Assigning
 * ClassificacoesTributarias hooks a selection handler that clears whatever ObterValoresEscondidos
 * reports, and subclasses override that method to say which editors are hidden.
 * ProjectedAsViewModel wires every ValorViewModel property to re-announce Valido when its value
 * changes.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Otus.Modulo.TributacoesIbsCbs.ViewModels.Percentuais.SituacoesTributarias.Itens
{
    public abstract class SituacaoTributariaReformaTributariaItemViewModel : ViewModelDtoBase<PercentualReformaTributariaDto>
    {
        #region Atributos

        /// <summary>
        /// Set only by ComSituacaoTributariaSelecionada; subclasses' Informacao getters return
        /// empty text while it is null.
        /// </summary>
        protected SituacaoTributariaReformaTributariaDto SituacaoTributariaDto;

        #endregion Atributos

        #region Constructor

        protected SituacaoTributariaReformaTributariaItemViewModel(PercentualReformaTributariaDto dto)
            : base(dto)
        {
        }

        #endregion Constructor

        #region Properties

        public virtual string Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        /// <summary>
        /// Each new list gets its own clearing handler, so replacing the list does not detach the
        /// handler on the previous one.
        /// </summary>
        public Lista<ClassificacaoTributariaIbsCbsDto> ClassificacoesTributarias
        {
            get { return GetProperty(() => ClassificacoesTributarias); }
            set
            {
                SetProperty(() => ClassificacoesTributarias, value);
                LimparValoresEscondidosAoAlterarSelecao(value);
            }
        }

        #endregion Properties

        #region Methods

        public void ComSituacaoTributariaSelecionada(SituacaoTributariaReformaTributariaDto situacaoTributariaDto)
        {
            SituacaoTributariaDto = situacaoTributariaDto;
        }

        /// <summary>
        /// Reflects over the runtime type's public properties typed ValorViewModel or directly
        /// derived from it. Each one gets a callback that raises Valido, so editors assigned only
        /// after this call do not get it.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            foreach (var valorViewModel in GetType().GetProperties().Where(x =>
                x.PropertyType == typeof(ValorViewModel) || x.PropertyType.BaseType == typeof(ValorViewModel)).ToListEmptyWhenNull())
                valorViewModel.GetValue(this).ToDo<ValorViewModel>(x => x.SetarAcaoAoAlterouValor(() => RaisePropertyChanged(() => Valido)));

            Informacao = string.Empty;
        }

        protected virtual IEnumerable<ValorViewModel> ObterValoresEscondidos()
        {
            return Enumerable.Empty<ValorViewModel>();
        }
        /// <summary>
        /// For example, if the classification shows presumed credit and the selected code shows IBS
        /// but not CBS, only the CBS editor is yielded. Without a classification or code, both are
        /// yielded.
        /// </summary>
        protected IEnumerable<ValorViewModel> ObterCreditoPresumidoEscondido(Lista<CodigoCreditoPresumidoIbsCbsDto> codigosCreditoPresumido, ValorViewModel percentualCreditoPresumidoIbs, ValorViewModel percentualCreditoPresumidoCbs)
        {
            var exibirCreditoPresumido = ClassificacoesTributarias?.ItemSelecionado?.ExibirPercentualCreditoPresumido ?? false;
            if (!exibirCreditoPresumido || !(codigosCreditoPresumido?.ItemSelecionado?.ExibirPercentualCreditoPresumidoIbs ?? false))
                yield return percentualCreditoPresumidoIbs;
            if (!exibirCreditoPresumido || !(codigosCreditoPresumido?.ItemSelecionado?.ExibirPercentualCreditoPresumidoCbs ?? false))
                yield return percentualCreditoPresumidoCbs;
        }
        /// <summary>
        /// The first non-null selection is only recorded, so initial positioning clears nothing.
        /// Afterwards, switching to a different instance (reference comparison) zeroes every
        /// non-null hidden editor, and null selections are ignored.
        /// </summary>
        protected void LimparValoresEscondidosAoAlterarSelecao<T>(Lista<T> lista) where T : class
        {
            if (HelperObject.IsNull(lista)) return;
            T selecionadoAnterior = default(T);
            lista.AlterouItemSelecionadoEvent += (sender, selecionado) =>
            {
                if (HelperObject.IsNull(selecionado)) return;

                if (HelperObject.IsNotNull(selecionadoAnterior) && selecionadoAnterior != selecionado)
                    foreach (var valorEscondido in ObterValoresEscondidos().Where(x => HelperObject.IsNotNull(x)))
                        valorEscondido.Valor = decimal.Zero;
                selecionadoAnterior = selecionado;
            };
        }

        #endregion Methods
    }
}
