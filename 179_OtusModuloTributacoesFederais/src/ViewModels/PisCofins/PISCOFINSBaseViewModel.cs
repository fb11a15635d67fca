/*
 * Shared base for the PIS/COFINS entry and exit editors, each holding one PISCOFINSDto.
 * ProjectedAsViewModel copies the DTO's fields through CSTPISCOFINSFactory into a child
 * CSTPISCOFINSViewModel and subscribes to that child's changes. Choosing another CST through
 * CSTPISCOFINSCommandParameter swaps the child for a fresh one built by the factory. Any change in
 * the child is raised again on this object as a change of CSTPISCOFINSViewModel, and the child's
 * pendencies are merged into this one's. Subclasses supply the list view name and decide which
 * field of the parent DTO receives the child's DTO.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins
{
    public abstract class PISCOFINSBaseViewModel : ViewModelDtoBase<PISCOFINSDto>
    {
        /// <summary>
        /// Name of the list view opened to pick a CST. The entry subclasses pass the entry list
        /// name and the exit subclasses pass the exit list name.
        /// </summary>
        private readonly string _cstPisCofinsListaView;

        protected PISCOFINSBaseViewModel(PISCOFINSDto dto, string cstPisCofinsListaView)
            :base(dto)
        {
            _cstPisCofinsListaView = cstPisCofinsListaView;
        }

        public SelecaoCommandParameter<CSTPISCOFINSDto> CSTPISCOFINSCommandParameter
        {
            get
            {                
                // A new parameter is built on each read. Its callback receives the chosen CST and
                // detaches the handler from the current child before replacing it, so the old
                // child stops forwarding changes here. It then builds a child with only the CST
                // set through the factory, attaches the handler to it, and refreshes the
                // description.
                return new SelecaoCommandParameter<CSTPISCOFINSDto>(_cstPisCofinsListaView,
                    cstPisCofins =>
                    {
                        CSTPISCOFINSViewModel.PropertyChanged -= CSTPISCOFINSViewModelOnPropertyChanged;
                        CSTPISCOFINSViewModel = new CSTPISCOFINSFactory().SetarCSTPisCofins(cstPisCofins).Criar();
                        CSTPISCOFINSViewModel.PropertyChanged += CSTPISCOFINSViewModelOnPropertyChanged;
                        RaisePropertyChanged(() => CstPisCofinsDescricao);
                    }, true);
            }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'CST PIS COFINS' é obrigatório.")]
        public string CstPisCofinsDescricao
        {
            get
            {
                // Returns null when there is no child or its description is blank, so the Required
                // check above reports the CST as missing.
                return !HelperObject.IsNull(CSTPISCOFINSViewModel) && !string.IsNullOrWhiteSpace(CSTPISCOFINSViewModel.Descricao)
                    ? CSTPISCOFINSViewModel.Descricao
                    : null;
            }
        }

        [ValidAttribute]
        public CSTPISCOFINSViewModel CSTPISCOFINSViewModel
        {
            get { return GetProperty(() => CSTPISCOFINSViewModel); }
            set { SetProperty(() => CSTPISCOFINSViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            CSTPISCOFINSViewModel = new CSTPISCOFINSFactory()
                .SetarCSTPisCofins(Dto.CstPISCOFINS)
                .SetarObservacaoInteresseFisco(Dto.ObservacaoInteresseFisco)
                .SetarPercentual(Dto.Percentual)
                .SetarBaseCalculo(Dto.PercentualBaseCalculo)
                .SetarValorUnidade(Dto.ValorUnidade)
                .SetarPercentualSubstituicaoTributaria(Dto.Percentual)
                .SetarBaseCalculoSubstituicaoTributaria(Dto.PercentualBaseCalculo)
                .SetarNaturezaReceita(Dto.NaturezaReceita)
                .SetarAbaterValorPisCofinsDoTotalLiquido(Dto.AbaterValorPisCofinsDoTotalLiquido)
                .SetarAbaterIcmsBaseCalculoPisCofins(Dto.AbaterIcmsBaseCalculoPisCofins)
                .SetarAbaterFreteBaseCalculoPisCofins(Dto.AbaterFreteBaseCalculoPisCofins)
                .SetarTipoRetencaoPisCofins(Dto.TipoRetencaoPisCofins)
                .Criar();
            CSTPISCOFINSViewModel.PropertyChanged += CSTPISCOFINSViewModelOnPropertyChanged;
        }

        private void CSTPISCOFINSViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => CSTPISCOFINSViewModel);
        }

        public override string[] Pendencies
        {
            get
            {
                // Union drops messages that appear in both lists, and the Where then removes blank
                // entries before the array is returned.
                return
                    base.Pendencies.Union(CSTPISCOFINSViewModel.Pendencies)
                        .Where(pendency => !string.IsNullOrWhiteSpace(pendency)).ToArray();
            }
        }

        public override void Dispose()
        {
            // The handler is detached before the child is disposed, so the child no longer calls
            // back into this view model.
            CSTPISCOFINSViewModel.PropertyChanged -= CSTPISCOFINSViewModelOnPropertyChanged;
            CSTPISCOFINSViewModel.Dispose();
            base.Dispose();
        }
    }
}
