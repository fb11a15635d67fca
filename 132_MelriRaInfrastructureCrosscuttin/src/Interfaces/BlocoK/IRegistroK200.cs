using System;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    /// <summary>
    /// Estoque Escriturado
    /// </summary>
    public interface IRegistroK200 : IRegistro
    {
        /// <summary>
        /// Data do estoque escriturado. ddmmaaaa
        /// </summary>
        [Ordem(2)]
        DateTime DT_EST { get; set; }

        /// <summary>
        /// Código do item ( campo COD_ITEM do registro 0200).
        /// </summary>
        [Ordem(3)]
        string COD_ITEM { get; set; }

        /// <summary>
        /// Quantidade do item no estoque.
        /// </summary>
        [Ordem(4)]
        decimal QTD { get; set; }

        /// <summary>
        /// Indicador de estoque do item: 
        /// </summary>
        [Ordem(5)]
        int IND_EST { get; set; }

        /// <summary>
        /// Código do participante (campo 02 do registro 0150) que detém a posse do estoque do item.
        /// </summary>
        [Ordem(6)]
        string COD_PART { get; set; }
    }
}
