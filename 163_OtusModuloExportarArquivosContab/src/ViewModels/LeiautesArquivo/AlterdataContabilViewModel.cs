/*
 * Alterdata Contábil export layout, id 6, with no options of its own: the DTO passed in is ignored
 * and updating always writes a fresh AlterdataContabilDto.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class AlterdataContabilViewModel : LeiauteArquivoViewModel
    {
        public AlterdataContabilViewModel(AlterdataContabilDto dto)
            : base(6, "Alterdata Contábil")
        {
        }

        /// <summary>
        /// The company name and both period dates, each as ddMMyyyy with no separators, make up the
        /// .txt file name.
        /// </summary>
        public override string NomeArquivo { get { return String.Format("AlterdataContabil_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}.txt", Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome, DataInicial, DataFinal); } }
        public override string TipoArquivoWhatsApp { get { return String.Format("Alterdata Contábil"); } }

        public override void AtualizarDto<T>(ref T dto)
        {
            // DTOs of any other type are skipped.
            var dtoAlterdata = dto as ParametrosArquivoContabilidadeDto;
            if (HelperObject.IsNull(dtoAlterdata))
            {
                return;
            }

            // Any earlier Alterdata section is replaced.
            var alterdata = new AlterdataContabilDto();
            dtoAlterdata.AlterdataContabil = alterdata;
        }

        public override void Dispose()
        { 
            
        }
    }
}
