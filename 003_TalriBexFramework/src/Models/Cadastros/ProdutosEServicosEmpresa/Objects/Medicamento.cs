/*
 * Medicine details for a product. The constructor turns null strings into empty ones, except the
 * ANVISA denomination, which is stored as given. Each enum goes through ToDefaultEnum with a named
 * member as its default. CodigoAbcFarma is the only value that can change afterwards, through
 * SetarCodigoAbcFarma. ValidarMedicamento reports whether a health ministry registration is
 * present.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class Medicamento
    {
        public Medicamento(string registroMinisterioDaSaude, string formula, string codigoAbcFarma, decimal precoUnitarioApresentacao,
            decimal qtdUnidadeFarmacotecnica, string laboratorio, string principioAtivo, UsoProlongado usoProlongado,
            TipoMedicamento tipoMedicamento, ClasseTerapeutica classeTerapeutica, UnidadeMedidaMedicamento unidadeMedida,
            UnidadeFarmacotecnica unidadeFarmacotecnica, string denominacaoComumBrasileiraAnvisa)
        {
            RegistroMinisterioDaSaude = registroMinisterioDaSaude ?? string.Empty;
            Formula = formula ?? string.Empty;
            SetarCodigoAbcFarma(codigoAbcFarma);
            PrecoUnitarioApresentacao = precoUnitarioApresentacao;
            QtdUnidadeFarmacotecnica = qtdUnidadeFarmacotecnica;
            Laboratorio = laboratorio ?? string.Empty;
            PrincipioAtivo = principioAtivo ?? string.Empty;
            // Fallbacks given to ToDefaultEnum: Nao, EticoOuDeMarca, SujeitoAControleEspecial,
            // Frascos and Tira, in that order.
            UsoProlongado = usoProlongado.ToDefaultEnum(UsoProlongado.Nao);
            TipoMedicamento = tipoMedicamento.ToDefaultEnum(TipoMedicamento.EticoOuDeMarca);
            ClasseTerapeutica = classeTerapeutica.ToDefaultEnum(ClasseTerapeutica.SujeitoAControleEspecial);
            UnidadeMedida = unidadeMedida.ToDefaultEnum(UnidadeMedidaMedicamento.Frascos);
            UnidadeFarmacotecnica = unidadeFarmacotecnica.ToDefaultEnum(UnidadeFarmacotecnica.Tira);
            // Not null-coalesced like the other strings, so this value may be null.
            DenominacaoComumBrasileiraAnvisa = denominacaoComumBrasileiraAnvisa;
        }

        public void SetarCodigoAbcFarma(string codigoAbcFarma)
        {
            CodigoAbcFarma = codigoAbcFarma ?? string.Empty;
        }

        /// <summary>
        /// The constructor already turned a null registration into an empty string, so this is true
        /// only when a non-empty registration was supplied.
        /// </summary>
        public bool ValidarMedicamento()
        {
            return !string.IsNullOrEmpty(RegistroMinisterioDaSaude);
        }

        public string RegistroMinisterioDaSaude { get; }
        public string Formula { get; }
        public string CodigoAbcFarma { get; private set; }
        public decimal PrecoUnitarioApresentacao { get; }
        public decimal QtdUnidadeFarmacotecnica { get; }
        public string Laboratorio { get; }
        public string PrincipioAtivo { get; }
        public UsoProlongado UsoProlongado { get; }
        public TipoMedicamento TipoMedicamento { get; }
        public ClasseTerapeutica ClasseTerapeutica { get; }
        public UnidadeMedidaMedicamento UnidadeMedida { get; }
        public UnidadeFarmacotecnica UnidadeFarmacotecnica { get; }
        public string DenominacaoComumBrasileiraAnvisa { get; }
    }
}
