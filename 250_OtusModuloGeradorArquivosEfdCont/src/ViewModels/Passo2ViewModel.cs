/*
 * Step two of the wizard, choosing whether the file is original or rectifying and holding the
 * receipt number. The purpose is shown as two booleans, and FinalidadeArquivo maps them back to
 * the enum when AtualizarDto writes the DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosEfdContribuicao.ViewModels
{
    public class Passo2ViewModel : ViewModelDtoBase<MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais.GeradorArquivoEfdContribuicaoDto>
    {
        public Passo2ViewModel() { }

        public Passo2ViewModel(GeradorArquivoEfdContribuicaoDto dto)
            : base(dto)
        {
            
        }

        public bool Original
        {
            get { return GetProperty(() => Original); }
            set { SetProperty(() => Original, value); }
        }

        public bool Retificador
        {
            get { return GetProperty(() => Retificador); }
            set { SetProperty(() => Retificador, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // A Finalidade other than these two cases leaves both flags false.
            switch (Dto.Finalidade)
            {
                case Finalidade.Original:
                    Original = true;
                    break;

                case Finalidade.Retificador:
                    Retificador = true;
                    break;
            }

            NumeroRecibo = Dto.NumeroRecibo;
        }
        private Finalidade FinalidadeArquivo
        {
            // Retificador decides the result. With both flags false, or only Original true, the
            // result is Original.
            get{ return Retificador ? Finalidade.Retificador : Finalidade.Original; }
        }

        public string NumeroRecibo
        {
            get { return GetProperty(() => NumeroRecibo); }
            set { SetProperty(() => NumeroRecibo, value); }
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            var outDto = dto as GeradorArquivoEfdContribuicaoDto;

            if (HelperObject.IsNull(outDto))
                return;

            // NumeroRecibo is copied whatever the purpose, including for an original file.
            outDto.Finalidade = FinalidadeArquivo;
            outDto.NumeroRecibo = NumeroRecibo;

            base.AtualizarDto(ref outDto);
        }
    }
}
