/*
 * Models one 0200 item record that owns a list of 0205 records and at most one 0206 record, and
 * turns its fields into one delimited text line. Callers fill the properties, attach children
 * through CriarRegistro0205 plus AdicionarRegistro0205 or through CriarRegistro0206, and then call
 * Layout. The two required text fields add a message to Erros whenever they are read while blank.
 * Contador adds the children's counts to this record's own.
 */
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public sealed class Registro0200Default
        : Registro, IRegistro0200
    {
        //attributes
        private string _codItem;
        private string _descrItem;

        //construtor
        public Registro0200Default()
        {
            // COD_GEN starts null, so Layout writes the one-character empty field instead of a
            // two-digit code. The list starts empty so AdicionarRegistro0205 can append without a
            // null check.
            COD_GEN = new int?();
            Registro0205 = new List<IRegistro0205>();
        }

        //properties
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Opcional; }
        }

        public override string REG
        {
            get { return "0200"; }
        }

        public string COD_ITEM
        {
            get
            {
                // The check runs on every read, not on set, so Layout and any other reader each
                // add one message while the code is blank. The null or blank value is still
                // returned.
                if (string.IsNullOrWhiteSpace(_codItem))
                    Erros.Add("Campo Código do item não foi informado.");

                return _codItem;
            }
            set { _codItem = value; }
        }

        public string DESCR_ITEM
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_descrItem))
                    Erros.Add("Campo Descrição do item não foi informado.");

                return _descrItem;
            }
            set { _descrItem = value; }
        }

        public string COD_BARRA { get; set; }
        public string COD_ANT_ITEM { get; set; }
        public string UNID_INV { get; set; }
        public int? TIPO_ITEM { get; set; }
        public string COD_NCM { get; set; }
        public string EX_IPI { get; set; }
        public int? COD_GEN { get; set; }
        public int? COD_LST { get; set; }
        public decimal ALIQ_ICMS { get; set; }

        public List<IRegistro0205> Registro0205 { get; set; }

        public IRegistro0205 CriarRegistro0205()
        {
            // Returns a new 0205 without attaching it; the record is written and counted only
            // after AdicionarRegistro0205.
            return new Registro0205Default();
        }

        public void AdicionarRegistro0205(IRegistro0205 registro0205)
        {
            Registro0205.Add(registro0205);
        }

        public IRegistro0206 Registro0206 { get; set; }

        public void CriarRegistro0206()
        {
            // Replaces any existing 0206 child with a fresh one, storing it rather than returning
            // it.
            Registro0206 = new Registro0206Default();
        }

        //methods
        public override string Layout()
        {
            // Fields are joined in fixed order, and TIPO_ITEM and COD_GEN fall back to an empty
            // value of size 1 when null. Trim then removes outer whitespace from the whole line.
            return
                (Formatos.FormatarAlfanumericoEfdContribuicoes(REG, 4) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ITEM, 60) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(DESCR_ITEM) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_BARRA) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_ANT_ITEM, 60) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(UNID_INV, 6) +
                 (TIPO_ITEM.HasValue ? Formatos.FormatarAlfanumericoEfdContribuicoes(TIPO_ITEM, 2, Enum.Direcao.Esquerda, '0') : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(COD_NCM, 8, Enum.Direcao.Esquerda, '0') +
                 Formatos.FormatarAlfanumericoEfdContribuicoes(EX_IPI, 3) +
                 (COD_GEN.HasValue ? Formatos.FormatarAlfanumericoEfdContribuicoes(COD_GEN, 2, Enum.Direcao.Esquerda, '0') : Formatos.FormatarAlfanumericoEfdContribuicoes(string.Empty, 1)) +
                 Formatos.FormatarNumericoEfdContribuicoes(COD_LST, 4) +
                 Formatos.FormatarNumericoEfdContribuicoes(ALIQ_ICMS, 6, 2)
                 + Functions.Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            get
            {
                // Null children count as 0. Example: base.Contador 1, two 0205 records counting 1
                // each and a 0206 counting 1 give 1+2+1 = 4.
                return base.Contador +
                       /*Registros filhos*/(Registro0205?.Sum(r => r.Contador) ?? 0) +/* registro 0206 */(Registro0206?.Contador ?? 0);
            }
        }

    }
}
