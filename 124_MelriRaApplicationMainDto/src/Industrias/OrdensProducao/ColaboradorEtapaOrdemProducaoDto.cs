/*
 * Holds a person's reference and name with a time split into hours, minutes and seconds, and
 * formats that time as text.
 */
namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao {
    
    public class ColaboradorEtapaOrdemProducaoDto {
        private string _pessoaReferencia = string.Empty;
        private string _pessoaNome = string.Empty;

        public string PessoaReferencia {
            get => _pessoaReferencia;
            set => _pessoaReferencia = value;
        }
        public string PessoaNome {
            get => _pessoaNome;
            set => _pessoaNome = value;
        }
        public int Hora { get; set; } = 0;
        public int Minuto { get; set; } = 0;
        public int Segundo { get; set; } = 0;
        /// <summary>
        /// Only minutes and seconds are padded: 1, 5, 7 gives "1:05:07". Values are not normalised,
        /// so a Minuto of 75 prints as "75".
        /// </summary>
        public string Tempo => string.Format("{0}:{1:00}:{2:00}", Hora, Minuto, Segundo);
    }
}
