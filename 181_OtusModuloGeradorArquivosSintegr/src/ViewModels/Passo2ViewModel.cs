/*
 * Step two of the wizard: the file's purpose. Dto.FinalidadeArquivo maps to four boolean flags,
 * one per Finalidade value. ProjectedAsViewModel sets the flag matching the DTO. The private
 * FinalidadeArquivo property turns the flags back into one value by a fixed priority, and
 * AtualizarDto writes that value into the target DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class Passo2ViewModel : ViewModelDtoBase<GeradorArquivoSintegraDto>
    {
        public Passo2ViewModel()
        {
        }

        public Passo2ViewModel(GeradorArquivoSintegraDto dto) : base(dto)
        {
        }

        public bool Normal
        {
            get { return GetProperty(() => Normal); }
            // Unlike step one's dates, these setters do not touch Dto. The choice reaches the DTO
            // only through AtualizarDto.
            set { SetProperty(() => Normal, value); }
        }

        public bool RetificacaoTotal
        {
            get { return GetProperty(() => RetificacaoTotal); }
            set { SetProperty(() => RetificacaoTotal, value); }
        }

        public bool RetificacaoAditiva
        {
            get { return GetProperty(() => RetificacaoAditiva); }
            set { SetProperty(() => RetificacaoAditiva, value); }
        }

        public bool Desfazimento
        {
            get { return GetProperty(() => Desfazimento); }
            set { SetProperty(() => Desfazimento, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Flags are only ever set true here, never cleared. A value outside the four cases
            // sets no flag, and reading it back then yields Normal.
            switch (Dto.FinalidadeArquivo)
            {
                case Finalidade.Normal:
                    Normal = true;
                    break;
                case Finalidade.RetificacaoTotal:
                    RetificacaoTotal = true;
                    break;
                case Finalidade.RetificacaoAditiva:
                    RetificacaoAditiva = true;
                    break;
                case Finalidade.Desfazimento:
                    Desfazimento = true;
                    break;
            }
        }

        /// <summary>
        /// Priority is RetificacaoTotal, then RetificacaoAditiva, then Desfazimento, with Normal as
        /// the fallback. The Normal flag is never read, so all flags false also gives Normal. If
        /// RetificacaoAditiva and Desfazimento are both true, the result is RetificacaoAditiva.
        /// </summary>
        private Finalidade FinalidadeArquivo
        {
            get
            {
                if (RetificacaoTotal)
                {
                    return Finalidade.RetificacaoTotal;
                }
                if (RetificacaoAditiva)
                {
                    return Finalidade.RetificacaoAditiva;
                }
                if (Desfazimento)
                {
                    return Finalidade.Desfazimento;
                }
                return Finalidade.Normal;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var geradorDto = dto as GeradorArquivoSintegraDto;
            // A target that is not a GeradorArquivoSintegraDto is left untouched, and the base
            // update is skipped too.
            if (HelperObject.IsNull(geradorDto))
                return;

            geradorDto.FinalidadeArquivo = FinalidadeArquivo;
            base.AtualizarDto(ref geradorDto);
        }
    }
}
