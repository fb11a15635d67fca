/*
 * Describes one entry of ReceitaDto.Itens: its UsoProlongado, ClasseTerapeutica and
 * UnidadeMedidaMedicamento lookups, its product reference, description, RegistroMinisterioSaude
 * and Lote strings, and two quantities. Unlike ReceitaDto, it does not derive from EntityDto. The
 * nested lookups start as their ...DtoNull placeholders and the strings start empty, so nothing
 * reads as null unless a caller assigns null.
 */
namespace MelriRa.Application.Main.Dto.Auxiliares.Sngpcs
{
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using NullGuard;

    public class ReceitaMedicamentoDto
    {
        [AllowNull] private UsoProlongadoDto usoProlongado = new UsoProlongadoDtoNull();
        public UsoProlongadoDto UsoProlongado
        {
            get => usoProlongado;
            set => usoProlongado = value;
        }

        [AllowNull] private ClasseTerapeuticaDto classeTerapeutica = new ClasseTerapeuticaDtoNull();
        public ClasseTerapeuticaDto ClasseTerapeutica
        {
            get => classeTerapeutica;
            set => classeTerapeutica = value;
        }

        [AllowNull] private UnidadeMedidaMedicamentoDto unidadeMedidaMedicamento = new UnidadeMedidaMedicamentoDtoNull();
        public UnidadeMedidaMedicamentoDto UnidadeMedidaMedicamento
        {
            get => unidadeMedidaMedicamento;
            set => unidadeMedidaMedicamento = value;
        }
        
        [AllowNull] private string produtoServicoReferencia = string.Empty;
        public string ProdutoServicoReferencia
        {
            get => produtoServicoReferencia;
            set => produtoServicoReferencia = value;
        }

        [AllowNull] private string descricaoMedicamento = string.Empty;
        public string DescricaoMedicamento
        {
            get => descricaoMedicamento;
            set => descricaoMedicamento = value;
        }

        [AllowNull] private string registroMinisterioSaude = string.Empty;
        public string RegistroMinisterioSaude
        {
            get => registroMinisterioSaude;
            set => registroMinisterioSaude = value;
        }

        [AllowNull] private string lote = string.Empty;
        public string Lote
        {
            get => lote;
            set => lote = value;
        }

        /// <summary>
        /// Quantidade and QuantidadeVenda are independent decimals that start at zero, and nothing
        /// here keeps them consistent with each other or with UnidadeMedidaMedicamento.
        /// </summary>
        public decimal Quantidade { get; set; }
        public decimal QuantidadeVenda { get; set; }
    }
}
