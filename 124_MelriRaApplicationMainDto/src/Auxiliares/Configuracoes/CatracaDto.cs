/*
 * Holds a directory string, a ComboBoxDto status to apply after collection and two file-generation
 * switches, all with non-null defaults under the same NullGuard checks as the other configuration
 * classes.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    [NullGuard.NullGuard(NullGuard.ValidationFlags.Arguments | NullGuard.ValidationFlags.NonPublic | NullGuard.ValidationFlags.Properties
                            | NullGuard.ValidationFlags.Returns | NullGuard.ValidationFlags.NonPublicProperties | NullGuard.ValidationFlags.PublicProperties)]
    public class CatracaDto
    {
        /// <summary>
        /// Starts as string.Empty rather than null so the getter's return check passes on a new
        /// object.
        /// </summary>
        private string _diretorio = string.Empty;
        private ComboBoxDto _statusComandaAposRecolhimento = new ComboBoxDtoNull();

        public string Diretorio
        {
            get => _diretorio;
            set => _diretorio = value;
        }

        public ComboBoxDto StatusComandaAposRecolhimento
        {
            get => _statusComandaAposRecolhimento;
            set => _statusComandaAposRecolhimento = value;
        }

        public bool GerarArquivosPreVenda { get; set; } = true;
        
        public bool GerarArquivosMesaContaCliente { get; set; } = true;
    }
}
