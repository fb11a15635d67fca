/*
 * Contract for a ledger entry. It holds date, property and account codes, document number and
 * type, history, participant, entry type, in and out amounts, and the balance with its nature.
 * Types and amounts are typed values, and the codes are strings.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistroQ100 : IRegistro
    {
        DateTime DATA { get; set; }

        string COD_IMOVEL { get; set; }

        string COD_CONTA { get; set; }

        string NUM_DOC { get; set; }

        TipoDocumento TIPO_DOC { get; set; }

        string HIST { get; set; }

        string ID_PARTIC { get; set; }

        TipoLancamento TIPO_LANC { get; set; }

        decimal VL_ENTRADA { get; set; }

        decimal VL_SAIDA { get; set; }

        decimal SLD_FIN { get; set; }

        string NAT_SLD_FIN { get; set; }
    }
}
