/*
 * Holds the main fields of a Scanntech promotion for the first tab. It copies them from the DTO in
 * ProjectedAsViewModel and back in AtualizarDto. As the principal view model, it also creates the
 * form and supplies the list and sheet titles.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoScanntechViewModel : ViewModelAtivoBase<PromocaoScanntechDto>, IViewModelPrincipal
    {
        public PromocaoScanntechViewModel()
        {
        }

        public PromocaoScanntechViewModel(PromocaoScanntechDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Validation rejects a null, empty or whitespace-only title. The other fields carry no
        /// annotations.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Título' é obrigatório.")]
        public string Titulo
        {
            get => GetProperty(() => Titulo);
            set => SetProperty(() => Titulo, value);
        }
        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value);
        }
        public DateTime DataVigenciaInicial
        {
            get => GetProperty(() => DataVigenciaInicial);
            set => SetProperty(() => DataVigenciaInicial, value);
        }
        public DateTime DataVigenciaFinal
        {
            get => GetProperty(() => DataVigenciaFinal);
            set => SetProperty(() => DataVigenciaFinal, value);
        }
        public int Limite
        {
            get => GetProperty(() => Limite);
            set => SetProperty(() => Limite, value);
        }
        public bool SomentePessoaCadastrada
        {
            get => GetProperty(() => SomentePessoaCadastrada);
            set => SetProperty(() => SomentePessoaCadastrada, value);
        }
        public bool AtivadaSomenteNaLeituraDeTicket
        {
            get => GetProperty(() => AtivadaSomenteNaLeituraDeTicket);
            set => SetProperty(() => AtivadaSomenteNaLeituraDeTicket, value);
        }

        /// <summary>
        /// Loads each editable field from the DTO. This field set must stay in step with
        /// AtualizarDto so that edits round-trip.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Titulo = Dto.Titulo;
            DataVigenciaInicial = Dto.DataVigenciaInicial;
            DataVigenciaFinal = Dto.DataVigenciaFinal;
            Limite = Dto.Limite;
            SomentePessoaCadastrada = Dto.SomentePessoaCadastrada;
            AtivadaSomenteNaLeituraDeTicket = Dto.AtivadaSomenteNaLeituraDeTicket;
        }

        /// <summary>
        /// Writes each field back, but only when the target is a PromocaoScanntechDto. Any other
        /// DTO type returns without changes.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is PromocaoScanntechDto promocaoDto))
                return;

            promocaoDto.Ativo = Ativo;
            promocaoDto.Descricao = Descricao;
            promocaoDto.Titulo = Titulo;
            promocaoDto.DataVigenciaInicial = DataVigenciaInicial;
            promocaoDto.DataVigenciaFinal = DataVigenciaFinal;
            promocaoDto.Limite = Limite;
            promocaoDto.SomentePessoaCadastrada = SomentePessoaCadastrada;
            promocaoDto.AtivadaSomenteNaLeituraDeTicket = AtivadaSomenteNaLeituraDeTicket;
            // Each save stamps the author as the trimmed name of the logged-in company, replacing
            // any author already on the DTO.
            promocaoDto.Autor = new AutorDto()
            {
                Descricao = DadosSistema.EmpresaLogada.Nome.Trim()
            };

            base.AtualizarDto(ref promocaoDto);
        }

        /// <summary>
        /// The form is built around this view model's own DTO, so both tabs edit that same object.
        /// </summary>
        public IFormulario CriarFormulario() => new PromocaoScanntechFormulario(Dto);

        public string ToTituloLista() => "Clube de Promoções";

        public string ToTituloFicha() => "Clube de Promoção";
    }
}
