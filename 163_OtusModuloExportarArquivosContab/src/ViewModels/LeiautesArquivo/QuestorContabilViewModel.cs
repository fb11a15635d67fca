/*
 * Represents a layout with no settings of its own. The constructor ignores its DTO, and the file
 * name uses the base period with a .csv extension. AtualizarDto stores an empty QuestorContabilDto
 * on the parameters object.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public class QuestorContabilViewModel : LeiauteArquivoViewModel
    {
        public QuestorContabilViewModel(QuestorContabilDto dto) :
            base(3, "Questor Contábil")
        {
        }

        public override string NomeArquivo
        {
            get { return string.Format("QuestorContabil_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}.csv", Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Nome, DataInicial, DataFinal); }
        }

        public override string TipoArquivoWhatsApp
        {
            get { return "Questor Contábil"; }
        }

        /// <summary>
        /// Like the other layouts, this returns silently when dto is not a
        /// ParametrosArquivoContabilidadeDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var d = dto as ParametrosArquivoContabilidadeDto;
            if (HelperObject.IsNull(d))
                return;

            d.Questor = new QuestorContabilDto();
        }

        public override void Dispose()
        {
        }
    }
}
