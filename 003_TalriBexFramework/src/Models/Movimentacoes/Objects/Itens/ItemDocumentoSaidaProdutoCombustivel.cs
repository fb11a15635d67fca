/*
 * Extends the outgoing product item with fuel pump data: nozzle, pump and tank numbers, plus the
 * initial and final meter readings and the fill value. The constructor resolves the numbers as a
 * chain: nozzle id to nozzle number, nozzle number to pump, pump number to tank. The three Setar
 * calls must therefore run in that order. A step that finds nothing leaves its property at its
 * default, and the next step then searches with that default.
 */
using System.Linq;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Itens
{
    public class ItemDocumentoSaidaProdutoCombustivel : ItemDocumentoSaidaProduto
    {
        public int NumeroBico { get; private set; }

        public int NumeroBomba { get; private set; }

        public string NumeroTanque { get; private set; }

        /// <summary>
        /// The readings and the fill value are stored as given. Nothing checks that the final
        /// reading exceeds the initial one or that the difference matches quantidade.
        /// </summary>
        public decimal EncerranteInicial { get; }

        public decimal EncerranteFinal { get; }

        public decimal ValorAbastecimento { get; }

        /// <summary>
        /// The base is called without the optional scale, manufacturer and benefit arguments, so
        /// fuel items always get NaoAplicavel and empty strings for them.
        /// </summary>
        public ItemDocumentoSaidaProdutoCombustivel(decimal quantidade, int decimaisQuantidade, decimal precoUnitario, int decimaisPrecoUnitario,
            decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
            decimal outrasDespesasProporcional, decimal frete, decimal seguro, decimal totalLiquido, decimal totalBruto, System.DateTime dataHora,
            string observacao, int idProdutoServico, string ncmNbs, int idTabelaPreco, bool cancelado, int cfop, string observacaoDigitada,
            string codigoEspecificadorSubstituicaoTributaria, int idBico, decimal encerranteInicial, decimal encerranteFinal,
            decimal valorAbastecimento) : base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario, descontoDigitado,
            descontoProporcional, outrasDespesasDigitado, outrasDespesasProporcional, frete, seguro, totalLiquido, totalBruto, dataHora, observacao, idProdutoServico,
            ncmNbs, idTabelaPreco, cancelado, cfop, observacaoDigitada, codigoEspecificadorSubstituicaoTributaria)
        {
            SetarNumeroBico(idBico);
            SetarNumeroBomba();
            SetarNumeroTanque();

            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
            ValorAbastecimento = valorAbastecimento;
        }

        private void SetarNumeroBico(int idBico)
        {
            // Zero means no nozzle, and NumeroBico then stays 0.
            if (idBico == 0) return;

            var bico = InformacaoPropriedade.Bicos.FirstOrDefault(b => b.Identificador == idBico);
            if (bico == null) return;

            NumeroBico = bico.Numero;
        }

        private void SetarNumeroBomba()
        {
            // Each Bombas entry is a group keyed by a collection of nozzle numbers. The first
            // group whose key contains NumeroBico is taken, and its first element is used.
            var bomba = InformacaoPadrao.Bombas.FirstOrDefault(b => b.Key.Contains(NumeroBico))
                          ?.FirstOrDefault();
            if (bomba == null) return;

            NumeroBomba = bomba.Numero;
        }

        private void SetarNumeroTanque()
        {
            // Same lookup one level down, keyed by NumeroBomba. NumeroTanque stays null when
            // nothing matches, while the two int properties stay 0.
            var tanque = InformacaoPadrao.Tanques.FirstOrDefault(b => b.Key.Contains(NumeroBomba))
                          ?.FirstOrDefault();
            if (tanque == null) return;

            NumeroTanque = tanque.Numero.ToString();
        }
    }
}
