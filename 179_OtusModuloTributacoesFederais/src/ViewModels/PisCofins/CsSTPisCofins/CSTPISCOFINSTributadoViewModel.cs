/*
 * Presents a taxed PIS/COFINS CST whose detail editor depends on the type chosen in Tipos. The
 * editor is a percentage editor for Percentual and a per-unit editor otherwise. The constructor
 * stores the incoming rates and flags, then builds the editor for the current selection. Each
 * later selection change replaces the editor with a fresh one built from those same stored values.
 * The editor's changes are re-raised as a change of ViewModel. Dto and Pendencies read the editor,
 * so it must exist before either is called.
 */
using System.ComponentModel;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins.TiposTributado;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.PsISCOFINS;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;

namespace Otus.Modulo.TributacoesFederais.ViewModels.PisCofins.CsSTPisCofins
{
    public class CSTPISCOFINSTributadoViewModel : CSTPISCOFINSViewModel
    {
        /// <summary>
        /// Kept only to seed each new editor. Values the user typed into a replaced editor are not
        /// carried over: switching from Percentual to Unidade and back rebuilds the percentage
        /// editor with the constructor's percentual.
        /// </summary>
        private readonly bool _isSaida;
        private readonly decimal _valorUnidade;
        private readonly decimal _baseCalculo;
        private readonly decimal _percentual;
        private readonly bool _abaterValorPisCofinsDoTotalLiquido;
        private readonly bool _abaterIcmsBaseCalculoPisCofins;
        private readonly bool _abaterFreteBaseCalculoPisCofins;
        private readonly TipoRetencaoPisCofins _tipoRetencaoPisCofins;

        public CSTPISCOFINSTributadoViewModel(CSTPISCOFINSDto cstPisCofinsDto, decimal baseCalculo, decimal percentual, decimal valorUnidade, bool abaterValorPisCofinsDoTotalLiquido,
                                              bool abaterIcmsBaseCalculoPisCofins, bool abaterFreteBaseCalculoPisCofins, TipoRetencaoPisCofins tipoRetencaoPisCofins)
            : base(cstPisCofinsDto)
        {
            _isSaida = cstPisCofinsDto.IsSaida;
            _valorUnidade = valorUnidade;
            _baseCalculo = baseCalculo;
            _percentual = percentual;
            _abaterValorPisCofinsDoTotalLiquido = abaterValorPisCofinsDoTotalLiquido;
            _abaterIcmsBaseCalculoPisCofins = abaterIcmsBaseCalculoPisCofins;
            _abaterFreteBaseCalculoPisCofins = abaterFreteBaseCalculoPisCofins;
            _tipoRetencaoPisCofins = tipoRetencaoPisCofins;
            Tipos = new TipoTributadoComboBoxViewModel(valorUnidade);
            Tipos.AlterouItemSelecionadoEvent += TiposOnAlterouItemSelecionadoEvent;

            // Runs the handler once by hand so an editor matching the initial selection exists
            // before Dto or Pendencies are read.
            TiposOnAlterouItemSelecionadoEvent(this, Tipos.ItemSelecionado);
        }


        private void TiposOnAlterouItemSelecionadoEvent(object sender, TipoTributado tipoTributado)
        {
            // On the first call no editor has been set yet, so there is nothing to detach. On
            // later calls the outgoing editor is detached so it stops raising changes on this
            // instance.
            if (!ViewModel.IsNull())
            {
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            }
            // Only a Percentual selection yields the percentage editor, and every other
            // TipoTributado yields the unit editor. The cast gives both branches of the
            // conditional the common interface type.
            ViewModel = tipoTributado.Is<Percentual>() ? new PercentualPISCOFINSViewModel(_baseCalculo, _percentual, _abaterValorPisCofinsDoTotalLiquido, _isSaida, _abaterIcmsBaseCalculoPisCofins, _abaterFreteBaseCalculoPisCofins, _tipoRetencaoPisCofins)
                                                       : (ITributadoPISCOFINS)new UnidadePISCOFINSViewModel(_valorUnidade, _abaterValorPisCofinsDoTotalLiquido, _isSaida, _tipoRetencaoPisCofins);
            ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
        }

        [Valid]
        public ITributadoPISCOFINS ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public TipoTributadoComboBoxViewModel Tipos { get; set; }

        /// <summary>
        /// The editor supplies the values, and the CST code and description are then attached
        /// through ObterDto.
        /// </summary>
        public override PISCOFINSDto Dto()
        {                       
            var dto = ViewModel.Dto();
            dto.CstPISCOFINS = ObterDto();
            return dto;
        }

        private void ViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            RaisePropertyChanged(() => ViewModel);
        }

        public override string[] Pendencies
        {
            // Only the active editor's pendencies are reported here.
            get { return ViewModel.Pendencies.ToArray(); }
        }

        public override void Dispose()
        {
            // Handlers are detached before Tipos is disposed, so neither event reaches this
            // instance afterwards.
            ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;            
            Tipos.AlterouItemSelecionadoEvent -= TiposOnAlterouItemSelecionadoEvent;
            Tipos.Dispose();
            base.Dispose();
        }
    }
}
