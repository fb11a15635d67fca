/*
 * Base for label fields printed as text. The dto constructor loads the text settings, the
 * properties hold them while editing, and AtualizarDto writes them back with the subclass's
 * Codigo. ObterXrControl then builds a DevExpress label bound to NomePropriedade.
 */
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Etiquetas.ViewModels.Tipos.Alinhamentos;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos
{
    public abstract class TextoViewModel : CampoBaseViewModel
    {
        /// <summary>
        /// AlinhamentoTexto stays null here, so it must be assigned before AtualizarDto,
        /// ObterXrControl or Dispose, since all three dereference it.
        /// </summary>
        protected TextoViewModel() { }
        protected TextoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
            Fonte = dto.Fonte;
            TamanhoFonte = dto.TamanhoFonte;
            Cor = dto.Cor;
            Negrito = dto.Negrito;
            QuebrarLinha = dto.QuebrarLinha;
            Angulo = dto.Angulo;
            // The alignment's selected item later supplies both the code saved back and the
            // alignment used for printing.
            AlinhamentoTexto = new AlinhamentoTextoComboBoxViewModel(dto.CodigoAlinhamento);
        }

        public override void AtualizarDto(CampoEtiquetaDto campoEtiquetaDto)
        {
            campoEtiquetaDto.Fonte = Fonte;
            // The code comes from the subclass, not the dto, so the saved code matches the
            // concrete field type.
            campoEtiquetaDto.CodigoCampo = Codigo;
            campoEtiquetaDto.Angulo = Angulo;
            campoEtiquetaDto.Cor = Cor;
            campoEtiquetaDto.TamanhoFonte = TamanhoFonte;
            campoEtiquetaDto.CodigoAlinhamento = AlinhamentoTexto.ItemSelecionado.Codigo;
            campoEtiquetaDto.Negrito = Negrito;
            campoEtiquetaDto.QuebrarLinha = QuebrarLinha;
            // The base runs last, so any dto member it also writes keeps the base's value.
            base.AtualizarDto(campoEtiquetaDto);
        }

        public string Fonte
        {
            get { return GetProperty(() => Fonte); }
            set { SetProperty(() => Fonte, value); }
        }

        public decimal TamanhoFonte
        {
            get { return GetProperty(() => TamanhoFonte); }
            set { SetProperty(() => TamanhoFonte, value); }
        }

        public string Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }

        public bool Negrito
        {
            get { return GetProperty(() => Negrito); }
            set { SetProperty(() => Negrito, value); }
        }

        public bool QuebrarLinha
        {
            get { return GetProperty(() => QuebrarLinha); }
            set { SetProperty(() => QuebrarLinha, value); }
        }

        public int Angulo
        {
            get { return GetProperty(() => Angulo); }
            set { SetProperty(() => Angulo, value); }
        }

        public AlinhamentoTextoComboBoxViewModel AlinhamentoTexto { get; set; }

        public override XRControl ObterXrControl()
        {
            // The label shows Titulo and binds Text to the data member named NomePropriedade,
            // which supplies the printed value.
            return new CustomXRLabel(Titulo, PosicaoX, PosicaoY, Negrito, Fonte, TamanhoFonte, Cor, QuebrarLinha, Largura, Altura, Angulo, NomePropriedade, AlinhamentoTexto.ItemSelecionado.Alinhamento, new XRBinding("Text", null, NomePropriedade));
        }

        public override void Dispose()
        {
            // Disposes the alignment view model created in the constructor before the base cleanup
            // runs.
            AlinhamentoTexto.Dispose();
            base.Dispose();
        }
    }
}
