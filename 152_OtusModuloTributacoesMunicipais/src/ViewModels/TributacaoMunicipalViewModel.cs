/*
 * Edits a municipal tax (ISS) record. ProjectedAsViewModel copies the DTO's active flag,
 * description, fiscal operation and ISS settings into properties, building a nested
 * CSTISSViewModel through CSTISSFactory, and AtualizarDto writes them back into a
 * TributacaoMunicipalDto. Selection command parameters open list views and replace either the
 * fiscal operation or the nested CST model. Each newly assigned nested model is subscribed to, and
 * the old one is unsubscribed before replacement and on Dispose, so its changes surface as a
 * change of CSTISSViewModel. Pendencies merges the nested model's pending messages with this
 * one's.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TributacoesMunicipais.ViewModels
{
    public class TributacaoMunicipalViewModel : ViewModelAtivoBase<TributacaoMunicipalDto>, IViewModelPrincipal
    {
        public TributacaoMunicipalViewModel() {}

        public TributacaoMunicipalViewModel(TributacaoMunicipalDto dto) : base(dto) {}

        public SelecaoCommandParameter<CSTISSDto> CstIssCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CSTISSDto>("CSTISSListaView", cstIss =>
                {
                    // Detach from the model about to be replaced; the property setter's callback
                    // attaches the new one.
                    CSTISSViewModel.PropertyChanged -= CSTISSViewModelOnPropertyChanged;

                    // A newly picked CST starts from fixed non-incidence defaults for exigibility,
                    // taxation type, nature and immunity, and a fresh factory is used, so rates
                    // from the previous model are not copied.
                    CSTISSViewModel = new CSTISSFactory().SetarCstIss(cstIss)
                                                         .SetarIndicadorExigibilidade(IndicadorExigibilidade.NaoIncidencia)
                                                         .SetarTipoTributacaoIss(TipoTributacaoIss.NaoIncidenciaSomenteLocal)
                                                         .SetarNaturezaTributacaoIss(NaturezaTributacaoIss.NenhumaAtividade)
                                                         .SetarTipoImunidade(TipoImunidade.NaoIncidenciaSomenteLocal)
                                                         .Criar();
                }, true);
            }
        }

        public SelecaoCommandParameter<OperacaoFiscalDto> OperacaoFiscalCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<OperacaoFiscalDto>("OperacaoFiscalListaView", operacaoFiscal =>
                {
                    // Going through the property also raises OperacaoFiscalDescricao, so its
                    // Required check is re-evaluated.
                    OperacaoFiscal = operacaoFiscal;
                }, true);
            }
        }
        
        public OperacaoFiscalDto OperacaoFiscal
        {
            get { return GetProperty(() => OperacaoFiscal); }
            set
            {
                SetProperty(() => OperacaoFiscal, value, () =>
                {
                    RaisePropertyChanged(() => OperacaoFiscalDescricao);
                });
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Operação fiscal (CFOP)' é obrigatório.")]
        public string OperacaoFiscalDescricao
        {
            // Yields null instead of blank text, so Required reports the field as missing when no
            // operation is chosen or its ToText is empty or whitespace.
            get { return !HelperObject.IsNull(OperacaoFiscal) && !string.IsNullOrWhiteSpace(OperacaoFiscal.ToText) ? OperacaoFiscal.ToText : null; }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST' é obrigatório.")]
        public string CstIssDescricao
        {
            // Null when there is no nested model or its Descricao is blank, which makes Required
            // flag the CST as missing.
            get { return !HelperObject.IsNull(CSTISSViewModel) && !string.IsNullOrWhiteSpace(CSTISSViewModel.Descricao) ? CSTISSViewModel.Descricao : null; }
        }

        [ValidAttribute]
        public CSTISSViewModel CSTISSViewModel
        {
            get { return GetProperty(() => CSTISSViewModel); }
            set { SetProperty(() => CSTISSViewModel, value, OnCSTISSViewModelChanged); }        
        }

        /// <summary>
        /// Runs after a new nested model is stored: refreshes the CST description and subscribes to
        /// the new model, keeping one handler per live model together with the unsubscribes on
        /// selection and Dispose.
        /// </summary>
        private void OnCSTISSViewModelChanged()
        {
            RaisePropertyChanged(() => CstIssDescricao);
                                                              
            CSTISSViewModel.PropertyChanged += CSTISSViewModelOnPropertyChanged;
        }

        private void CSTISSViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Re-raises any nested change as a change of the whole CSTISSViewModel property, so
            // bindings and validation that depend on it refresh.
            RaisePropertyChanged(() => CSTISSViewModel);
        }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            // Set before the factory call so the nested model receives the same fiscal operation.
            OperacaoFiscal = Dto.Iss.OperacaoFiscal;

            // Builds the nested model from every ISS field of the DTO; assigning it triggers the
            // change callback and subscription.
            CSTISSViewModel = new CSTISSFactory()
                .SetarOperacaoFiscal(OperacaoFiscal)
                .SetarCstIss(Dto.Iss.CstIss)
                .SetarPercentual(Dto.Iss.Percentual)
                .SetarPercentualBaseCalculo(Dto.Iss.PercentualBaseCalculo)
                .SetarPercentualIrrf(Dto.Iss.PercentualIrrf)
                .SetarValorDispensaIrrf(Dto.Iss.ValorDispensaIrrf)
                .SetarValorIniciarRetencaoIss(Dto.Iss.ValorIniciarRetencaoIss)
                .SetarAliquotaInss(Dto.Iss.AliquotaInss)
                .SetarAliquotaCpp(Dto.Iss.AliquotaCpp)
                .SetarAliquotaCsll(Dto.Iss.AliquotaCsll)
                .SetarIndicadorExigibilidade(Dto.Iss.IndicadorExigibilidade)
                .SetarIndicadorIncentivoFiscal(Dto.Iss.IndicadorIncentivoFiscal)
                .SetarTipoTributacaoIss(Dto.Iss.TipoTributacaoIss)
                .SetarNaturezaTributacaoIss(Dto.Iss.NaturezaTributacaoIss)
                .SetarPercentualSimplesNacional(Dto.Iss.PercentualSimplesNacional)
                .SetarAbaterValorIrrfDoTotalLiquido(Dto.Iss.AbaterValorIrrfDoTotalLiquido)
                .SetarAbaterValorCsllDoTotalLiquido(Dto.Iss.AbaterValorCsllDoTotalLiquido)
                .SetarNumeroProcesso(Dto.Iss.NumeroProcesso)
                .SetarTruncarValorImposto(Dto.Iss.TruncarValorImposto)
                .SetarTipoImunidade(Dto.Iss.TipoImunidade)
                .Criar();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var temp = dto as TributacaoMunicipalDto;
            // A DTO of any other type is left untouched, including by the base update.
            if (temp == null) return;

            temp.Descricao = Descricao;
            // Iss is replaced by the nested model's DTO, and then its OperacaoFiscal is
            // overwritten with this view model's selection.
            temp.Iss = CSTISSViewModel.Dto();
            temp.Iss.OperacaoFiscal = OperacaoFiscal;

            base.AtualizarDto(ref dto);
            // Assigned after the base call, so this view model's Ativo is the value that remains.
            temp.Ativo = Ativo;
        }

        public string ToTituloLista()
        {
            return "Tributações municipais";
        }

        public string ToTituloFicha()
        {
            return "Tributação municipal";
        }

        public IFormulario CriarFormulario()
        {
            return new TributacaoMunicipalFormulario(Dto);
        }

        public override string[] Pendencies
        {
            get
            {
                // Union drops duplicate messages and blank ones are filtered; e.g. ["A", ""] with
                // ["A", "B"] gives ["A", "B"].
                return base.Pendencies.Union(CSTISSViewModel.Pendencies)
                                 .Where(pendency => !string.IsNullOrWhiteSpace(pendency)).ToArray();
            }
        }

        public override void Dispose()
        {
            // Detach before base disposal so the nested model no longer holds a handler into this
            // instance.
            CSTISSViewModel.PropertyChanged -= CSTISSViewModelOnPropertyChanged;
           
            base.Dispose();

        }
    }
}
