using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    /// <summary>
    /// View model for step five: consumer invoices, export records 85 and 86, records 51 and 53,
    /// and EAN in record 88S.
    /// </summary>
    public class Passo5ViewModel : Infraestrutura.ViewModels.ViewModelDtoBase<GeradorArquivoSintegraDto>
    {
        #region Constructors

        public Passo5ViewModel()
        {
        }

        public Passo5ViewModel(GeradorArquivoSintegraDto dto) : base(dto)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar Nota Fiscal de Consumidor
        /// </summary>
        public bool EscriturarNotaFiscalConsumidor { get { return GetProperty(() => EscriturarNotaFiscalConsumidor); } set { SetProperty(() => EscriturarNotaFiscalConsumidor, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar Exportações/Registros 85 e 86
        /// </summary>
        public bool EscriturarExportacaoRegistro85E86 { get { return GetProperty(() => EscriturarExportacaoRegistro85E86); } set { SetProperty(() => EscriturarExportacaoRegistro85E86, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar Registro 51 (notas de despesas acessórias)
        /// </summary>
        public bool EscriturarRegistro51 { get { return GetProperty(() => EscriturarRegistro51); } set { SetProperty(() => EscriturarRegistro51, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar Registro 53 (valores de retenção de ICMS)
        /// </summary>
        public bool EscriturarRegistro53 { get { return GetProperty(() => EscriturarRegistro53); } set { SetProperty(() => EscriturarRegistro53, value); } }

        /// <summary>
        /// Propriedade para armazenar o valor da checkbox Escriturar EAN no registro 88S
        /// </summary>
        public bool EscriturarRegistro88Ean { get { return GetProperty(() => EscriturarRegistro88Ean); } set { SetProperty(() => EscriturarRegistro88Ean, value); } }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Loads the five flags from the shared settings object. Each setter notifies the view of
        /// its own change.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            EscriturarNotaFiscalConsumidor = Dto.EscriturarNotaFiscalConsumidor;
            EscriturarExportacaoRegistro85E86 = Dto.EscriturarExportacaoRegistro85E86;
            EscriturarRegistro51 = Dto.EscriturarRegistro51;
            EscriturarRegistro53 = Dto.EscriturarRegistro53;
            EscriturarRegistro88Ean = Dto.EscriturarRegistro88Ean;

            // Only the first flag gets this explicit notification on top of the setter's own.
            RaisePropertyChanged(() => EscriturarNotaFiscalConsumidor);
        }

        /// <summary>
        /// Writes the five flags into the settings object. Any value that is not a
        /// GeradorArquivoSintegraDto is ignored and the method returns early.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var tipoDto = dto as GeradorArquivoSintegraDto;

            if (HelperObject.IsNull(tipoDto))
                return;

            tipoDto.EscriturarNotaFiscalConsumidor = EscriturarNotaFiscalConsumidor;
            tipoDto.EscriturarExportacaoRegistro85E86 = EscriturarExportacaoRegistro85E86;
            tipoDto.EscriturarRegistro51 = EscriturarRegistro51;
            tipoDto.EscriturarRegistro53 = EscriturarRegistro53;
            tipoDto.EscriturarRegistro88Ean = EscriturarRegistro88Ean;
            // Delegates to the base class after this step's fields are written, so the base class
            // sees the updated values.
            base.AtualizarDto(ref tipoDto);
        }
        #endregion Public Methods
    }
}
