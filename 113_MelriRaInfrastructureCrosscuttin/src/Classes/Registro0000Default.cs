/*
 * Models the opening 0000 record: fixed identifiers, taxpayer data, period dates and the child
 * records nested under it. The single children 0010 and 0030 are created in place by their Criar
 * methods. The list children 0040, 0050, Q100 and Q200 take two steps: Criar returns a detached
 * default instance and Adicionar appends it. Layout renders only this record's own line, because
 * the children are reached separately by the file's reflection scan. Contador totals this record
 * with every child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Functions;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class Registro0000Default: Registro, IRegistro0000
    {
        /// <summary>
        /// Backing field for NOME, which is validated when read rather than when written.
        /// </summary>
        private string _nome;

        /// <summary>
        /// The lists start empty so that the Adicionar methods and Contador work right after
        /// construction. A setter can still replace a list, including with null.
        /// </summary>
        public Registro0000Default()
        {
            Registro0040 = new List<IRegistro0040>();
            Registro0050 = new List<IRegistro0050>();
            RegistroQ100 = new List<IRegistroQ100>();
            RegistroQ200 = new List<IRegistroQ200>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Obrigatorio;
        public override string REG => "0000";
        public virtual string NOME_ESC => "LCDPR";
        public virtual string COD_VER => "0013";


        public virtual string CPF { get; set; }
        /// <summary>
        /// Each read of a blank name appends another message to Erros, so the message count grows
        /// with every read, including the read made by Layout.
        /// </summary>
        public virtual string NOME
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_nome))
                    Erros.Add("Campo Nome não foi informado.");
                return _nome;
            }
            set { _nome = value; }
        }
        public virtual IndicadorSituacaoInicioPeriodo IND_SIT_INI_PER { get; set; }
        public virtual IndicadorSituacaoEspecialOutrosEventos SIT_ESPECIAL { get; set; }
        /// <summary>
        /// DateTime.MinValue here means no special-situation date, and Layout then writes an empty
        /// field in its place.
        /// </summary>
        public virtual DateTime DT_SIT_ESP { get; set; }
        public virtual DateTime DT_INI { get; set; }
        public virtual DateTime DT_FIN { get; set; }

        public virtual IRegistro0010 Registro0010 { get; set; }
        public virtual void CriarRegistro0010()
        {
            Registro0010 = new Registro0010Default();
        }
        public virtual IRegistro0030 Registro0030 { get; set; }
        public virtual void CriarRegistro0030()
        {
            Registro0030 = new Registro0030Default();
        }
        public List<IRegistro0040> Registro0040 { get; set; }
        /// <summary>
        /// Returns a new record without attaching it, so nothing is written for it unless it is
        /// passed to AdicionarRegistro0040. The 0050, Q100 and Q200 pairs below follow the same
        /// pattern.
        /// </summary>
        public IRegistro0040 CriarRegistro0040()
        {
            return new Registro0040Default();
        }
        public void AdicionarRegistro0040(IRegistro0040 registro0040)
        {
            Registro0040.Add(registro0040);
        }

        public List<IRegistro0050> Registro0050 { get; set; }

        public IRegistro0050 CriarRegistro0050()
        {
            return new Registro0050Default();
        }
        public void AdicionarRegistro0050(IRegistro0050 registro0050)
        {
            Registro0050.Add(registro0050);
        }
        public List<IRegistroQ100> RegistroQ100 { get; set; }
        public IRegistroQ100 CriarRegistroQ100()
        {
            return new RegistroQ100Default();
        }
        public void AdicionarRegistroQ100(IRegistroQ100 registroQ100)
        {
            RegistroQ100.Add(registroQ100);
        }
        public List<IRegistroQ200> RegistroQ200 { get; set; }

        public IRegistroQ200 CriarRegistroQ200()
        {
            return new RegistroQ200Default();
        }
        public void AdicionarRegistroQ200(IRegistroQ200 registroQ200)
        {
            RegistroQ200.Add(registroQ200);
        }

        /// <summary>
        /// Each formatter prefixes its field with the pipe delimiter, so the line starts
        /// |0000|LCDPR|0013. CPF loses dots and hyphens, and NOME is cut to 255 characters. When
        /// DT_SIT_ESP is MinValue only the bare delimiter is added, which leaves an empty field.
        /// Unset DT_INI or DT_FIN also become empty fields through the date formatter. Trim removes
        /// outer whitespace only, not pipes.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                    + REG.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(4)
                    + NOME_ESC.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(5)
                    + COD_VER.FormatarNumericoLivroCaixaDigitalProdutorRural(4)
                    + CPF.FormatarNumericoLivroCaixaDigitalProdutorRural(11)
                    + NOME.FormatarAlfanumericoLivroCaixaDigitalProdutorRural(255)
                    + ((int)IND_SIT_INI_PER).FormatarNumericoLivroCaixaDigitalProdutorRural(1) 
                    + ((int)SIT_ESPECIAL).FormatarNumericoLivroCaixaDigitalProdutorRural(1)
                    + (DT_SIT_ESP == DateTime.MinValue ? Functions.Formatos.Delimitador : DT_SIT_ESP.FormatarDataLivroCaixaDigitalProdutorRural()) 
                    + DT_INI.FormatarDataLivroCaixaDigitalProdutorRural()
                    + DT_FIN.FormatarDataLivroCaixaDigitalProdutorRural()
                    ).Trim();
        }

        public override int Contador
        {
            get
            {
                // Null singles and null lists contribute 0. For example, with base.Contador at 1,
                // both singles present at 1 each and two Q100 records at 1 each, the total is 5.
                var contador = base.Contador + (Registro0010?.Contador ?? 0) + (Registro0030?.Contador ?? 0);
                contador += Registro0040?.Sum(x => x.Contador) ?? 0;
                contador += Registro0050?.Sum(x => x.Contador) ?? 0;
                contador += RegistroQ100?.Sum(x => x.Contador) ?? 0;
                contador += RegistroQ200?.Sum(x => x.Contador) ?? 0;
                return contador;
            }
        }
    }
}
