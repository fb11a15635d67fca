using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK
{
    /// <summary>
    /// Production order within K100. DT_INI_OS and DT_FIN_OS should fall within the period. K215
    /// holds the estimated inputs.
    /// </summary>
    public interface IRegistroK210 : IRegistro
    {
        /// <summary>
        /// Data inicial ordem de produção. ddmmaaaa
        /// </summary>
        [Ordem(2)]
        DateTime DT_INI_OS { get; set; }

        /// <summary>
        /// Data final ordem de produção. ddmmaaaa
        /// </summary>
        [Ordem(3)]
        DateTime DT_FIN_OS { get; set; }

        /// <summary>
        /// Código do documento da ordem de produção (O controle será feito no âmbito do estabelecimento).
        /// </summary>
        [Ordem(4)]
        string COD_DOC_OS { get; set; }

        /// <summary>
        /// Código do item a produzir relativo à ordem de produção (Campo COD_ITEM do registro 0200)
        /// </summary>
        [Ordem(5)]
        string COD_ITEM_ORI { get; set; }

        /// <summary>
        /// Quantidade total a produzir.
        /// </summary>
        [Ordem(6)]
        decimal QTD_ORI { get; set; }

        /// <summary>
        /// Inputs consumed by this order. COD_ITEM_DES should match record 0200.
        /// </summary>
        [Ordem(7)]
        List<IRegistroK215> RegistroK215 { get; set; }
        IRegistroK215 CriarRegistroK215();
        void AdicionarRegistroK215(IRegistroK215 registroK215);
        void AdicionarRegistroK215(IEnumerable<IRegistroK215> registrosK215);
    }
}
