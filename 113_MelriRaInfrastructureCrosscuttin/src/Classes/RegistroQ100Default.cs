/*
 * Models one optional ledger entry: its date, its property and account, the document, a history
 * text, the participant, the entry type, the in and out amounts, and the balance with its nature
 * flag. Layout joins these fields in that fixed order and then trims the result.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class RegistroQ100Default : Registro, IRegistroQ100
    {
        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "Q100"; }
        }

        public virtual DateTime DATA { get; set; }

        public virtual string COD_IMOVEL { get; set; }

        public virtual string COD_CONTA { get; set; }

        public virtual string NUM_DOC { get; set; }

        public virtual TipoDocumento TIPO_DOC { get; set; }

        public virtual string HIST { get; set; }

        public virtual string ID_PARTIC { get; set; }

        public virtual TipoLancamento TIPO_LANC { get; set; }

        public virtual decimal VL_ENTRADA { get; set; }

        public virtual decimal VL_SAIDA { get; set; }

        public virtual decimal SLD_FIN { get; set; }

        public virtual string NAT_SLD_FIN { get; set; }

        public override string Layout()
        {
            return (string.Empty
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(REG, 4, true)
                + Formatos.FormatarDataLivroCaixaDigitalProdutorRural(DATA)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(COD_IMOVEL.PreencherComCaractereEsquerda(3, '0'), 3, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(COD_CONTA.PreencherComCaractereEsquerda(3, '0'), 3, true)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(NUM_DOC, 255, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural((int)TIPO_DOC, 1)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(HIST, 255, true)
                + Formatos.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(ID_PARTIC, 255, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural((int)TIPO_LANC, 1)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(VL_ENTRADA, 0, 2, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(VL_SAIDA, 0, 2, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(SLD_FIN, 0, 2, true)
                + Formatos.FormatarNumericoLivroCaixaDigitalProdutorRural(NAT_SLD_FIN, 1, true)
                ).Trim();
        }
    }
}
