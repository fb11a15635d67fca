/*
 * Extends text label fields with a decimal-places setting so numeric values print with a fixed
 * number of decimals. The setting is carried to and from the field DTO.
 */
using System.Windows.Controls;
using System.Windows.Forms;
using Infraestrutura.Prism.UI.Wpf.Composite.Mvvm.Adapter;
using Infraestrutura.Prism.UI.Wpf.Composite.Mvvm.Adapter.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UserDesigner;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Application.Main.Wcf.Client.Core;
using MelriRa.Infrastructure.Crosscutting.ClientServer;
using Otus.Modulo.Etiquetas.Resources;
using Otus.Modulo.Etiquetas.Services;
using Otus.Modulo.Etiquetas.Utils;
using Otus.Modulo.Etiquetas.ViewModels.Auxiliares;
using Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public abstract class NumericoViewModel: TextoViewModel
    {
        protected NumericoViewModel()
        {
        }

        protected NumericoViewModel(CampoEtiquetaDto dto)
            : base(dto)
        {
            // The decimal count is copied from the DTO after the base constructor has loaded the
            // text settings.
            CasasDecimais = dto.CasasDecimais;
        }

        public int CasasDecimais
        {
            get { return GetProperty(() => CasasDecimais); }
            set { SetProperty(() => CasasDecimais, value); }
        }
        
        public override void AtualizarDto(CampoEtiquetaDto campoEtiquetaDto)
        {
            // The base call writes the text settings first, and the decimal count is then stored
            // in the same DTO.
            base.AtualizarDto(campoEtiquetaDto);
            campoEtiquetaDto.CasasDecimais = CasasDecimais;
        }

        public override XRControl ObterXrControl()
        {
            // Builds a label from the inherited layout settings. It binds the label's Text to the
            // data member NomePropriedade with the format "{0:N" + CasasDecimais + "}". With
            // CasasDecimais 2, the value 1234.5 prints as 1,234.50 under an en-US culture.
            return new CustomXRLabel(Titulo, PosicaoX, PosicaoY,
                                        Negrito, Fonte,
                                        TamanhoFonte, Cor,
                                        QuebrarLinha, Largura,
                                        Altura, Angulo,
                                        NomePropriedade, 
                                        AlinhamentoTexto.ItemSelecionado.Alinhamento,
                                        new DevExpress.XtraReports.UI.XRBinding("Text", null, NomePropriedade,
                                                                                "{0:N" + CasasDecimais + "}"));
        }
    }
}
