/*
 * Empty variant of SelecaoDto that overrides Titulo, Referencia and DescricaoReferencia with its
 * own backing fields. The fields start empty and reject null. Unlike the read-only empty variants,
 * this one stores and returns assigned values.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Configuracoes
{
    public class SelecaoDtoNull : SelecaoDto
    {
        private string titulo = string.Empty;
        public override string Titulo
        {
            get => titulo;
            set => titulo = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private string referencia = string.Empty;
        public override string Referencia
        {
            get => referencia;
            set => referencia = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        private string descricaoReferencia = string.Empty;
        public override string DescricaoReferencia
        {
            get => descricaoReferencia;
            set => descricaoReferencia = value ?? throw new System.ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Leaves all three overridden fields empty.
        /// </summary>
        public SelecaoDtoNull() { }
    }
}
