using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Tabela de taxas baseada na Adquirente e na Administradora
    /// </summary>
    [KnownType(typeof(TaxaDtoNull))]
    public class TaxaDto : BaseDto
    {
        /// <summary>
        /// Quantidades de parcelas que a taxa vale.
        /// </summary>
        public virtual int NumeroParcelas { get; set; }

        /// <summary>
        /// Percentual cobrado pela adquirente, para a administradora.
        /// </summary>
        public virtual decimal PercentualTaxa { get; set; }

        /// <summary>
        /// Dias da criação do pagamento, aonde o dinheiro será creditado na conta.
        /// </summary>
        public virtual int DiasRecebimento { get; set; }

        /// <summary>
        /// Informa, se a taxa vale para o débito
        /// </summary>
        public virtual bool Debito { get; set; }

        /// <summary>
        /// Informa, se a taxa vale para o débito parcelado
        /// </summary>
        public virtual bool DebitoParcelado { get; set; }

        /// <summary>
        /// Informa, se a taxa vale para o crédito à Vista
        /// </summary>
        public virtual bool CreditoAVista { get; set; }

        /// <summary>
        /// Informa, se a taxa vale para o crédito com recebimento parcelado
        /// </summary>
        public virtual bool RecebimentoParcelado { get; set; }

        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }

        /// <summary>
        /// Any value other than true, including the default false, shows as "Não".
        /// </summary>
        public string RecebimentoParceladoString
        {
            get { return RecebimentoParcelado == false ? "Não" : "Sim"; }
        }

        public TipoTaxa TipoTaxa { get; set; }

        /// <summary>
        /// Text comes from the description HelperEnum resolves for the TipoTaxa value.
        /// </summary>
        public string TipoTaxaString
        {
            get { return HelperEnum.RetornarDescricao(TipoTaxa); }
        }

        /// <summary>
        /// Checks run in a fixed order, so the first matching flag wins. Debito outranks every
        /// other flag, and DebitoParcelado outranks the credit flags. With Debito, DebitoParcelado
        /// and CreditoAVista all false the result is "Crédito", whatever RecebimentoParcelado
        /// holds. Reordering the checks changes the label of rows that set more than one flag.
        /// </summary>
        public override string ToText
        {
            get
            {
                if (Debito)
                    return "Débito";

                if (DebitoParcelado)
                    return "Débito Parcelado";

                if (!CreditoAVista)
                    return "Crédito";

                return "Crédito à Vista";
            }
        }
    }
}
