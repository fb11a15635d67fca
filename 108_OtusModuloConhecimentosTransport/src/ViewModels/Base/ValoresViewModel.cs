/*
 * Holds the values and tax sections of a ConhecimentoTransporteEletronicoDto for editing.
 * ProjectedAsViewModel copies the Dto values in, and setting ValorPrestacaoServico copies it into
 * both tax base values and runs PreecherDadosImposto. That method rebuilds the ICMS and IBS/CBS
 * tax view models from factories, refills their situation-code lists, and adds or drops the
 * sharing tax. Picking a code in either list writes it into the Dto and rebuilds the matching tax
 * view model, so the Dto is the shared state every rebuild reads from. AtualizarDto writes the
 * edited values and each child's data back, and Valido combines this view model's own rules with
 * its children's.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ImpostosReformaTributaria;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos;
using Otus.Infraestrutura.ViewModels;

#pragma warning disable 67

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Base
{
    /// <summary>
    /// View model for the value and tax block. Valido is false until PreecherDadosImposto has built
    /// both Imposto and ImpostoIbsCbs.
    /// </summary>
    public class ValoresViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        /// <summary>
        /// Subscription to selection changes in CodigosSituacaoTributaria. It is disposed and
        /// replaced each time the list is rebuilt, so only one handler is active at a time.
        /// </summary>
        private IDisposable _disposableCodigosSituacaoTributaria;
        /// <summary>
        /// Same role as the field above, for CodigosSituacaoTributariaIbsCbs.
        /// </summary>
        private IDisposable _disposableCodigosSituacaoTributariaIbsCbs;

        /// <summary>
        /// Raised with empty arguments whenever ValorReceber changes.
        /// </summary>
        public event EventHandler ValorReceberEvent;
        /// <summary>
        /// Raised after the taxes are rebuilt for a new ValorPrestacaoServico, carrying that new
        /// value.
        /// </summary>
        public event EventHandler<decimal> ValorPrestacaoServicoEvent;

        public ValoresViewModel(ConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            RemoverCommand = new DelegateCommand<object>(Remover, PodeRemover);
        }

        /// <summary>
        /// The add command stays disabled until the component has a positive value and a name that
        /// is not blank.
        /// </summary>
        private bool PodeAdicionar()
        {
            return ValorComponente > decimal.Zero && !string.IsNullOrWhiteSpace(NomeComponente);
        }

        private void Adicionar()
        {
            ComponentesValorPrestacao.Adicionar(new ComponenteValorPrestacaoDto
            {
                Nome = NomeComponente,
                Valor = ValorComponente
            });

            // Clearing both inputs right after adding makes PodeAdicionar false again, so the same
            // entry cannot be added twice without retyping it.
            ValorComponente = decimal.Zero;
            NomeComponente = string.Empty;
        }

        private bool PodeRemover(object obj)
        {
            // Only a non-null ComponenteValorPrestacaoDto, such as the selected grid row, enables
            // removal.
            return obj.IsNotNull() && obj is ComponenteValorPrestacaoDto;
        }

        private void Remover(object obj)
        {
            ComponentesValorPrestacao.Remover(obj as ComponenteValorPrestacaoDto);
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O campo 'Valor da prestação do serviço' é obrigatório.")]
        public decimal ValorPrestacaoServico
        {
            get => GetProperty<decimal>(() => ValorPrestacaoServico);
            // The callback runs inside SetProperty, so each copy into the Dto and each rebuild
            // happens only through this setter.
            set => SetProperty(() => ValorPrestacaoServico, value, () =>
            {
                // The service value is the base for both ICMS and IBS/CBS, so both Dto bases are
                // set before PreecherDadosImposto, whose factories read them.
                Dto.Imposto.ValorBaseCalculoIcms = ValorPrestacaoServico;
                Dto.ImpostoReformaTributaria.ValorBaseCalculo = ValorPrestacaoServico;
                PreecherDadosImposto();
                // Raised last, so listeners see taxes that were already rebuilt from the new
                // value.
                OnValorPrestacaoServicoAlteradoEvent();
            });
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O campo 'Valor a receber' é obrigatório.")]
        public decimal ValorReceber
        {
            get => GetProperty<decimal>(() => ValorReceber);
            set => SetProperty(() => ValorReceber, value, () =>
            {
                // Copied into the Dto at once, so code that reads Dto.ValorReceber sees the edit
                // before AtualizarDto runs.
                Dto.ValorReceber = ValorReceber;
                OnValorAlteradoEvent();
            });
        }

        public string NomeComponente
        {
            get => GetProperty<string>(() => NomeComponente);
            set => SetProperty(() => NomeComponente, value);
        }

        public decimal ValorComponente
        {
            get => GetProperty<decimal>(() => ValorComponente);
            set => SetProperty(() => ValorComponente, value);
        }

        public bool TemItens
        {
            get => GetProperty<bool>(() => TemItens);
            set => SetProperty(() => TemItens, value);
        }

        public decimal ValorTotalTributos
        {
            get => GetProperty<decimal>(() => ValorTotalTributos);
            set => SetProperty(() => ValorTotalTributos, value);
        }

        public string CodigoSituacaoTributaria
        {
            get => GetProperty<string>(() => CodigoSituacaoTributaria);
            set => SetProperty(() => CodigoSituacaoTributaria, value);
        }

        public decimal ValorBaseCalculo
        {
            get => GetProperty<decimal>(() => ValorBaseCalculo);
            set => SetProperty(() => ValorBaseCalculo, value);
        }

        [Valid]
        public ImpostoViewModel Imposto
        {
            get => GetProperty(() => Imposto); 
            set => SetProperty(() => Imposto, value);             
        }

        /// <summary>
        /// Unlike the other tax children, this one is null whenever no sharing applies. Valido
        /// treats null as acceptable.
        /// </summary>
        [ValidNotNull]
        public ImpostoPartilhaViewModel ImpostoPartilha
        {
            get => GetProperty(() => ImpostoPartilha);
            set => SetProperty(() => ImpostoPartilha, value);
        }

        [Valid]
        public ImpostoIbsCbsViewModel ImpostoIbsCbs
        {
            get => GetProperty(() => ImpostoIbsCbs); 
            set => SetProperty(() => ImpostoIbsCbs, value);             
        }

        public string InformacoesAdicionaisInteresseFiscoImposto
        {
            get => GetProperty<string>(() => InformacoesAdicionaisInteresseFiscoImposto);
            set => SetProperty(() => InformacoesAdicionaisInteresseFiscoImposto, value);
        }

        public ImpostoFederalOutrosServicosViewModel ImpostoFederal
        {
            get => GetProperty(() => ImpostoFederal); 
            set => SetProperty(() => ImpostoFederal, value);             
        }

        #region Lista Componentes Valor Prestacao

        /// <summary>
        /// Filled in ProjectedAsViewModel. Its AlterouEvent keeps TemItens current.
        /// </summary>
        public Lista<ComponenteValorPrestacaoDto> ComponentesValorPrestacao { get; set; }
        public Lista<CSTICMS> CodigosSituacaoTributaria { get; set; }
        public Lista<CSTIBSCBS> CodigosSituacaoTributariaIbsCbs { get; set; }

        #endregion

        #region Venda Orgão Governamental 

        public bool VendaOrgaoGovernamental
        {
            get => GetProperty<bool>(() => VendaOrgaoGovernamental);
            set => SetProperty(() => VendaOrgaoGovernamental, value);
        }

        #endregion
        
        public override void ProjectedAsViewModel()
        {
            // Assigning ValorPrestacaoServico here goes through its setter, which is what first
            // builds the tax view models from the Dto.
            ValorPrestacaoServico = Dto.ValorPrestacaoServico;
            ValorReceber = Dto.ValorReceber;
            ValorTotalTributos = Dto.ValorTotalTributos;
            ValorBaseCalculo = Dto.ImpostoReformaTributaria.ValorBaseCalculo;
            VendaOrgaoGovernamental = Dto.ImpostoReformaTributaria.VendaOrgaoGovernamental;
            InformacoesAdicionaisInteresseFiscoImposto = Dto.InformacoesAdicionaisInteresseFiscoImposto;

            ComponentesValorPrestacao = new Lista<ComponenteValorPrestacaoDto>();
            // Subscribed before the Dto items are added, so TemItens already reflects the loaded
            // components.
            ComponentesValorPrestacao.AlterouEvent += ComponentesValorPrestacaoOnAlterouEvent;
            ComponentesValorPrestacao.Adicionar(Dto.ComponentesValorPrestacao);
            // Selects the first component, if there is one, so the list starts with a current
            // item.
            ComponentesValorPrestacao.PosicionarNoPrimeiro();

            ImpostoFederal?.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A Dto of any other type is ignored, and nothing is written.
            var cTe = dto as ConhecimentoTransporteEletronicoDto;
            if (cTe.IsNull())
                return;

            cTe.ValorPrestacaoServico = ValorPrestacaoServico;
            cTe.ValorReceber = ValorReceber;
            // Hands the list's own item collection to the Dto rather than building a new list.
            cTe.ComponentesValorPrestacao = ComponentesValorPrestacao.Itens;
            cTe.ValorTotalTributos = ValorTotalTributos;
            cTe.InformacoesAdicionaisInteresseFiscoImposto = InformacoesAdicionaisInteresseFiscoImposto;
            cTe.ImpostoReformaTributaria.VendaOrgaoGovernamental = VendaOrgaoGovernamental;

            // Each child writes its own tax section after the plain values are set.
            // ImpostoPartilha is skipped while it is null.
            Imposto?.AtualizarDto(ref cTe);
            ImpostoIbsCbs?.AtualizarDto(ref cTe);
            ImpostoFederal?.AtualizarDto(ref dto);
            ImpostoPartilha?.AtualizarDto(ref cTe);
            
            // The base update runs last, after every child has written its part.
            base.AtualizarDto(ref cTe);
        }

        private void ComponentesValorPrestacaoOnAlterouEvent(object sender, System.Collections.Generic.IEnumerable<ComponenteValorPrestacaoDto> componenteValorPrestacaoDtos)
        {
            // TemItens becomes false again once the last component is removed.
            TemItens = componenteValorPrestacaoDtos.Any();
        }

        /// <summary>
        /// Handler for a change of tomador. A new tomador can change both the tax factories' result
        /// and whether sharing applies, so everything is rebuilt.
        /// </summary>
        public void CteViewModelOnAlterouTomador(object sender, EventArgs e)
        {
            PreecherDadosImposto();
        }

        /// <summary>
        /// The order matters. CriarImposto runs before CriarSituacoesTributarias because the code
        /// list depends on the type of Imposto. CriarImpostoIbsCbs runs before its list is
        /// refilled, so its exempt check still reads the previous selection.
        /// </summary>
        public void PreecherDadosImposto()
        {
            CriarImposto();
            CriarImpostoIbsCbs();
            CriarSituacoesTributarias();
            CriarSituacoesTributariasIbsCbs();
            CriarImpostoPartilha();

            // Valido is a computed property, so the view is told to re-read it once all children
            // have been replaced.
            RaisePropertyChanged(() => Valido);
        }

        private void CriarImposto()
        {
            if (Imposto.IsNotNull())
            {
                // The handler is detached before Dispose, so the old instance no longer raises
                // Valido on this view model.
                Imposto.PropertyChanged -= ImpostoOnPropertyChanged;
                Imposto.Dispose();
            }

            // The factory picks the concrete tax view model from the Dto's current state, which
            // includes the selected situation code.
            Imposto = ImpostoFactory.Criar(Dto);
            Imposto.ProjectedAsViewModel();
            // Subscribed after projection, so loading the values does not raise Valido for each
            // property.
            Imposto.PropertyChanged += ImpostoOnPropertyChanged;
        }

        private void CriarImpostoIbsCbs()
        {
            if (ImpostoIbsCbs.IsNotNull())
            {
                ImpostoIbsCbs.PropertyChanged -= ImpostoIbsCbsOnPropertyChanged;
                ImpostoIbsCbs.Dispose();
                // When the exempt code was selected, only this view model's ValorBaseCalculo is
                // set to zero. The Dto bases are left as they are.
                if(CodigosSituacaoTributariaIbsCbs.ItemSelecionado.Codigo.Equals(410)) // isento
                {
                    ValorBaseCalculo = decimal.Zero;
                }
            }

            // Rebuilt from the Dto, so a code just written by the selection handler is used.
            ImpostoIbsCbs = ImpostoIbsCbsFactory.Criar(Dto);
            ImpostoIbsCbs.ProjectedAsViewModel();
            ImpostoIbsCbs.PropertyChanged += ImpostoIbsCbsOnPropertyChanged;
        }

        private void ImpostoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        private void ImpostoIbsCbsOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => Valido);
        }

        private void CriarSituacoesTributarias()
        {
            if (CodigosSituacaoTributaria.IsNotNull())
            {
                // The old subscription is disposed before the list is cleared and refilled, so
                // those changes do not run the previous handler.
                _disposableCodigosSituacaoTributaria.Dispose();
                CodigosSituacaoTributaria.Limpar();
            }
            else
                CodigosSituacaoTributaria = new Lista<CSTICMS>();

            // An ImpostoSimplesNacionalViewModel supplies its own code list through CST. Any other
            // tax uses the fixed list from ItensSituacoesTributarias.
            if (Imposto.IsNotNull() && Imposto is ImpostoSimplesNacionalViewModel)
                CodigosSituacaoTributaria.Adicionar(Imposto.CST);
            else
                CodigosSituacaoTributaria.Adicionar(ItensSituacoesTributarias);

            // The selection follows the code stored in the Dto, and the handler is attached only
            // after that.
            CodigosSituacaoTributaria.Posicionar(x => x.Codigo.Equals(Dto.Imposto.CodigoSituacaoTributaria));
            _disposableCodigosSituacaoTributaria = CodigosSituacaoTributaria.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                // The code is stored in the Dto before CriarImposto, because the factory reads it
                // from there. The code list itself is not rebuilt here.
                Dto.Imposto.CodigoSituacaoTributaria = x.Codigo;
                CriarImposto();
                RaisePropertyChanged(() => Valido);
            });
        }

        private void CriarSituacoesTributariasIbsCbs()
        {
            if (CodigosSituacaoTributariaIbsCbs.IsNotNull())
            {
                _disposableCodigosSituacaoTributariaIbsCbs.Dispose();
                CodigosSituacaoTributariaIbsCbs.Limpar();
            }
            else
                CodigosSituacaoTributariaIbsCbs = new Lista<CSTIBSCBS>();

            // Unlike the ICMS list, this one always comes from the fixed list, whatever tax view
            // model is current.
            CodigosSituacaoTributariaIbsCbs.Adicionar(ItensSituacoesTributariasIbsCbs);

            CodigosSituacaoTributariaIbsCbs.Posicionar(x => x.Codigo.Equals(Dto.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs));
            _disposableCodigosSituacaoTributariaIbsCbs = CodigosSituacaoTributariaIbsCbs.WhenAlterouItemSelecionado.Subscribe(x =>
            {
                // As with ICMS, the code is written first so CriarImpostoIbsCbs builds from it.
                Dto.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs = x.Codigo;
                CriarImpostoIbsCbs();
                RaisePropertyChanged(() => Valido);
            });
        }

        /// <summary>
        /// Virtual so a derived view model can offer a different set of ICMS codes. A new list is
        /// built on each read.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<CSTICMS> ItensSituacoesTributarias
        {
            get =>
                new System.Collections.Generic.List<CSTICMS>
                {
                    // Colocar na sequência dos códigos que a SEFAZ estabeleceu.
                    // Tributado integralmente.
                    SituacaoTributariaValueObjectService.ObterPorCodigo(00).ToCSTICMS(),
                    // Tributação com BC reduzida do ICMS.
                    SituacaoTributariaValueObjectService.ObterPorCodigo(20).ToCSTICMS(),
                    // Isenta.
                    SituacaoTributariaValueObjectService.ObterPorCodigo(40).ToCSTICMS(),
                    // Não tributada.
                    SituacaoTributariaValueObjectService.ObterPorCodigo(41).ToCSTICMS(),
                    // Diferido
                    SituacaoTributariaValueObjectService.ObterPorCodigo(51).ToCSTICMS(),
                    // ICMS cobrado anteriormente por substituição tributária.
                    SituacaoTributariaValueObjectService.ObterPorCodigo(60).ToCSTICMS(),
                    // Outros.
                    SituacaoTributariaValueObjectService.ObterPorCodigo(90).ToCSTICMS()
                };
        }

        /// <summary>
        /// Virtual, like ItensSituacoesTributarias. The last entry, 410, is the one
        /// CriarImpostoIbsCbs checks for exemption.
        /// </summary>
        public virtual System.Collections.Generic.IEnumerable<CSTIBSCBS> ItensSituacoesTributariasIbsCbs
        {
            get =>
                new System.Collections.Generic.List<CSTIBSCBS>
                {
                    CSTIBSCBSValueObjectService.ObterCSTIBSCBSPorCodigo(000).ToCSTIBSCBS(), // Tributação Integral
                    CSTIBSCBSValueObjectService.ObterCSTIBSCBSPorCodigo(200).ToCSTIBSCBS(), // Tributação com Alíquotas Uniformes Reduzida
                    CSTIBSCBSValueObjectService.ObterCSTIBSCBSPorCodigo(410).ToCSTIBSCBS() // Isenção
                };
        }

        private void CriarImpostoPartilha()
        {
            // Sharing applies only when both conditions hold: the tomador's classification code
            // equals 6 and the tax is for another UF.
            if (Dto.ObterTomador().Classificacao.Codigo.Equals(6) &&
                Dto.ImpostoParaOutraUf)
            {                
                // Built fresh from the Dto and subscribed through the same handler as Imposto, so
                // its edits also refresh Valido.
                ImpostoPartilha = new ImpostoPartilhaViewModel(Dto);
                ImpostoPartilha.ProjectedAsViewModel();
                ImpostoPartilha.PropertyChanged += ImpostoOnPropertyChanged;
            }
            else
            {
                // When no instance exists there is nothing to tear down.
                if (ImpostoPartilha.IsNull())
                    return;

                ImpostoPartilha.PropertyChanged -= ImpostoOnPropertyChanged;
                ImpostoPartilha.Dispose();
                // Set to null so Valido and AtualizarDto treat sharing as absent.
                ImpostoPartilha = null;
            }
        }

        public override void Dispose()
        {
            // The selection subscriptions are disposed before their lists, then each child is
            // detached and disposed, and the base is disposed last.
            _disposableCodigosSituacaoTributaria?.Dispose();
            _disposableCodigosSituacaoTributariaIbsCbs?.Dispose();
            CodigosSituacaoTributaria?.Dispose();
            CodigosSituacaoTributariaIbsCbs?.Dispose();
            ComponentesValorPrestacao.AlterouEvent -= ComponentesValorPrestacaoOnAlterouEvent;
            ComponentesValorPrestacao.Dispose();

            if (Imposto.IsNotNull())
            {
                Imposto.PropertyChanged -= ImpostoOnPropertyChanged;
                Imposto.Dispose();
            }

            if (ImpostoIbsCbs.IsNotNull())
            {
                ImpostoIbsCbs.PropertyChanged -= ImpostoIbsCbsOnPropertyChanged;
                ImpostoIbsCbs.Dispose();
            }

            if (ImpostoPartilha.IsNotNull())
            {
                ImpostoPartilha.PropertyChanged -= ImpostoOnPropertyChanged;
                ImpostoPartilha.Dispose();
            }

            if (ImpostoFederal.IsNotNull())
            {
                ImpostoFederal.PropertyChanged -= ImpostoOnPropertyChanged;
                ImpostoFederal.Dispose();
            }

            base.Dispose();
        }

        #region Commands

        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }

        #endregion

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the check and the call
        /// cannot null it.
        /// </summary>
        protected void OnValorAlteradoEvent()
        {
            var handle = ValorReceberEvent;
            handle?.Invoke(this, EventArgs.Empty);
        }

        protected void OnValorPrestacaoServicoAlteradoEvent()
        {
            var handle = ValorPrestacaoServicoEvent;
            handle?.Invoke(this, ValorPrestacaoServico);
        }

        /// <summary>
        /// Requires this view model's own attribute rules to pass, and both Imposto and
        /// ImpostoIbsCbs to exist and be valid. ImpostoPartilha counts only when present, and its
        /// Valid is used rather than Valido.
        /// </summary>
        public override bool Valido => 
            Valid && 
            Imposto.IsNotNull() && Imposto.Valido && 
            ImpostoIbsCbs.IsNotNull() && ImpostoIbsCbs.Valido &&
            (ImpostoPartilha.IsNull() || ImpostoPartilha.Valid);
    }
}
