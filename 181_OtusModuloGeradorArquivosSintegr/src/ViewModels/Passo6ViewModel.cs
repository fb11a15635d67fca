/*
 * Holds the sixth step's options as bindable properties: zeroing ICMS on entries, the exempt or
 * untaxed choices for reductions and for the register 61 daily total, and FCP and PIS/COFINS in
 * register 54, all taken from a GeradorArquivoSintegraDto. ProjectedAsViewModel loads all five
 * flags from Dto and then announces each one. AtualizarDto copies them back into a DTO passed by
 * the caller and then defers to the base class. The two methods move the same five flags in
 * opposite directions, so a flag added to only one of them is lost on the round trip.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo6ViewModel : Infraestrutura.ViewModels.ViewModelDtoBase<GeradorArquivoSintegraDto>
    {
        #region Constructors

        public Passo6ViewModel()
        {
        }

        public Passo6ViewModel(GeradorArquivoSintegraDto dto) : base(dto)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Propriedade para armazenar o Radio Zerar Valores de ICMS das Entradas
        /// </summary>
        public bool ZerarValoresIcmsEntradas { get { return GetProperty(() => ZerarValoresIcmsEntradas); } set { SetProperty(() => ZerarValoresIcmsEntradas, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar redução como isento/não tributado
        /// </summary>
        public bool EscriturarReducaoComoIsentoNaoTributado { get { return GetProperty(() => EscriturarReducaoComoIsentoNaoTributado); } set { SetProperty(() => EscriturarReducaoComoIsentoNaoTributado, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Gerar todo o total diário como isento/não tributado (Registro 61)
        /// </summary>
        public bool GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 { get { return GetProperty(() => GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61); } set { SetProperty(() => GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar FCP no registro 54
        /// </summary>
        public bool EscriturarFcpNoRegistro54 { get { return GetProperty(() => EscriturarFcpNoRegistro54); } set { SetProperty(() => EscriturarFcpNoRegistro54, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar PIS/COFINS no registro 54
        /// </summary>
        public bool EscriturarPisCofinsNoRegistro54 { get { return GetProperty(() => EscriturarPisCofinsNoRegistro54); } set { SetProperty(() => EscriturarPisCofinsNoRegistro54, value); } }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Overwrites the current selections with the flags held in Dto, so any unsaved edits made
        /// on this step are discarded.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ZerarValoresIcmsEntradas = Dto.ZerarValoresIcmsEntradas;
            EscriturarReducaoComoIsentoNaoTributado = Dto.EscriturarReducaoComoIsentoNaoTributado;
            GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 = Dto.GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61;
            EscriturarFcpNoRegistro54 = Dto.EscriturarFcpNoRegistro54;
            EscriturarPisCofinsNoRegistro54 = Dto.EscriturarPisCofinsNoRegistro54;

            // Each of the five flags is announced explicitly after all are loaded, unlike the
            // fourth step, which announces just one.
            RaisePropertyChanged(() => ZerarValoresIcmsEntradas);
            RaisePropertyChanged(() => EscriturarReducaoComoIsentoNaoTributado);
            RaisePropertyChanged(() => GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61);
            RaisePropertyChanged(() => EscriturarFcpNoRegistro54);
            RaisePropertyChanged(() => EscriturarPisCofinsNoRegistro54);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoDto = dto as GeradorArquivoSintegraDto;

            // A null reference or a DTO of another type returns early, leaving the caller's object
            // as it was and skipping the base update.
            if (HelperObject.IsNull(tipoDto))
                return;

            // Each field copied here matches one loaded in ProjectedAsViewModel, keeping the load
            // and save paths symmetric.
            tipoDto.ZerarValoresIcmsEntradas = ZerarValoresIcmsEntradas;
            tipoDto.EscriturarReducaoComoIsentoNaoTributado = EscriturarReducaoComoIsentoNaoTributado;
            tipoDto.GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 = GerarValorTotalDiarioComoIsentoNaoTributadoRegistro61;
            tipoDto.EscriturarFcpNoRegistro54 = EscriturarFcpNoRegistro54;
            tipoDto.EscriturarPisCofinsNoRegistro54 = EscriturarPisCofinsNoRegistro54;
            // Runs last so the base class receives the DTO with these five flags already written.
            base.AtualizarDto(ref tipoDto);
        }
        #endregion Public Methods
    }
}
