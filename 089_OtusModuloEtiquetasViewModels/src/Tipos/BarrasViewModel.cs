/*
 * Abstract base for label fields drawn as barcodes, adding barcode standard, orientation and a
 * flag to hide the text to the text field settings. The constructor loads these from a
 * CampoEtiquetaDto, and AtualizarDto writes them back. ObterXrControl builds a CustomXRBarCode
 * bound to the field's property and hides it on blank rows. CabecaParaBaixo adds an upside-down
 * orientation choice.
 */
using System.Drawing.Printing;
using System.Linq.Expressions;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using Otus.Modulo.Etiquetas.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public abstract class BarrasViewModel : TextoViewModel
    {
        /// <summary>
        /// Holds the most recently built control, so Dispose can remove its BeforePrint handler.
        /// </summary>
        private CustomXRBarCode _barCode;

        protected BarrasViewModel()
        {
        }

        protected BarrasViewModel(CampoEtiquetaDto dto) : base(dto)
        {
            PadraoBarras = new PadraoBarrasComboBoxViewModel(dto.PadraoCodigoBarra);
            OrientacaoCodigoBarras = new OrientacaoCodigoBarrasComboBoxViewModel(dto.OrientacaoCodigoBarras);
            NaoMostrarTextoBarras = dto.NaoMostrarTextoBarras;
        }

        public PadraoBarrasComboBoxViewModel PadraoBarras { get; set; }
        public OrientacaoCodigoBarrasComboBoxViewModel OrientacaoCodigoBarras { get; set; }

        public bool NaoMostrarTextoBarras
        {
            get { return GetProperty(() => NaoMostrarTextoBarras); }
            set { SetProperty(() => NaoMostrarTextoBarras, value); }
        }

        public override void AtualizarDto(CampoEtiquetaDto campoEtiquetaDto)
        {
            base.AtualizarDto(campoEtiquetaDto);
            // The standard is stored by its Name and the orientation by its OrientacaoTela value.
            campoEtiquetaDto.PadraoCodigoBarra = PadraoBarras.ItemSelecionado.Name;
            campoEtiquetaDto.OrientacaoCodigoBarras = OrientacaoCodigoBarras.ItemSelecionado.OrientacaoTela;
            campoEtiquetaDto.NaoMostrarTextoBarras = NaoMostrarTextoBarras;
        }

        public override XRControl ObterXrControl()
        {
            // Binding the barcode Text to NomePropriedade makes each row's property value the
            // encoded content.
            _barCode = new CustomXRBarCode(Titulo, PosicaoX, PosicaoY, Negrito, Fonte, TamanhoFonte, Cor, QuebrarLinha, Largura, Altura, NomePropriedade, AlinhamentoTexto.ItemSelecionado.Alinhamento, new XRBinding("Text", null, NomePropriedade),
                                           PadraoBarras.ItemSelecionado, OrientacaoCodigoBarras.ItemSelecionado.Orientacao, NaoMostrarTextoBarras);
            _barCode.BeforePrint += ControleOnBeforePrint;
            return _barCode;
        }

        /// <summary>
        /// Runs for each row printed; a DadoBranco row hides the barcode, so that label cell prints
        /// no barcode.
        /// </summary>
        private void ControleOnBeforePrint(object sender, PrintEventArgs printEventArgs)
        {
            var barcode = (CustomXRBarCode) sender;
            barcode.Visible = barcode.Report.GetCurrentRow() as DadoBranco == null;
        }

        public override void Dispose()
        {
            if (_barCode != null)
            {
                _barCode.BeforePrint -= ControleOnBeforePrint;
            }
            base.Dispose();
        }
    }

    public class CabecaParaBaixo : OrientacaoCodigoBarrasBase
    {
        public CabecaParaBaixo() : base(BarCodeOrientation.UpsideDown, "Cabeça para baixo")
        {
        }
    }
}
