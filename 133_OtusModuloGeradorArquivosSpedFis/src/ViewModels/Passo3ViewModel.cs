/*
 * Maps the DTO's profile onto three booleans, PerfilA, PerfilB and PerfilC, and writes the chosen
 * one back. ProjectedAsViewModel sets only the flag for the loaded profile.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class Passo3ViewModel : ViewModelDtoBase<GeradorArquivoSpedFiscalDto>
    {
        public Passo3ViewModel(GeradorArquivoSpedFiscalDto dto)
            : base(dto)
        { }

        public bool PerfilA
        {
            get { return GetProperty(() => PerfilA); }
            set { SetProperty(() => PerfilA, value); }
        }

        public bool PerfilB
        {
            get { return GetProperty(() => PerfilB); }
            set { SetProperty(() => PerfilB, value); }
        }


        public bool PerfilC
        {
            get { return GetProperty(() => PerfilC); }
            set { SetProperty(() => PerfilC, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // A profile other than A, B or C leaves all three flags false.
            switch (Dto.PerfilArquivoSpedFiscal)
            {
                case PerfilSpedFiscal.A:
                    PerfilA = true;
                    break;
                case PerfilSpedFiscal.B:
                    PerfilB = true;
                    break;
                case PerfilSpedFiscal.C:
                    PerfilC = true;
                    break;
            }
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoConvertido = dto as GeradorArquivoSpedFiscalDto;

            if (dtoConvertido.IsNull())
                return;

            // The checks run in order A, B, C, so the last true flag wins. With none true, the DTO
            // keeps its previous profile.
            if (PerfilA)
                dtoConvertido.PerfilArquivoSpedFiscal = PerfilSpedFiscal.A;

            if(PerfilB)
                dtoConvertido.PerfilArquivoSpedFiscal = PerfilSpedFiscal.B;

            if(PerfilC)
                dtoConvertido.PerfilArquivoSpedFiscal = PerfilSpedFiscal.C;

            base.AtualizarDto(ref dtoConvertido);
        }
    }
}
