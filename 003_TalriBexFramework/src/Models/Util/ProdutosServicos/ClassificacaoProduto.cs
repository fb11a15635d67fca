/*
 * Holds nine independent product classification flags. Each flag has its own setter and is false
 * until set.
 */
namespace TalriBex.Framework.Models.Util.ProdutosServicos
{
    public class ClassificacaoProduto
    {
        /// <summary>
        /// Nothing keeps the flags mutually exclusive. A product can be both Combustivel and Glp,
        /// or have no flag set at all.
        /// </summary>
        public void SetarClassificacaoNormal(bool normal) => Normal = normal;
        public void SetarClassificacaoComponente(bool componente) => Componente = componente;
        public void SetarClassificacaoComposicao(bool composicao) => Composicao = composicao;
        public void SetarClassificacaoCombustivel(bool combustivel) => Combustivel = combustivel;
        public void SetarClassificacaoSerial(bool serial) => Serial = serial;
        public void SetarClassificacaoGrade(bool grade) => Grade = grade;
        public void SetarClassificacaoConsumoProprio(bool consumoProprio) => ConsumoProprio = consumoProprio;
        public void SetarClassificacaoMedicamento(bool medicamento) => Medicamento = medicamento;
        public void SetarClassificacaoGlp(bool glp) => Glp = glp;

        /// <summary>
        /// Private setters mean the flags change only through the Setar methods above.
        /// </summary>
        public bool Normal { get; private set; }

        public bool Componente { get; private set; }

        public bool Composicao { get; private set; }

        public bool Combustivel { get; private set; }

        public bool Serial { get; private set; }

        public bool Grade { get; private set; }

        public bool ConsumoProprio { get; private set; }

        public bool Medicamento { get; private set; }

        public bool Glp { get; private set; }
    }
}
