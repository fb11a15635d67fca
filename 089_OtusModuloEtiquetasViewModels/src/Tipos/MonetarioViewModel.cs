/*
 * Provides a numeric label field that prints its bound value as currency, with CasasDecimais
 * setting the number of decimal places.
 */
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public abstract class MonetarioViewModel : NumericoViewModel
    {
        protected MonetarioViewModel()
        {
        }

        protected MonetarioViewModel(CampoEtiquetaDto dto)
            : base(dto)
        {
        }

        public override DevExpress.XtraReports.UI.XRControl ObterXrControl()
        {
            // "C" is the .NET currency format in the current culture, and CasasDecimais sets the
            // digits after the separator, so a value of 2 gives "{0:C2}" and 12.5 prints with two
            // decimals and the culture's currency symbol.
            return new CustomXRLabel(Titulo, PosicaoX, PosicaoY, Negrito, Fonte, TamanhoFonte, Cor, QuebrarLinha, Largura, Altura, Angulo, NomePropriedade, AlinhamentoTexto.ItemSelecionado.Alinhamento, new DevExpress.XtraReports.UI.XRBinding("Text", null, NomePropriedade, "{0:C" + CasasDecimais + "}"));
        }
    }
}
