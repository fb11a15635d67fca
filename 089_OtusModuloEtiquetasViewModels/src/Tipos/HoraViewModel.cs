/*
 * Provides a label field for times, giving the text field a choice of two time formats; the choice
 * is saved to the DTO's FormatoDataHora and used as the format string of the printed label's text
 * binding.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public abstract class HoraViewModel : TextoViewModel
    {
        protected HoraViewModel()
        {
        }

        protected HoraViewModel(CampoEtiquetaDto dto)
            : base(dto)
        {
            Formatos = new Lista<FormatoDataHora>();
            // Each description is the current time shown in that format, and "HH" is the 24-hour
            // clock, so 3 pm appears as 15.
            Formatos.Adicionar(new FormatoDataHora(DateTime.Now.ToString("HH:mm:ss"), "HH:mm:ss"));
            Formatos.Adicionar(new FormatoDataHora(DateTime.Now.ToString("HH:mm"), "HH:mm"));

            // Selects the option that matches the format already stored in the DTO.
            Formatos.Posicionar(x => x.Valor.Equals(dto.FormatoDataHora));
        }

        public Lista<FormatoDataHora> Formatos { get; set; }

        public override void AtualizarDto(CampoEtiquetaDto campoEtiquetaDto)
        {
            base.AtualizarDto(campoEtiquetaDto);
            campoEtiquetaDto.FormatoDataHora = Formatos.ItemSelecionado.Valor;
        }

        public override DevExpress.XtraReports.UI.XRControl ObterXrControl()
        {
            // The format is placed inside a composite format, so "HH:mm" produces the binding
            // format "{0:HH:mm}".
            return new CustomXRLabel(Titulo, PosicaoX, PosicaoY, Negrito, Fonte, TamanhoFonte, Cor, QuebrarLinha, Largura, Altura, Angulo, NomePropriedade, AlinhamentoTexto.ItemSelecionado.Alinhamento, new DevExpress.XtraReports.UI.XRBinding("Text", null, NomePropriedade, "{0:" + Formatos.ItemSelecionado.Valor + "}"));
        }

        public override void Dispose()
        {
            Formatos.Dispose();
            base.Dispose();
        }
    }
}
