/*
 * Presents a page's layout (column count, width, height and four margins) as validated, bindable
 * properties over a PaginaDto. ProjectedAsViewModel fills the properties from Dto. After the user
 * edits them, AtualizarDto writes them back as a new PaginaDto into an EtiquetaConfiguracaoDto and
 * then hands that configuration to the base update.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Etiquetas.ViewModels
{
    public class PaginaViewModel : ViewModelDtoBase<PaginaDto>
    {
        public PaginaViewModel(PaginaDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Any value from 1 up to int.MaxValue passes, so 3 columns is valid while 0 or a negative
        /// count fails with the message given.
        /// </summary>
        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Colunas' deve ser maior que zero.")]
        public int Colunas
        {
            get { return GetProperty(() => Colunas); }
            set { SetProperty(() => Colunas, value); }
        }

        /// <summary>
        /// Width and height are checked by the custom attribute rather than Range; the four margins
        /// below carry no validation attribute, so zero or negative margins are not rejected here.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "A 'Largura' deve ser maior que zero.")]
        public decimal Largura
        {
            get { return GetProperty(() => Largura); }
            set { SetProperty(() => Largura, value); }
        }

        [NaoPermitirValorMenorIgualZero(ErrorMessage = "A 'Altura' deve ser maior que zero.")]
        public decimal Altura
        {
            get { return GetProperty(() => Altura); }
            set { SetProperty(() => Altura, value); }
        }

        public decimal MargemEsquerda
        {
            get { return GetProperty(() => MargemEsquerda); }
            set { SetProperty(() => MargemEsquerda, value); }
        }

        public decimal MargemDireita
        {
            get { return GetProperty(() => MargemDireita); }
            set { SetProperty(() => MargemDireita, value); }
        }

        public decimal MargemSuperior
        {
            get { return GetProperty(() => MargemSuperior); }
            set { SetProperty(() => MargemSuperior, value); }
        }

        public decimal MargemInferior
        {
            get { return GetProperty(() => MargemInferior); }
            set { SetProperty(() => MargemInferior, value); }
        }

        /// <summary>
        /// Loads the edit state by assigning all seven values from Dto through the property
        /// setters; AtualizarDto runs the reverse direction.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Colunas = Dto.Colunas;
            Largura = Dto.Largura;
            Altura = Dto.Altura;
            MargemEsquerda = Dto.MargemEsquerda;
            MargemDireita = Dto.MargemDireita;
            MargemSuperior = Dto.MargemSuperior;
            MargemInferior = Dto.MargemInferior;
        }

        /// <summary>
        /// Acts only when dto is an EtiquetaConfiguracaoDto; for a null dto or any other type the
        /// as-cast yields null, and the method returns without touching dto or calling the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var configuracao = dto as EtiquetaConfiguracaoDto;

            if (configuracao.IsNull())
            {
                return;
            }

            // Replaces the configuration's Pagina with a fresh object built from the current
            // property values instead of editing whatever Pagina held before.
            configuracao.Pagina = new PaginaDto
                                  {
                                      Colunas = Colunas,
                                      Largura = Largura,
                                      Altura = Altura,
                                      MargemEsquerda = MargemEsquerda,
                                      MargemDireita = MargemDireita,
                                      MargemSuperior = MargemSuperior,
                                      MargemInferior = MargemInferior
                                  };

            // The base update runs only after Pagina has been set, and it never runs on the early
            // return above.
            base.AtualizarDto(ref configuracao);
        }
    }
}
