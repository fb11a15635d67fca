/*
 * Holds a historical snapshot of product data that more specific histories such as
 * MedicamentoHistorico extend, and adds two checks over it. CodigoBarrasValido tolerates a missing
 * barcode and otherwise defers to the Validar extension. IsCombustivelOuLubrificante classifies
 * the item by the inherited Tipo.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class ProdutoHistorico : ProdutoServicoHistorico
    {
        private string codigoBarras;
        private string codigoBarrasTributavel;
        private string vasilhameReferencia;
        private Localizacao localizacao;
        private Marca marca;

        public virtual string CodigoBarras
        {
            get => codigoBarras;
            protected set => codigoBarras = value;
        }

        public virtual string CodigoBarrasTributavel
        {
            get => codigoBarrasTributavel;
            protected set => codigoBarrasTributavel = value;
        }

        public virtual string VasilhameReferencia
        {
            get => vasilhameReferencia;
            protected set => vasilhameReferencia = value;
        }

        public virtual Localizacao Localizacao
        {
            get => localizacao;
            protected set => localizacao = value;
        }

        public virtual Marca Marca
        {
            get => marca;
            protected set => marca = value;
        }

        /// <summary>
        /// A null or empty CodigoBarras passes without Validar being called; any other value passes
        /// only if Validar returns true. CodigoBarrasTributavel is not checked.
        /// </summary>
        public virtual bool CodigoBarrasValido => (string.IsNullOrEmpty(CodigoBarras) || CodigoBarras.Validar());

        public virtual bool IsCombustivelOuLubrificante()
        {
            // Returns true only for the Combustivel and Lubrificante values of Tipo; every other
            // TipoProdutoServico value returns false.
            return (Tipo == TipoProdutoServico.Combustivel || Tipo == TipoProdutoServico.Lubrificante);
        }

        public ProdutoHistorico()
        {
            // CalcularTipo runs before CalcularSituacao. Subclass constructors such as
            // MedicamentoHistorico's run after this one and call both again.
            CalcularTipo();
            CalcularSituacao();
        }
    }
}
