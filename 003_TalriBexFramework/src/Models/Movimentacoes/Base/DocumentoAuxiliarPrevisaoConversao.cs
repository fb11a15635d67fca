/*
 * Adds a forecast date and time to the auxiliary document conversion, stored unchanged by
 * SetarDocumentoAuxiliarPrevisao.
 */
using System;

namespace TalriBex.Framework.Models.Movimentacoes.Base
{
    public abstract class DocumentoAuxiliarPrevisaoConversao : DocumentoAuxiliarConversao
    {
        public void SetarDocumentoAuxiliarPrevisao(DateTime dataHoraPrevisao)
        {
            DataHoraPrevisao = dataHoraPrevisao;
        }

        public DateTime DataHoraPrevisao { get; private set; }
    }
}
