/*
 * Wraps the export layout parameters. Layout starts as a ParametrosArquivoContabilidadeDtoNull
 * instance rather than null, though its setter stores any value, null included.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade
{
    public class ExportarArquivoContabilidadeDto
    {
        private ParametrosArquivoContabilidadeDto _layout = new ParametrosArquivoContabilidadeDtoNull();

        public ParametrosArquivoContabilidadeDto Layout
        {
            get { return _layout; }
            set { _layout = value; }
        }
    }
}
