/*
 * Represents the 1910 record: a period from DT_INI to DT_FIN, which Layout writes. It owns a list
 * of 1920 children, built with CriarRegistro1920 and attached with AdicionarRegistro1920.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1910Default : Registro, IRegistro1910
    {
        public Registro1910Default()
        {
            Registro1920 = new List<IRegistro1920>();
        }

        #region Implementação IRegistro

        /// <summary>
        /// Only REG is overridden, so Ocorrencia comes from the Registro base class.
        /// </summary>
        public override string REG { get { return "1910"; } }

        #endregion

        #region Campos do Registro

        public DateTime DT_INI { get; set; }

        public DateTime DT_FIN { get; set; }

        public List<IRegistro1920> Registro1920 { get; set; }

        #endregion

        #region Implementações para o objeto

        public IRegistro1920 CriarRegistro1920()
        {
            return new Registro1920Default();
        }

        public void AdicionarRegistro1920(IRegistro1920 registro1920)
        {
            // Appends without any check, so duplicates and nulls are kept as given; a null entry
            // would make Contador throw when summing.
            Registro1920.Add(registro1920);
        }

        public override string Layout()
        {
            return (string.Empty +
              REG.FormatarAlfanumericoSpedFiscal(4) +
              DT_INI.FormatarDataSpedFiscal() +
              DT_FIN.FormatarDataSpedFiscal() +
               Types.Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            // Counts this record plus each attached 1920 subtree; a null list counts as 0.
            get { return base.Contador + (Registro1920?.Sum(r => r.Contador) ?? 0); }
        }

        #endregion
    }
}
