/*
 * Contract for the header record: the name and version fields are read-only, and the taxpayer,
 * situation and period dates are settable. It holds one 0010 and one 0030 record, each created by
 * a void method, and lists of 0040, 0050, Q100 and Q200 records.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistro0000 : IRegistro
    {
        string NOME_ESC { get; }

        string COD_VER { get; }

        string CPF { get; set; }

        string NOME { get; set; }

        IndicadorSituacaoInicioPeriodo IND_SIT_INI_PER { get; set; }

        IndicadorSituacaoEspecialOutrosEventos SIT_ESPECIAL { get; set; }

        DateTime DT_SIT_ESP { get; set; }

        DateTime DT_INI { get; set; }

        DateTime DT_FIN { get; set; }

        IRegistro0010 Registro0010 { get; set; }

        void CriarRegistro0010();

        IRegistro0030 Registro0030 { get; set; }

        void CriarRegistro0030();

        List<IRegistro0040> Registro0040 { get; set; }

        /// <summary>
        /// As in Registro0040Default, the returning Criar methods give back a record without
        /// storing it, and the matching Adicionar method puts it in the list.
        /// </summary>
        IRegistro0040 CriarRegistro0040();

        void AdicionarRegistro0040(IRegistro0040 registro0040);

        List<IRegistro0050> Registro0050 { get; set; }

        IRegistro0050 CriarRegistro0050();

        void AdicionarRegistro0050(IRegistro0050 registro0050);

        List<IRegistroQ100> RegistroQ100 { get; set; }

        IRegistroQ100 CriarRegistroQ100();

        void AdicionarRegistroQ100(IRegistroQ100 registroQ100);

        List<IRegistroQ200> RegistroQ200 { get; set; }

        IRegistroQ200 CriarRegistroQ200();

        void AdicionarRegistroQ200(IRegistroQ200 registroQ200);
    }
}
