/*
 * Provides a label field for dates, adding to the text field a list of date formats whose selected
 * entry is saved back to the DTO and applied as the format string of the printed label's text
 * binding.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public abstract class DataViewModel : TextoViewModel
    {
        /// <summary>
        /// Formatos is not assigned here and stays null unless set through its setter, and
        /// AtualizarDto, ObterXrControl and Dispose all dereference it.
        /// </summary>
        protected DataViewModel()
        {
        }

        protected DataViewModel(CampoEtiquetaDto dto)
            : base(dto)
        {
            // Each option is described by today's date written in that format, so the user sees a
            // sample, and Valor holds the .NET format string itself; "d" and "D" are the short and
            // long date patterns of the current culture.
            Formatos = new Lista<FormatoDataHora>();
            Formatos.Adicionar(new FormatoDataHora(DateTime.Now.ToString("d"), "d"));
            Formatos.Adicionar(new FormatoDataHora(DateTime.Now.ToString("D"), "D"));
            Formatos.Adicionar(new FormatoDataHora(DateTime.Now.ToString("MM/yyyy"), "MM/yyyy"));
            Formatos.Adicionar(new FormatoDataHora(DateTime.Now.ToString("MMMM/yyyy"), "MMMM/yyyy"));

            // Selects the option whose format string equals the one already stored in the DTO.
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
            // The selected format is placed inside a composite format, so "MM/yyyy" becomes
            // "{0:MM/yyyy}" for the bound property.
            return new CustomXRLabel(Titulo, PosicaoX, PosicaoY, Negrito, Fonte, TamanhoFonte, Cor, QuebrarLinha, Largura, Altura, Angulo, NomePropriedade, AlinhamentoTexto.ItemSelecionado.Alinhamento, new DevExpress.XtraReports.UI.XRBinding("Text", null, NomePropriedade, "{0:" + Formatos.ItemSelecionado.Valor + "}"));
        }

        public override void Dispose()
        {
            Formatos.Dispose();
            base.Dispose();
        }
    }

    /// <summary>
    /// Pairs a display sample (Descricao) with the format string it was produced from (Valor).
    /// </summary>
    public class FormatoDataHora
    {
        public FormatoDataHora(string descricao, string valor)
        {
            Descricao = descricao;
            Valor = valor;
        }

        public string Descricao { get; }
        public string Valor { get; }
    }
}
