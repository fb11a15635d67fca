using System;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE
{
    /// <summary>
    /// ST obligation. Unlike the other records, its properties use PascalCase names, but output
    /// position still follows Ordem only. CodRec and NumProc are nullable ints here, whereas E116
    /// holds them as strings, so leading zeros are not kept.
    /// </summary>
    public interface IRegistroE250 : IRegistro
    {
        /// <summary>
        /// Código de Receita referente à Obrigação, a ser utilizado na guia de arrecadação.
        /// </summary>
        [Ordem(2)]
        int CodOr { get; set; }

        /// <summary>
        /// Valor da Obrigação a Recolher.
        /// </summary>
        [Ordem(3)]
        decimal VlOr { get; set; }

        /// <summary>
        /// Data de Vencimento da Obrigação. Formato do campo: DDMMAAAA.
        /// </summary>
        [Ordem(4)]
        DateTime DtVcto { get; set; }

        /// <summary>
        /// Campo a ser preenchido de acordo com o manual de orientação do Documento de Arrecadação da obrigação.
        /// </summary>
        [Ordem(5)]
        int? CodRec { get; set; }

        /// <summary>
        /// Número do processo ou auto de infração ao qual a obrigação estiver vinculada, se houver.
        /// </summary>
        [Ordem(6)]
        int? NumProc { get; set; }

        /// <summary>
        /// Indicador da origem do processo.
        /// </summary>
        [Ordem(7)]
        Types.OrigemDoProcesso? IndProc { get; set; }

        /// <summary>
        /// Descrição resumida do processo que embasou o lançamento.
        /// </summary>
        [Ordem(8)]
        string Proc { get; set; }

        /// <summary>
        /// Descrição complementar do código de receita.
        /// </summary>
        [Ordem(9)]
        string TxtCompl { get; set; }

        /// <summary>
        /// Mês de referência. Formato "MMAAAA".
        /// </summary>
        [Ordem(10)]
        DateTime MesRef { get; set; }
    }
}
