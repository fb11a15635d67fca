using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH
{
    /// <summary>
    /// Inventory item. VL_ITEM is meant to equal QTD times VL_UNIT, so 4 times 2.50 gives 10.00.
    /// COD_PART applies when the item is held by or for a third party.
    /// </summary>
    public interface IRegistroH010 : IRegistro
    {
        /// <summary>
        /// Código do item (campo 02 do Registro 0200)
        /// </summary>
        [Ordem(2)]
        string COD_ITEM { get; set; }

        /// <summary>
        /// Unidade do item (Campo 02 do Registro 0190)
        /// </summary>
        [Ordem(3)]
        string UNID { get; set; }

        /// <summary>
        /// Quantidade do item
        /// </summary>
        [Ordem(4)]
        decimal QTD { get; set; }

        /// <summary>
        /// Valor unitário do item.
        /// </summary>
        [Ordem(5)]
        decimal VL_UNIT { get; set; }

        /// <summary>
        /// Valor do item (Valor da coluna “Valor Total” do LRE).
        /// </summary>
        [Ordem(6)]
        decimal VL_ITEM { get; set; }

        /// <summary>
        /// Indicador de propriedade/posse do item.
        /// </summary>
        [Ordem(7)]
        IndicadorDePropriedade IND_PROP { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do Registro 0150):
        /// </summary>
        [Ordem(8)]
        string COD_PART { get; set; }

        /// <summary>
        /// Descrição complementar do item como adotado no documento fiscal
        /// </summary>
        [Ordem(9)]
        string TXT_COMPL { get; set; }

        /// <summary>
        /// Código da conta analítica contábil debitada/creditada, se for o caso.
        /// </summary>
        [Ordem(10)]
        string COD_CTA { get; set; }

        /// <summary>
        /// Valor do item para efeitos do Imposto de Renda e da Contribuição Social sobre o Lucro Líquido (valor contábil remanescente, ou valor de mercado, ou valor de custo de reposição, ou preço de aquisição, por ocasião do balanço)
        /// </summary>
        [Ordem(11)]
        decimal? VL_ITEM_IR { get; set; }

        /// <summary>
        /// Optional ICMS detail for the item.
        /// </summary>
        [Ordem(12)]
        System.Collections.Generic.List<IRegistroH020> RegistroH020 { get; set; }
        IRegistroH020 CriarRegistroH020();
        void AdicionarRegistroH020(IRegistroH020 registroH020);
    }
}
