/*
 * Represents record 0140 together with five child lists (0150, 0190, 0200, 0400, 0450) and writes
 * its own fields as one line. The constructor creates every list empty. Callers get a new child
 * from the matching Criar method, fill it, then pass it to the matching Adicionar method, because
 * Criar attaches nothing. Required fields record messages in Erros when read blank or zero.
 * Contador rolls up the counts of all attached children beneath this record.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0140Default : Registro, IRegistro0140
    {
        private string _nome;
        private string _cnpj;
        private string _uf;
        private int _codMun;

        /// <summary>
        /// Lists start empty rather than null, so the Adicionar methods work right away. The
        /// setters are public, and a list replaced by null makes its Adicionar throw
        /// NullReferenceException, while Contador treats that list as zero.
        /// </summary>
        public Registro0140Default()
        {
            this.Registro0150 = new List<IRegistro0150>();
            this.Registro0190 = new List<IRegistro0190>();
            this.Registro0200 = new List<IRegistro0200>();
            this.Registro0400 = new List<IRegistro0400>();
            this.Registro0450 = new List<IRegistro0450>();
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG {
            get { return "0140"; }
        }

        public virtual string COD_EST { get; set; }
        /// <summary>
        /// A blank name is reported and returned as stored, possibly null; every read of it adds
        /// the message again.
        /// </summary>
        public virtual string NOME {
            get { 
                if (string.IsNullOrWhiteSpace(_nome))
                {
                    this.Erros.Add("Campo Nome não foi informado.");
                    return _nome;
                }

                return _nome;
            }
            set { _nome = value; }
        }
        /// <summary>
        /// Unlike the CNPJ in 0100 and 0150, this one is required. A blank value records the
        /// missing-field message and returns string.Empty. A non-blank invalid value records the
        /// invalid message and is still returned.
        /// </summary>
        public virtual string CNPJ {
            get 
            { 
                if (string.IsNullOrWhiteSpace(_cnpj))
                {
                    this.Erros.Add("Campo CNPJ não foi informado.");
                    return string.Empty;
                }

                if (!ValidadorCPFCNPJ.ValidarCpfCnpj(_cnpj))
                {
                    this.Erros.Add("Campo CNPJ inválido.");
                }
                
                return _cnpj; 
            }
            set { this._cnpj = value; }
        }
        public virtual string UF {
            get 
            { 
                if (string.IsNullOrWhiteSpace(_uf))
                {
                    this.Erros.Add("Campo Sigla da unidade da federação não foi informado.");
                    return _uf;
                }

                return _uf; 
            }
            set { _uf = value; }
        }
        public virtual string IE { get; set; }
        /// <summary>
        /// Zero is the default of an int, so it is treated as not informed. Any nonzero value,
        /// including a negative one, passes without a message.
        /// </summary>
        public virtual int COD_MUN {
            get
            {
                if (_codMun.Equals(0))
                {
                    this.Erros.Add("Campo Código do município não foi informado.");
                    return _codMun;
                }

                return _codMun;
            }
            set { _codMun = value; } 
        }
        public virtual string IM { get; set; }
        public virtual string SUFRAMA { get; set; }

        public virtual List<IRegistro0150> Registro0150 { get; set; }
        /// <summary>
        /// Returns a detached instance. It is neither counted nor kept until it is passed to
        /// AdicionarRegistro0150.
        /// </summary>
        public virtual IRegistro0150 CriarRegistro0150()
        {
            return new Registro0150Default();
        }

        /// <summary>
        /// Adds without checking for null or duplicates. The same instance added twice is counted
        /// twice by Contador, and a null entry makes the Sum in Contador throw.
        /// </summary>
        public virtual void AdicionarRegistro0150(IRegistro0150 registro0150)
        {
            this.Registro0150.Add(registro0150);
        }

        public virtual List<IRegistro0190> Registro0190 { get; set; }
        public virtual IRegistro0190 CriarRegistro0190()
        {
            return new Registro0190Default();
        }

        public virtual void AdicionarRegistro0190(IRegistro0190 registro0190)
        {
            this.Registro0190.Add(registro0190);
        }

        public virtual List<IRegistro0200> Registro0200 { get; set; }
        public virtual IRegistro0200 CriarRegistro0200()
        {
            return new Registro0200Default();
        }

        public virtual void AdicionarRegistro0200(IRegistro0200 registro0200)
        {
            this.Registro0200.Add(registro0200);
        }

        public virtual List<IRegistro0400> Registro0400 { get; set; }
        public virtual IRegistro0400 CriarRegistro0400()
        {
            return new Registro0400Default();
        }

        public virtual void AdicionarRegistro0400(IRegistro0400 registro0400)
        {
            this.Registro0400.Add(registro0400);
        }

        /// <summary>
        /// Unlike the other child lists, the 0450 members are not virtual, so a subclass cannot
        /// override them.
        /// </summary>
        public List<IRegistro0450> Registro0450 { get; set; }
        public IRegistro0450 CriarRegistro0450()
        {
            return new Registro0450Default();
        }

        public void AdicionarRegistro0450(IRegistro0450 registro0450)
        {
            this.Registro0450.Add(registro0450);
        }

        /// <summary>
        /// UF is upper-cased after formatting, using the current culture's rules. Only this
        /// record's own fields appear; none of the child lists are written here.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                + this.REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + this.COD_EST.FormatarAlfanumericoEfdContribuicoes(60, true)
                + this.NOME.FormatarAlfanumericoEfdContribuicoes(100, true)
                + this.CNPJ.FormatarNumericoEfdContribuicoes(14, true)
                + this.UF.FormatarAlfanumericoEfdContribuicoes(2, true).ToUpper()
                + this.IE.FormatarAlfanumericoEfdContribuicoes(14, true)
                + this.COD_MUN.FormatarNumericoEfdContribuicoes(7)
                + this.IM.FormatarAlfanumericoEfdContribuicoes(0, true)
                + this.SUFRAMA.FormatarAlfanumericoEfdContribuicoes(9, true)
                + Formatos.Delimitador).Trim();
        }

        /// <summary>
        /// Adds base.Contador to the sum of every child's Contador, skipping null lists. For
        /// example, a base count of 1 with two 0150 entries counting 1 each and one 0190 counting 1
        /// gives 4.
        /// </summary>
        public override int Contador
        {
            get
            {
                return base.Contador
                    + (this.Registro0150 == null ? 0 : this.Registro0150.Sum(r => r.Contador))
                    + (this.Registro0190 == null ? 0 : this.Registro0190.Sum(r => r.Contador))
                    + (this.Registro0200 == null ? 0 : this.Registro0200.Sum(r => r.Contador))
                    + (this.Registro0400 == null ? 0 : this.Registro0400.Sum(r => r.Contador))
                    + (this.Registro0450 == null ? 0 : this.Registro0450.Sum(r => r.Contador));
            }
        }
    }
}
