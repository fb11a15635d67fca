/*
 * Builder for Pagina. Each setter stores one value and returns the same factory, so calls chain in
 * any order, with the last value winning. Criar hands all seven values to the Pagina constructor,
 * which is where validation happens.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    public class PaginaFactory
    {
        /// <summary>
        /// Defaults to 0, so calling Criar without SetarColunas fails Pagina's requirement of at
        /// least one column. Largura and altura likewise fail at 0.
        /// </summary>
        private int colunas;
        private decimal largura;
        private decimal altura;
        private decimal margemEsquerda;
        private decimal margemDireita;
        private decimal margemSuperior;
        private decimal margemInferior;

        public virtual PaginaFactory SetarColunas(int colunas)
        {
            this.colunas = colunas;
            return this;
        }

        public virtual PaginaFactory SetarLargura(decimal largura)
        {
            this.largura = largura;
            return this;
        }

        public virtual PaginaFactory SetarAltura(decimal altura)
        {
            this.altura = altura;
            return this;
        }

        public virtual PaginaFactory SetarMargemEsquerda(decimal margemEsquerda)
        {
            this.margemEsquerda = margemEsquerda;
            return this;
        }

        public virtual PaginaFactory SetarMargemDireita(decimal margemDireita)
        {
            this.margemDireita = margemDireita;
            return this;
        }

        public virtual PaginaFactory SetarMargemSuperior(decimal margemSuperior)
        {
            this.margemSuperior = margemSuperior;
            return this;
        }

        public virtual PaginaFactory SetarMargemInferior(decimal margemInferior)
        {
            this.margemInferior = margemInferior;
            return this;
        }

        /// <summary>
        /// Margins left unset pass as 0, which Pagina accepts. Each call builds a new Pagina from
        /// the current values.
        /// </summary>
        public virtual Pagina Criar()
        {
            return new Pagina(colunas, largura, altura, margemEsquerda, margemDireita, margemSuperior, margemInferior);
        }
    }
}
