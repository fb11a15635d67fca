/*
 * Shared base for tax view models over a ProdutoServicoEmpresaDto, handling the NCM/NBS
 * classification and the federal taxation choice. ProjectedAsViewModel subscribes to the
 * similar-product event, lets the subclass fill NCMNBS, then loads the federal list and selects
 * the saved entry. Subclasses decide how NCMNBS is filled and validated, and can hook a CEST
 * lookup that runs on every NCMNBS change. AtualizarDto copies both choices back, and Dispose ends
 * the subscription.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.NsCBenefsFiscais;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.ProdutosServicos.Events;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes
{
    public abstract class TributacaoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {
        #region Inicialização

        /// <summary>
        /// Holds the subscription created in ProjectedAsViewModel. Dispose calls it directly, so
        /// ProjectedAsViewModel must have run first.
        /// </summary>
        private IDisposable _disposable;

        protected abstract ValidateParameter<NCMNBSDto> ValidateNCMNBSSelecionado { get; }

        protected TributacaoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(produtoServicoEmpresaDto)
        {
            RemoverNCMNBSCommand = new DelegateCommand(RemoverNCMNBS);
        }
        #endregion

        #region CommandParameter

        /// <summary>
        /// Opens the view chosen by ViewNcmNbs and assigns the picked record through the NCMNBS
        /// setter, which triggers its side effects. The subclass's validation rule is applied to
        /// the selection.
        /// </summary>
        public SelecaoCommandParameter<NCMNBSDto> NCMCommandParameter
            => new SelecaoValidacaoCommandParameter<NCMNBSDto>(
                ViewNcmNbs,
                ncm => NCMNBS = ncm,
                ValidateNCMNBSSelecionado);

        /// <summary>
        /// Every type except Servico opens the NCM list, and only services open the NBS list.
        /// </summary>
        public string ViewNcmNbs => Dto.ProdutoServico.Tipo != TipoProdutoServico.Servico ? "NCMListaView" : "NBSListaView";

        public SelecaoCommandParameter<TributacaoFederalDto> TributacaoFederalCommandParameter
            => new SelecaoCommandParameter<TributacaoFederalDto>("TributacaoFederalListaView", tributacaoFederal =>
            {
                var tributacao = new EntityDescricaoDto
                {
                    Id = tributacaoFederal.Id,
                    Descricao = tributacaoFederal.Descricao,
                    Ativo = tributacaoFederal.Ativo,
                    DataInclusao = tributacaoFederal.DataInclusao,
                    ToText = tributacaoFederal.ToText,
                    Versao = tributacaoFederal.Versao
                };

                // A new entry is added only when no item shares its Id, and selection then
                // resolves to the list item with that Id.
                if (TributacoesFederal.All(x => x.Id != tributacaoFederal.Id))
                    TributacoesFederal.Add(tributacao);

                PosicionarTributacaoFederal(tributacao);
            }, true);
        #endregion

        #region Propriedades NCM

        public NCMNBSDto NCMNBS
        {
            get { return GetProperty(() => NCMNBS); }
            set { SetProperty(() => NCMNBS, value, () =>
            {
                // On each change the text becomes code and description joined by a space, so
                // Codigo "A" with Descricao "B" gives "A B". The null object clears it, yet
                // BuscarCest still runs with its code.
                CodigoDescricaoNCMNBS = HelperObject.Is<NCMNBSDtoNull>(NCMNBS) ? null : $"{NCMNBS.Codigo} {NCMNBS.Descricao}";
                BuscarCest(NCMNBS.Codigo);
                });
            }
        }

        /// <summary>
        /// Empty hook that runs after every NCMNBS change. Subclasses can override it to react to
        /// the new code.
        /// </summary>
        protected virtual void BuscarCest(string ncm)
        {

        }

        public virtual string CodigoDescricaoNCMNBS
        {
            get { return GetProperty(() => CodigoDescricaoNCMNBS); }
            set { SetProperty(() => CodigoDescricaoNCMNBS, value); }
        }

        public virtual string DescricaoNCMNBS => "NCM";

        #endregion

        #region Propriedades Tributação federal

        public ObservableCollection<EntityDescricaoDto> TributacoesFederal { get; protected set; }

        [Required(ErrorMessage = "O campo 'Tributação federal' é obrigatório.")]
        public EntityDescricaoDto TributacaoFederal
        {
            get { return GetProperty(() => TributacaoFederal); }
            set { SetProperty(() => TributacaoFederal, value); }
        }
        #endregion

        #region Commands
        public DelegateCommand RemoverNCMNBSCommand { get; set; }

        protected abstract void PreencherNCMNBS();
        #endregion

        #region Métodos

        private void RemoverNCMNBS()
        {
            // Assigns the null object rather than null, so the setter clears the description and
            // AtualizarDto later writes NCMNBSDtoNull.
            NCMNBS = new NCMNBSDtoNull();
        }

        public ISelecaoCommandParameter ConsultarTributacaoFederalIMendes
        {
            get
            {
                var parametro = new SelecaoCommandParameter<TributacaoFederalIMendesDto>("ConsultarTributacaoFederalIMendesFichaView", tributacaoFederalIMendes =>
                {

                }, true);
                // Passes the currently selected federal taxation Id to the view, or null when
                // nothing is selected.
                parametro.AdicionarParametro("TributacaoFederalReferencia", TributacaoFederal?.Id);
                return parametro;
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The handler ignores events for other product Ids and events that arrive before
            // TributacoesFederal exists. Otherwise it adds the linked product's federal taxation
            // when its Id is absent and selects it.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<ConsultouProdutoSimilarEvent>(@event =>
            {
                if (!Dto.Id.Equals(@event.ProdutoVinculado.ProdutoServicoEmpresa.Id)) return;
                if (HelperObject.IsNull(TributacoesFederal)) return;

                var tributacaoFederal = @event.ProdutoVinculado.ProdutoServicoEmpresa.TributacaoFederal;

                if (TributacoesFederal.All(x => x.Id != tributacaoFederal.Id))
                    TributacoesFederal.Add(tributacaoFederal);

                PosicionarTributacaoFederal(tributacaoFederal);
            });

            // The subclass fills NCMNBS before the federal list is built, and the list must exist
            // before PosicionarTributacaoFederal searches it.
            PreencherNCMNBS();

            TributacoesFederal = new ObservableCollection<EntityDescricaoDto>(Dto.TributacoesFederais);
            PosicionarTributacaoFederal(Dto.TributacaoFederal);
        }

        private void PosicionarTributacaoFederal(EntityDescricaoDto tributacaoFederalDto)
        {
            // A null-object input or an Id missing from the list leaves TributacaoFederal null,
            // which fails its Required rule.
            TributacaoFederal = tributacaoFederalDto.Is<EntityDescricaoDtoNull>() ? null : TributacoesFederal.FirstOrDefault(x => x.Id.Equals(tributacaoFederalDto.Id));
        }
        #endregion

        #region Atualizar Dto

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a ProdutoServicoEmpresaDto is updated, and any other type returns unchanged.
            var atualizarDto = dto as ProdutoServicoEmpresaDto;
            if (atualizarDto == null) return;

            atualizarDto.NcmNbs = NCMNBS;
            atualizarDto.TributacaoFederal = TributacaoFederal;

            base.AtualizarDto(ref atualizarDto);
        }
        #endregion

        #region Dispose
        public override void Dispose()
        {
            // The subscription ends first, so the event handler can no longer touch the collection
            // once it is cleared and set to null.
            _disposable.Dispose();
            TributacoesFederal.Clear();
            TributacoesFederal = null;
            base.Dispose();
        }
        #endregion
    }
}
